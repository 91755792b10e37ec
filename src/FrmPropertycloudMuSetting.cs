/*
 * Settings dialog that edits the session's AppSettings through Session.Cfg. Load copies the config
 * into the controls with SetCfg and only then sets SdhInit, so the phone-prefix preview is rebuilt
 * by change handlers only after the controls hold real values. The phone-format and
 * save-only-with-phone handlers write to Session.Cfg as soon as they fire. btnOK_Click writes the
 * remaining fields, putting defaults into blank interval boxes and converting them to integers.
 * The constructor adds the form to App.TranslateForms and applies the current CT captions.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin;

public partial class FrmPropertycloudMuSetting : UIEditForm
{
    /// <summary>
    /// Holds the config this form reads and writes; its LastUpdate is set when OK completes.
    /// </summary>
    private AppSession Session;

    /// <summary>
    /// Stays false while Load fills the controls, so handlers fired by SetCfg skip the preview
    /// rebuild until every field is loaded.
    /// </summary>
    private bool SdhInit = false;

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

    public FrmPropertycloudMuSetting(AppSession session)
    {
        InitializeComponent();
        Session = session;
        // Tab pages take the form's background colour.
        TabOptions.BackColor = base.BackColor;
        TabFilters.BackColor = base.BackColor;
        App.TranslateForms.Add(this);
        TranslateForm();
    }

    /// <summary>
    /// The format goes into the config at once, not only on OK.
    /// </summary>
    private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
    {
        Session.Cfg.PhoneFormat = PhoneFormat.Text;
        if (SdhInit)
        {
            SetFilterPhoneInitial();
        }
    }

    /// <summary>
    /// The order matters: fill the controls, enable the handlers, then build the preview once
    /// explicitly.
    /// </summary>
    private void FrmPropertycloudMuSetting_Load(object sender, EventArgs e)
    {
        SetCfg(Session.Cfg);
        SdhInit = true;
        SetFilterPhoneInitial();
    }

    /// <summary>
    /// Loads the defaults of a new AppSettings into the controls; fields written in btnOK_Click,
    /// such as the intervals and username, reach Session.Cfg only when OK runs.
    /// </summary>
    private void BtnReset_Click(object sender, EventArgs e)
    {
        SetCfg(new AppSettings());
    }

    private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
    {
        Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        // The step is logged with any error: 0 for the phone fields, 2 for defaulting and
        // trimming, 3 for writing the config. A failure at step 3 leaves earlier assignments in
        // Session.Cfg and skips LastUpdate.
        int step = 0;
        try
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
            step = 2;
            // Blank boxes get defaults: list 1 to 1, next page 3 to 6, detail 1 to 1 seconds.
            if (IntervalListMin.Text == "")
            {
                IntervalListMin.Text = "1";
            }
            if (IntervalListMax.Text == "")
            {
                IntervalListMax.Text = "1";
            }
            if (IntervalNextPageMin.Text == "")
            {
                IntervalNextPageMin.Text = "3";
            }
            if (IntervalNextPageMax.Text == "")
            {
                IntervalNextPageMax.Text = "6";
            }
            if (IntervalDetailMin.Text == "")
            {
                IntervalDetailMin.Text = "1";
            }
            if (IntervalDetailMax.Text == "")
            {
                IntervalDetailMax.Text = "1";
            }
            // Removes one trailing separator, so "a|b|" becomes "a|b" and "a||" becomes "a|".
            if (FilterUrls.Text.Right(1) == "|")
            {
                FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);
            }
            step = 3;
            Session.Cfg.Username = Username.Text;
            // The password is stored encrypted; SetCfg reverses it with DecryptRSA.
            Session.Cfg.Password = Password.Text.EncryptRSA("");
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
            // Convert.ToInt32 throws on text such as "2s" or on values outside the int range; the
            // catch below handles it.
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
            // The error is only written to the debug log, and the dialog keeps its values.
            string errText = $"Frm_IGS685SetCfg Error [Step:{step}]: " + ex.Message;
            App.Debug(errText);
        }
    }

    private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
    {
        if (SdhInit)
        {
            SetFilterPhoneInitial();
        }
    }

    /// <summary>
    /// Copies every config field into the controls without touching Session.Cfg directly.
    /// </summary>
    public void SetCfg(AppSettings cfg)
    {
        Username.Text = cfg.Username;
        // The box is cleared first so an empty stored password leaves it blank rather than keeping
        // the earlier text.
        Password.Text = "";

        FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
        // FindStringExact returns -1 when no item matches, which leaves the combo box with no
        // selection.
        PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

        if (cfg.Password.IsNullOrEmpty() == false)
        {
            Password.Text = cfg.Password.DecryptRSA("");
        }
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
        CT current = BaseConfig<CT>.Current;
        base.Text = current.Options;
        TabOptions.Text = current.Options;
        TabFilters.Text = current.Filters;

        LblLogin.Text = current.Login;
        LblUsername.Text = current.Username;
        LblPassword.Text = current.Password;

        LblOptions.Text = current.Options;
        IsSaveOnlyHasPhone.Text = current.IsSaveOnlyHasPhone;

        LblInterval.Text = current.Interval;

        LblIntervalList.Text = current.GetList;
        LblIntervalNextPage.Text = current.NextPage;
        LblIntervalDetail.Text = current.GetDetail;
        LblSecond1.Text = current.Seconds;
        LblSecond2.Text = current.Seconds;
        LblSecond3.Text = current.Seconds;

        LblFilterUrls.Text = current.FilterBlockedUrls;

        BtnReset.Text = current.ResetDefault;
    }

    /// <summary>
    /// Builds the preview label from the format and the '|'-separated prefixes. If GetBetween
    /// yields "12" and the prefix box holds "3|4", the list becomes "123┃┃、124┃┃".
    /// </summary>
    public void SetFilterPhoneInitial()
    {
        string uList = "";

        try
        {
            // Spaces are removed before the value is saved, so the config holds the compacted
            // text.
            FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(" ", "");

            Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

            if (PhoneFormat.Text.IsNullOrEmpty() == false && FilterPhoneInitial.Text.IsNullOrEmpty() == false)
            {
                string beforeValue = PhoneFormat.Text.GetBetween("(", ")");

                // This repeats the outer check, so this branch always runs.
                if (FilterPhoneInitial.Text.IsNullOrEmpty() == false)
                {
                    string[] sArray = FilterPhoneInitial.Text.Split('|');

                    List<string> lstList = new List<string>();

                    foreach (string text in sArray)
                    {
                        lstList.Add(beforeValue + text + "┃┃");
                    }
                    uList = string.Join("、", lstList);
                }

            }
        }
        catch (Exception ex)
        {
            string errText = "SetFilterPhoneInitial : " + ex.Message;
            App.Debug(errText);
        }

        // Runs even after an error or with empty inputs; the label then shows only the arrow and
        // the translated caption.
        FilterPhoneInitialInfo.Text = uList + " ↑ " + BaseConfig<CT>.Current.PhoneInitial;
    }

    protected override void Dispose(bool disposing)
    {
        // Disposes the designer component container, if one was created, before the base form.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
