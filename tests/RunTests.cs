/*
 * Tests full runs of the tool window against the site. Start presses the list and start buttons,
 * then waits until the result view holds the given number of rows. The facts cover the window's
 * texts, a run over every page, a run with a wrong password that stops at a limit of two rows, a
 * run whose log-in fails, and a refusal to start with no list checked. Each fact opens its own
 * window and closes it on dispose.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sunny.UI;
using Xunit;
using static Obsalin.Tests.ToolWindow;

namespace Obsalin.Tests
{
    public class RunTests
    {
        private static DataRow[] Start(ToolWindow tool, int count = 3)
        {
            // Without this click the start button only shows a warning, as the last fact checks.
            OnUi(() => tool.Get<UIButton>("BtnAddList").PerformClick());
            OnUi(() => tool.Get<UIButton>("BtnProses").PerformClick());
            var result = tool.Get<ResultView>("Result");
            // The check is for equality, so a run that overshoots the count times out instead of
            // passing.
            Until(() => OnUi(() => result.GetSuccessCount) == count, 180);
            return OnUi(() => result.Datas.Cast<DataRow>().ToArray());
        }

        [Fact]
        public void WindowShowsTheTextsOfCT()
        {
            using (var tool = new ToolWindow(Session("secret")))
            {
                string[] texts = OnUi(() => new[]
                {
                    tool.Get<UILabel>("LblCategory").Text, tool.Get<UIButton>("BtnProses").Text, tool.Get<UIButton>("BtnOtherOptions").Text,
                    tool.Get<ToolStripMenuItem>("MnTest").Text, tool.Get<TabPage>("TabLogs").Text,
                });
                Assert.Equal(new[] { CT.Current.Category, CT.Current.Start, CT.Current.OtherOptions, CT.Current.Test, CT.Current.Logs }, texts);
            }
        }

        [Fact]
        public void StartLogsInAndCollectsEveryListingUntilTheLastPage()
        {
            using (var tool = new ToolWindow(Session("secret")))
            {
                DataRow[] rows = Start(tool);
                Assert.Equal(new[] { "Villa in Flic en Flac", "Apartment in Port Louis", "Land in Grand Baie" }, rows.Select(r => r["name"]));
                Assert.Equal("Rs 4,200,000", rows[1]["price"]);
                Assert.Equal("+230 5712 3402", rows[1]["ownerPhoneNumber"]);
                // A certificate that is present gives its text; a missing one gives DBNull, while
                // a missing image gives "".
                Assert.Equal("Freehold", rows[0]["Sertifi"]);
                Assert.Equal("/img/101-4.jpg", rows[0]["mobileImage_4"]);
                // the third listing's page has no certificate and two images only
                Assert.Equal(DBNull.Value, rows[2]["Sertifi"]);
                Assert.Equal("", rows[2]["mobileImage_3"]);
                // The run makes exactly one call on the menu host.
                Assert.Single(tool.Menu.Calls);

                // the last page has no next page: the run ends there and adds nothing more
                Thread.Sleep(15000);
                Assert.Equal(3, OnUi(() => tool.Get<ResultView>("Result").GetSuccessCount));
                Assert.EndsWith("?page=2", OnUi(() => tool.Form.Browser.GetDocument().Result.Url));

                // Start saved the session, which the next start reads
                AppSession saved = Program.LoadSession("Test", "Test");
                Assert.Equal("secret", saved.Cfg.Password.DecryptRSA(""));
            }
        }

        [Fact]
        public void WrongPasswordLeavesThePhonesHiddenAndTheLimitEndsTheRun()
        {
            using (var tool = new ToolWindow(Session("wrong")))
            {
                OnUi(() => tool.Get<UIIntegerUpDown>("LimitResults").Value = 2);
                // With the wrong password the site sets no session cookie, so every phone stays
                // empty.
                Assert.All(Start(tool, 2), r => Assert.Equal("", r["ownerPhoneNumber"]));
                Thread.Sleep(3000);
                // After the pause the count is still 2, so the limit ended the run.
                Assert.Equal(2, OnUi(() => tool.Get<ResultView>("Result").GetSuccessCount));
            }
        }

        [Fact]
        public void StartThatFailsGivesTheWindowBack()
        {
            AppSession session = Session("secret");
            session.Cfg.Password = "secret"; // not encrypted with this machine's key: the log in fails
            using (var tool = new ToolWindow(session))
            {
                OnUi(() => tool.Get<UIButton>("BtnAddList").PerformClick());
                OnUi(() => tool.Get<UIButton>("BtnProses").PerformClick());
                // The start button becomes enabled again once the failed run has given the window
                // back.
                Until(() => OnUi(() => tool.Get<UIButton>("BtnProses").Enabled), 30);
                Assert.Equal(CT.Current.Start, OnUi(() => tool.Get<UIButton>("BtnProses").Text));
                Assert.True(OnUi(() => tool.Get<UIButton>("BtnOtherOptions").Enabled));
                Assert.False(tool.Form.Session.IsProcessing);
            }
        }

        [Fact]
        public void StartRefusesWhileNoListIsChecked()
        {
            using (var tool = new ToolWindow(Session("secret")))
            {
                // The warning opens as one more form, so it sits at the index equal to this count.
                int windows = OnUi(() => Application.OpenForms.Count);
                // The click is queued so that the test thread can close the warning it opens.
                tool.Form.BeginInvoke(new System.Action(() => tool.Get<UIButton>("BtnProses").PerformClick()));
                Until(() => OnUi(() => Application.OpenForms.Count) > windows, 10);
                OnUi(() => Application.OpenForms[windows].Close());
                Assert.False(tool.Form.Session.IsProcessing);
                Assert.True(OnUi(() => tool.Get<UIButton>("BtnProses").Enabled));
                // No call reached the menu host, so nothing started.
                Assert.Empty(tool.Menu.Calls);
            }
        }
    }
}
