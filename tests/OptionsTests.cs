/*
 * Tests both options dialogs, one opened from the tool window's button and one built directly.
 * Each is checked for showing the session's password decrypted and for saving edits back into the
 * session's Cfg with the password encrypted again. The tests also cover how an emptied interval
 * and a trailing separator are saved and the phone-prefix preview text. The controls are reached
 * through their private fields by name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;
using Xunit;
using static Obsalin.Tests.ToolWindow;

namespace Obsalin.Tests
{
    public class OptionsTests
    {
        /// <summary>Edits the dialog's options, leaving the first interval empty, and clicks OK.</summary>
        private static void EditAndOk(Form dialog)
        {
            Get<UITextBox>(dialog, "Username").Text = "agent";
            Get<UITextBox>(dialog, "Password").Text = "new secret";
            // The emptied minimum shows which fallback each dialog saves.
            Get<UITextBox>(dialog, "IntervalListMin").Text = "";
            Get<UITextBox>(dialog, "IntervalDetailMax").Text = "9";
            Get<UITextBox>(dialog, "FilterUrls").Text = "a.com|b.com|";
            Get<UIButton>(dialog, "btnOK").PerformClick();
        }

        /// <summary>Picks the first phone format, types the prefixes and reads the preview.</summary>
        private static string Preview(Form dialog, string prefixes)
        {
            Get<UIComboBox>(dialog, "PhoneFormat").SelectedIndex = 0;
            Get<UITextBox>(dialog, "FilterPhoneInitial").Text = prefixes;
            return Get<UILabel>(dialog, "FilterPhoneInitialInfo").Text;
        }

        [Fact]
        public void OtherOptionsOpensTheDialogAndOkSavesIntoTheSession()
        {
            AppSession session = Session("old secret");
            using (var tool = new ToolWindow(session))
            {
                // The click is queued with BeginInvoke, so the test thread doesn't wait on it
                // while the dialog is open; Until then polls for the dialog.
                tool.Form.BeginInvoke(new Action(() => tool.Get<UIButton>("BtnOtherOptions").PerformClick()));
                Until(() => OnUi(() => Application.OpenForms.OfType<FrmPropertycloudMuSetting>().Any()), 10);
                string shown = OnUi(() =>
                {
                    var dialog = Application.OpenForms.OfType<FrmPropertycloudMuSetting>().First();
                    string password = Get<UITextBox>(dialog, "Password").Text;
                    EditAndOk(dialog);
                    return password;
                });
                // The password box shows the decrypted text, not the stored one.
                Assert.Equal("old secret", shown);
                Assert.Equal("agent", session.Cfg.Username);
                Assert.NotEqual("new secret", session.Cfg.Password);
                // The stored password differs from the typed one and decrypts with the program's
                // own key.
                Assert.Equal("new secret", session.Cfg.Password.DecryptRSA(""));
                // The emptied minimum is saved as 1 by this dialog and as 2 by the other.
                Assert.Equal(1, session.Cfg.IntervalListMin);
                Assert.Equal(9, session.Cfg.IntervalDetailMax);
                // The trailing '|' is dropped, so "a.com|b.com|" is saved as "a.com|b.com".
                Assert.Equal("a.com|b.com", session.Cfg.FilterUrls);
            }
        }

        [Fact]
        public void ResetShowsTheDefaultsAndThePreviewFollowsFormatAndPrefixes()
        {
            AppSession session = Session("old secret");
            OnUi(() =>
            {
                using (var dialog = new FrmPropertycloudMuSetting(session))
                {
                    dialog.Show();
                    Assert.Equal(CT.Current.GetList, Get<UILabel>(dialog, "LblIntervalList").Text);
                    // With the first format, prefixes 5 and 7 become +2305 and +2307 in the
                    // preview.
                    Assert.Equal("+2305┃┃、+2307┃┃ ↑ " + CT.Current.PhoneInitial, Preview(dialog, "5|7"));
                    // Reset shows the defaults in the boxes: an empty username and password and a
                    // list minimum of 3.
                    Get<UISymbolButton>(dialog, "BtnReset").PerformClick();
                    Assert.Equal("", Get<UITextBox>(dialog, "Username").Text);
                    Assert.Equal("", Get<UITextBox>(dialog, "Password").Text);
                    Assert.Equal("3", Get<UITextBox>(dialog, "IntervalListMin").Text);
                }
            });
        }

        [Fact]
        public void IndonetworkOptionsLoadSaveAndPreview()
        {
            AppSession session = Session("old secret");
            OnUi(() =>
            {
                using (var dialog = new FrmIndonetworkCoIdSetting(session))
                {
                    dialog.Show();
                    Assert.Equal("old secret", Get<UITextBox>(dialog, "Password").Text);
                    // Prefixes separated by a comma and a space still give +625 and +627.
                    Assert.Equal("+625;+627; # " + CT.Current.PhoneInitial, Preview(dialog, "5, 7"));
                    EditAndOk(dialog);
                }
            });
            // These checks run after the dialog is disposed, so they read only the session.
            Assert.Equal("agent", session.Cfg.Username);
            Assert.Equal("new secret", session.Cfg.Password.DecryptRSA(""));
            // The prefixes typed for the preview, "5, 7", are saved without the space as "5,7".
            Assert.Equal(2, session.Cfg.IntervalListMin);
            Assert.Equal("5,7", session.Cfg.FilterPhoneInitial);
        }
    }
}
