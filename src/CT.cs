/*
 * Holds every text the tool shows, with one settable string per label, button, menu entry or
 * message, each starting from its English default. Because the properties are settable, whatever
 * fills the Sunny.UI BaseConfig base can replace them. The views read them through CT.Current:
 * LogView uses them for its column headers and ResultView for its total line. Some texts are
 * format strings, and their placeholders must stay when the wording changes.
 */
using Sunny.UI;

namespace Obsalin
{
    /// <summary>The texts the tool shows.</summary>
    public class CT : BaseConfig<CT>
    {
        public string Options { get; set; } = "Options";
        public string Filters { get; set; } = "Filters";
        public string Login { get; set; } = "Login";
        public string Username { get; set; } = "User name";
        public string Password { get; set; } = "Password";
        public string IsSaveOnlyHasPhone { get; set; } = "Save only results with a phone";
        public string Interval { get; set; } = "Interval";
        public string GetList { get; set; } = "Get list";
        public string NextPage { get; set; } = "Next page";
        public string GetDetail { get; set; } = "Get detail";
        public string Seconds { get; set; } = "seconds";
        public string FilterBlockedUrls { get; set; } = "Blocked URLs (separated by |)";
        public string ResetDefault { get; set; } = "Reset to default";
        public string PhoneInitial { get; set; } = "Phone prefixes";
        public string Category { get; set; } = "Category";
        public string LimitResults { get; set; } = "Limit results";
        public string Data { get; set; } = "Data";
        public string SaveToList { get; set; } = "Save to list";
        public string NewList { get; set; } = "New list";
        public string IsDebug { get; set; } = "Debug";
        public string IsLoadImages { get; set; } = "Load images";
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
        public string Continue { get; set; } = "Continue";
        public string ExportToExcel { get; set; } = "Export to Excel";
        public string OtherOptions { get; set; } = "Other options";
        public string Actions { get; set; } = "Actions";
        public string ClearCache { get; set; } = "Clear cache";
        public string Test { get; set; } = "Test";
        public string Process { get; set; } = "Process";
        public string Results { get; set; } = "Results";
        public string Logs { get; set; } = "Logs";
        /// <summary>
        /// Time, Category and Message also head LogView's three grid columns.
        /// </summary>
        public string Time { get; set; } = "Time";
        public string Message { get; set; } = "Message";
        public string SelectListBeforeStart { get; set; } = "Select a list to save to before you start.";
        public string Starting { get; set; } = "Starting...";
        public string AutoLogin { get; set; } = "Logging in...";
        public string SendRequest { get; set; } = "Sending request";
        public string WaitingQueue { get; set; } = "Waiting in the queue";
        public string WaitingPagination { get; set; } = "Waiting for the next page";
        /// <summary>
        /// {0} is a format placeholder, so any replacement text has to keep it.
        /// </summary>
        public string GotoNextPage { get; set; } = "Going to the next page ({0})";
        /// <summary>
        /// Takes two format arguments in order, so replacements need both {0} and {1}.
        /// </summary>
        public string GetTotalResults { get; set; } = "Getting result {0} of {1}";
        public string RetryingSendRequest { get; set; } = "Retrying request ({0})";
        public string StartGetData { get; set; } = "Getting data {0}";
        /// <summary>
        /// ResultView formats this with its row count, so five rows read Total results: 5. If the
        /// placeholder is removed, the number silently disappears.
        /// </summary>
        public string TotalResult { get; set; } = "Total results: {0}";
    }
}
