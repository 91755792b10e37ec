/*
 * Fields and handlers of the property listing form. The constructor builds the controls first and
 * then stores the session, the account and the menu object. It creates a Browser that reports its
 * countdown through this form's ShowWaiting, then registers the form in App.TranslateForms and
 * translates its texts. SaveSession writes the session as JSON to the file that
 * Program.LoadSession reads back at start.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
    public partial class FrmPropertycloudMu
    {
        /// <summary>
        /// CSS selectors that identify the site's login link, login fields, submit button and
        /// next-page link.
        /// </summary>
        private readonly string SelectorUrlLogin = "a.login";
        private readonly string SelectorLogin = "a.login";
        private readonly string SelectorEmail = "input#email";
        private readonly string SelectorPassword = "input#password";
        private readonly string SelectorBtnSubmit = "button[type=submit]";
        private readonly string SelectorNextPage = "a.next-page";
        private readonly string context = "";
        private readonly int maxRetry = 3;
        private readonly HtmlDoc htmlDoc = new HtmlDoc();
        private readonly CarState mobile = new CarState();
        private string UrlLogin = "";
        private int NextStep;
        private int NextDelay = 1000;
        private bool doScroll;
        private int StartListIndex;
        private bool IsDataState;

        public FrmPropertycloudMu(AppSession session, Account account, object frmMenu)
        {
            // The controls must exist before TranslateForm sets their texts.
            this.InitializeComponent();
            this.Session = session;
            this.Account = account;
            this.FrmMenu = frmMenu;
            this.Browser = new Browser(session, this.ShowWaiting);
            App.TranslateForms.Add(this);
            this.TranslateForm();
        }

        private CT T => CT.Current;

        private bool IsWorking => this.Session.IsProcessing;

        /// <summary>The site's account: the options' user name and password.</summary>
        private (string Email, string Password) LoginInfo => (this.Session.Cfg.Username, this.Session.Cfg.Password.IsNullOrEmpty() ? "" : this.Session.Cfg.Password.DecryptRSA(""));

        private Task Delay(int milliseconds) => Task.Delay(milliseconds);

        private Task ExecuteScriptAsync(string script) => this.CurrentBrowser.ExecuteScript(script);

        /// <summary>Writes the session, options included, to the file the start reads.</summary>
        public void SaveSession(bool withLogs)
        {
            // When withLogs is set, the results and log entries are copied into the session first,
            // so they are saved with it.
            if (withLogs) this.Session.SetData(this.Session.Results, this.Log.Datas);
            File.WriteAllText(Program.SessionFile(this.Session.Code), JsonConvert.SerializeObject(this.Session));
        }

        private void BtnAddList_Click(object sender, EventArgs e)
        {
            // The key is a new GUID in N format, 32 hex digits without dashes, so every added list
            // gets a distinct key. The node starts checked and in edit mode so the user can name
            // it at once.
            TreeNode node = this.SaveToList.Nodes.Add(Guid.NewGuid().ToString("N"), T.NewList);
            node.Checked = true;
            node.BeginEdit();
        }

        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once it closes.
            using (var frm = new FrmPropertycloudMuSetting(this.Session)) frm.ShowDialog(this);
        }
    }
}
