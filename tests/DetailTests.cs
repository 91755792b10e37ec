/*
 * Tests the detail pass against the site started on this machine. A helper opens the tool window,
 * optionally logs in, goes to one listing's page, runs GetDetail and returns the result view's
 * rows. The two facts compare those rows for a visitor who is logged in and one who is not.
 */
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static Obsalin.Tests.ToolWindow;

namespace Obsalin.Tests
{
    public class DetailTests
    {
        /// <summary>The listing's row and its agent's row that GetDetail adds, the browser on the listing's page.</summary>
        private static DataRow[] GetDetail(bool logIn)
        {
            using (var tool = new ToolWindow(Session("secret")))
            {
                OnUi<Task>(async () =>
                {
                    await tool.Form.Browser.InitDriver(SiteUrl);
                    if (logIn) await tool.Form.AutoLogin();
                    await tool.Form.Browser.GoToURL(SiteUrl + "detail/101");
                    tool.Form.GetDetail();
                }).Wait();
                var result = tool.Get<ResultView>("Result");
                // Waits up to 30 seconds for both the listing's row and its agent's row.
                Until(() => OnUi(() => result.GetSuccessCount) >= 2, 30);
                // GetDetail reads the page once
                Thread.Sleep(3000);
                return OnUi(() => result.Datas.Cast<DataRow>().ToArray());
            }
        }

        [Fact]
        public void GetDetailAddsTheListingWithItsSectionsAndContacts()
        {
            DataRow[] rows = GetDetail(true);
            Assert.Equal(2, rows.Length);
            Assert.Equal("Villa in Flic en Flac", rows[0]["name"]);
            Assert.Equal("250", rows[0]["Si"]);
            // The page's sections are joined as title=value parts separated by ';', in page order,
            // and the size section comes with them.
            Assert.StartsWith("Rooms=", (string)rows[0]["Detailed"]);
            Assert.Contains(";Land=", (string)rows[0]["Detailed"]);
            Assert.Contains("Size=", (string)rows[0]["Detailed"]);
            Assert.Equal("Anil Ramdin", rows[0]["ownerNameTxt"]);
            Assert.Equal("True", rows[0]["isOwnerInfoAvailable"]);
            Assert.Equal("+230 5712 3401", rows[0]["ownerPhoneNumber"]);
            Assert.Equal("Coastal Homes", rows[1]["name"]);
            Assert.Equal("+230 5400 1000", rows[1]["ownerPhoneNumber"]);
        }

        [Fact]
        public void GetDetailOfAVisitorNotLoggedInHasNoContacts()
        {
            DataRow[] rows = GetDetail(false);
            // Without a log-in the phones come back as empty strings, not as DBNull.
            Assert.Equal("False", rows[0]["isOwnerInfoAvailable"]);
            Assert.Equal("", rows[0]["ownerPhoneNumber"]);
            Assert.Equal("", rows[1]["ownerPhoneNumber"]);
        }
    }
}
