/*
 * Shows and edits the scraper settings held in Session.Cfg: load copies the settings into the
 * controls, and OK copies the controls back, filling in default intervals and encrypting the
 * password. SdhInit is false until load has filled the controls, so the phone-prefix preview is
 * not rebuilt while SetCfg is still setting them. Some handlers write Session.Cfg at once rather
 * than waiting for OK: the phone format, the save-only-with-phone box and the cleaned prefix list.
 * TranslateForm sets the caption texts from the current language strings and runs once from the
 * constructor.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmIndonetworkCoIdSetting : UIEditForm
    {
        private AppSession Session;
        /// <summary>
        /// False until the Load handler has run SetCfg, so the text and index change events raised
        /// while SetCfg fills the controls skip SetFilterPhoneInitial.
        /// </summary>
        private bool SdhInit;
        private IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        public FrmIndonetworkCoIdSetting(AppSession session)
        {
            InitializeComponent(); 
            Session = session;
            // The tab pages take the form's background colour so they match the form.
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;
            // Adds the form to App.TranslateForms before the first TranslateForm call.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every index change, including the one SetCfg causes, so
            // Session.Cfg.PhoneFormat is written even before OK is pressed.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmIndonetworkCoIdSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            // Set only after SetCfg, so the preview is built once, below, from the loaded values.
            SdhInit = true;
            SetFilterPhoneInitial(); 
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // Fills the controls from a new AppSettings. Since SdhInit is already true, the change
            // handlers run and write the phone format and prefix list into Session.Cfg at once.
            // The other values wait for OK.
            SetCfg(new AppSettings());
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Marks how far the method got (0, 2 or 3) so the logged error shows the failing
            // stage.
            int debug = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                debug = 2;
                // Empty interval boxes get the default seconds before parsing: list 2–5, next page
                // 1–3, detail 2–4.
                if (IntervalListMin.Text == "")
                {
                    IntervalListMin.Text = "2";
                }
                if (IntervalListMax.Text == "")
                {
                    IntervalListMax.Text = "5";
                }
                if (IntervalNextPageMin.Text == "")
                {
                    IntervalNextPageMin.Text = "1";
                }
                if (IntervalNextPageMax.Text == "")
                {
                    IntervalNextPageMax.Text = "3";
                }
                if (IntervalDetailMin.Text == "")
                {
                    IntervalDetailMin.Text = "2";
                }
                if (IntervalDetailMax.Text == "")
                {
                    IntervalDetailMax.Text = "4";
                }
                // When the URL list ends in "; ", the last two characters are dropped before it is
                // saved.
                if (FilterUrls.Text.Right(2) == "; ")
                {
                    FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 2);
                }
                debug = 3;
                Session.Cfg.Username = Username.Text;
                // The stored password is the EncryptRSA form of the text. SetCfg turns it back
                // with DecryptRSA.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                // Convert.ToInt32 throws on non-numeric text. The catch then logs it, so values
                // assigned earlier stay in Session.Cfg, while later ones and LastUpdate are not
                // set.
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text; 
                Session.LastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                App.Debug($"[debug={debug}] ERROR FrmSetting > {ex.Message}", "OK");
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // Cleared first so the box stays empty when no password is stored.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            // Decrypts the stored password only when one exists.
            if (string.IsNullOrEmpty(cfg.Password) == false) Password.Text = cfg.Password.DecryptRSA("");
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            var L = BaseConfig<CT>.Current;
            Text = L.Options;
            TabOptions.Text = L.Options;
            TabFilters.Text = L.Filters;
            LblLogin.Text = L.Login;
            LblUsername.Text = L.Username;
            LblPassword.Text = L.Password;
            LblOptions.Text = L.Options;
            IsSaveOnlyHasPhone.Text = L.IsSaveOnlyHasPhone; 
            LblInterval.Text = L.Interval;
            LblIntervalList.Text = L.GetList;
            LblIntervalNextPage.Text = L.NextPage;
            LblIntervalDetail.Text = L.GetDetail;
            LblSecond1.Text = L.Seconds;
            LblSecond2.Text = L.Seconds;
            LblSecond3.Text = L.Seconds;
            LblFilterUrls.Text = L.FilterBlockedUrls;
            BtnReset.Text = L.ResetDefault;
        }

        /// <summary>
        /// Rebuilds the preview label from the phone format and the comma-separated prefix list.
        /// Spaces are removed, and the result is written back to the box and to Session.Cfg. With
        /// both filled, each prefix becomes the part GetBetween returns for the "&lt;&lt;" and
        /// "&gt;&gt;" markers, then the prefix, then ";". For example, if that part is "0", the
        /// list "812,813" gives "0812;0813;". An empty piece, as from a trailing comma, still adds
        /// the part and ";".
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            // The label keeps this preset text when either field is empty or an exception is
            // caught.
            var result = "⛔⛉⛍⛇⚇⚇";
            try
            {
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(" ","");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (string.IsNullOrEmpty(PhoneFormat.Text) == false && string.IsNullOrEmpty(FilterPhoneInitial.Text) == false)
                {
                    var next = PhoneFormat.Text.GetBetween("<<", ">>");
                    if (string.IsNullOrEmpty(FilterPhoneInitial.Text) == false)
                    {
                        var exps = FilterPhoneInitial.Text.Split(",", StringSplitOptions.None);
                        var items = new List<string>();
                        foreach (var exp in exps)
                        {
                            items.Add(next+exp+";");
                        }
                        result = String.Join("", items); 
                    } 
                }  
            } catch (Exception ex) {
                App.Debug("ERROR FilterPhoneInitial: "+ex.Message,"ERROR");
            }
            // Runs after the try as well, so the label is always updated and ends with the
            // translated PhoneInitial text.
            FilterPhoneInitialInfo.Text = result+" # "+BaseConfig<CT>.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container only on an explicit dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
