/*
 * Starts the tool by running the property listing form with the PropertycloudMu session. That
 * session is read from its JSON file when the file exists and created new otherwise.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmPropertycloudMu(LoadSession("PropertycloudMu", "PropertycloudMu"), new Account(), new FrmMenuStandIn()));
        }

        /// <summary>The session that SaveSession wrote, or a new one.</summary>
        public static AppSession LoadSession(string code, string name)
        {
            string file = SessionFile(code);
            // A missing file yields a fresh session with default settings.
            return File.Exists(file) ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(file)) : new AppSession(code, name, new AppSettings());
        }

        public static string SessionFile(string code)
        {
            // The file sits beside the executable, named after the code, for example
            // PropertycloudMu.json.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, code + ".json");
        }
    }
}
