/*
 * Extension helpers that cut strings from either end or between markers, parse booleans with a
 * fallback, and encrypt text with RSA using a key pair from a named key container. Further helpers
 * build a one-row DataTable from an object's simple properties and choose, click or fill
 * AngleSharp elements.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;

namespace Obsalin
{
    public static class ToolFunctions
    {
        /// <summary>
        /// A length at or above the text's own gives the whole text. For example, "abcdef".Right(2)
        /// takes Substring(4), which is "ef"; a negative length throws.
        /// </summary>
        public static string Right(this string text, int length)
        {
            return length >= text.Length ? text : text.Substring(text.Length - length);
        }

        public static string Left(this string text, int length)
        {
            return length >= text.Length ? text : text.Substring(0, length);
        }

        /// <summary>
        /// The search is ordinal, and the end marker is sought only after the first start marker.
        /// So "a[b]c" with "[" and "]" gives from 2 and to 3, which is "b"; if either marker is
        /// missing the result is "".
        /// </summary>
        public static string GetBetween(this string text, string start, string end)
        {
            int from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return "";
            from += start.Length;
            int to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        public static bool IsNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static bool ToBoolDef(this string text, bool defaultValue)
        {
            return bool.TryParse(text, out bool value) ? value : defaultValue;
        }

        public static string[] Split(this string text, string separator, StringSplitOptions options = StringSplitOptions.None)
        {
            return text.Split(new[] { separator }, options);
        }

        /// <summary>Encrypts with the RSA key kept in the machine's key store under the name given ("" is the program's own).</summary>
        public static string EncryptRSA(this string text, string key)
        {
            // With a 2048-bit key, OAEP padding limits the UTF-8 input to 214 bytes, and longer
            // text makes Encrypt throw.
            using (var rsa = Rsa(key)) return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), true));
        }

        public static string DecryptRSA(this string text, string key)
        {
            using (var rsa = Rsa(key)) return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), true));
        }

        private static RSACryptoServiceProvider Rsa(string key)
        {
            // An empty key maps to the program's own container. A named container keeps its key
            // pair between calls, which is what lets DecryptRSA read EncryptRSA's output.
            return new RSACryptoServiceProvider(2048, new CspParameters { KeyContainerName = key == "" ? "Obsalin" : key });
        }

        /// <summary>A row with a column for each plain property of T.</summary>
        public static DataRow ToDataRow<T>(T item)
        {
            var table = new DataTable();
            // Only properties whose type code isn't Object are kept, such as strings, numbers,
            // DateTime and enums; int? and class-typed properties are dropped.
            var properties = typeof(T).GetProperties().Where(p => Type.GetTypeCode(p.PropertyType) != TypeCode.Object).ToList();
            foreach (var p in properties) table.Columns.Add(p.Name);
            DataRow row = table.Rows.Add();
            // The columns were added without a type, so each holds its value as text, and a null
            // value is stored as DBNull.
            foreach (var p in properties) row[p.Name] = p.GetValue(item) ?? DBNull.Value;
            return row;
        }

        /// <summary>The element the code reads: the one the context selector names, or the whole page.</summary>
        public static IElement DocumentElement(this IDocument document, string context)
        {
            // A selector that matches nothing gives null.
            return context.IsNullOrEmpty() ? document.DocumentElement : document.QuerySelector(context);
        }

        public static Task ClickOnElement(this IHtmlElement element)
        {
            return element.DoClickAsync();
        }

        /// <summary>
        /// The cast makes any element that isn't an input throw. The value is assigned directly,
        /// and the returned task is already done.
        /// </summary>
        public static Task SetFocusInput(this IHtmlElement element, string text)
        {
            ((IHtmlInputElement)element).Value = text;
            return Task.CompletedTask;
        }
    }
}
