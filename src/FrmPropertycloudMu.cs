/*
 * Automates a listing site inside an embedded browser. It signs in by filling and submitting the
 * login form. It moves to the next results page, scrolls that page until the browser reports it
 * fully loaded, and for each list entry fetches the detail page over HttpClient using the
 * browser's cookies, turning the parsed HTML into CarState rows that are added to Result.
 * GetDetail builds a row from the page's embedded JSON instead of HTML. AutoLogin,
 * ScrollAndNextPage and GetDetail are step machines that reset the shared NextStep field on entry,
 * advance it inside a switch, and wait NextDelay between steps. IsWorking and LimitResults bound
 * how long the scraping loops run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp.Dom;
using LitJson;
using Mapster;
using AngleSharp.Html.Dom;
using Sunny.UI;
using static Obsalin.ToolFunctions;

namespace Obsalin
{
    public partial class FrmPropertycloudMu : FrmWithCallBack
    {
        /// <summary>
        /// Maps a category label to its id string by testing the branches top to bottom; the first
        /// branch that matches sets the id.
        /// </summary>
        private string GetCategoryId(string Category)
        {
            // Stays empty when no branch matches, so callers get an empty id rather than null.
            string Id = "";
            if (Category == "")
                Id = "10";
            else if (Category == "")
                Id = "15";
            else if (Category == "")
                Id = "13";
            else if (Category == "")
                Id = "14";
            else if (Category == "")
                Id = "12";
            else if (Category == "")
                Id = "1";
            else if (Category == "")
                Id = "3";
            else if (Category == "")
                Id = "4";
            else if (Category == "")
                Id = "5";
            else if (Category == "")
                Id = "2";
            else if (Category == "")
                Id = "";
            else if (Category == "")
                Id = "";
            else if (Category == "")
                Id = "";
            return Id;
        }

        /// <summary>
        /// Shows a countdown in the log panel with a message chosen from the browser's current wait
        /// state.
        /// </summary>
        public void ShowWaiting(int inSecond)
        {
            // Runs through Invoke so the log control is touched on the UI thread even when the
            // caller is a background continuation.
            Invoke(new Action(() =>
            {
                if (Log != null)
                {
                    // Refresh and load-more requests share the send-request text; a wait state not
                    // listed here is shown as its raw text.
                    var WaitMessage = CurrentBrowser.WaitState switch
                    {
                        "WaitingRefresh" => T.SendRequest,
                        "WaitingRefreshed" => T.WaitingQueue,
                        "WaitingLoadMore" => T.SendRequest,
                        "WaitingLoadedMore" => T.WaitingPagination,
                        _ => CurrentBrowser.WaitState,
                    };
                    Log.ShowWaiting(inSecond, WaitMessage);
                }
            }));
        }

        /// <summary>
        /// Forwards to the log panel under this tool's name and does nothing while Log is null, so
        /// it can be called before the panel exists.
        /// </summary>
        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            if (Log != null) Log.AddData(ToolName, Message, Category, AddToDebug, "");
        }

        /// <summary>
        /// Reapplies every visible caption from the current language, so it can be called again
        /// after a language change; child panels translate themselves.
        /// </summary>
        public void TranslateForm()
        {
            // This local T is read from CT.Current and hides the member T that the other methods
            // use.
            var T = CT.Current;
            LblCategory.Text = T.Category;
            LblLimitResults.Text = T.LimitResults;
            LblData.Text = T.Data;
            LblSaveToList.Text = T.SaveToList;
            LblOptions.Text = T.Options;
            IsDebug.Text = T.IsDebug;
            IsLoadImages.Text = T.IsLoadImages;
            BtnProses.Text = T.Start;
            BtnContinue.Text = T.Continue;
            BtnExportToExcel.Text = T.ExportToExcel;
            BtnOtherOptions.Text = T.OtherOptions;
            BtnActions.Text = T.Actions;
            MnClearCache.Text = T.ClearCache;
            MnTest.Text = T.Test;
            TabProcess.Text = T.Process;
            this.TabResult.Text = T.Results;
            TabLogs.Text = T.Logs;
            // The null-conditional calls skip panels that have not been created yet.
            Log?.Translate();
            Result?.Translate();
        }

        /// <summary>
        /// Two-step login: step 0 opens the sign-in form, and the next pass fills it in and submits
        /// it. Both return points give true, so the result does not report whether the login
        /// worked.
        /// </summary>
        public async Task<bool> AutoLogin()
        {
            // Restarting at 0 makes each call begin from the sign-in link no matter where an
            // earlier run stopped.
            NextStep = 0;
            while (true)
            {
                switch (NextStep)
                {
                    //Klik link Masuk
                    case 0:
                        {
                            // The next step is set before the awaits, so the following loop pass
                            // moves on even if no element below is found.
                            NextStep = 3;
                            AddLog(T.AutoLogin);

                            var doc = await CurrentBrowser.GetDocument();
                            var document = doc.DocumentElement(context);

                            // The login URL is kept only when the matched element is an anchor;
                            // otherwise UrlLogin keeps its earlier value.
                            var linkLogin = document.QuerySelector(SelectorUrlLogin);
                            if (linkLogin is IHtmlAnchorElement linkAnchor)
                            {
                                UrlLogin = linkAnchor.Href;
                            }

                            // A missing sign-in element is skipped silently and the flow still
                            // moves on to the form step after NextDelay.
                            var linkSignIn = document.QuerySelector(SelectorLogin);
                            if (linkSignIn != null) await ((IHtmlElement)linkSignIn).ClickOnElement();
                            break;
                        }
                    //masukkan email
                    case 3:
                        {
                            NextStep = 6;

                            var doc = await CurrentBrowser.GetDocument();
                            var document = doc.DocumentElement(context);

                            // Each field and the submit button is filled or clicked only if its
                            // selector matches, so a changed page layout leads to a partial or
                            // empty submit rather than an exception.
                            var inputEmail = document.QuerySelector(SelectorEmail);
                            if (inputEmail != null)
                                await ((IHtmlElement)inputEmail).SetFocusInput(LoginInfo.Email);

                            var inputPassword = document.QuerySelector(SelectorPassword);
                            if (inputPassword != null)
                                await ((IHtmlElement)inputPassword).SetFocusInput(LoginInfo.Password);

                            var btnSubmit = document.QuerySelector(SelectorBtnSubmit);
                            if (btnSubmit != null)
                                await ((IHtmlElement)btnSubmit).ClickOnElement();

                            // Returns right after clicking submit without waiting for the page
                            // that follows.
                            return true;
                        }
                    //paksa ke link Context
                    case 6:
                        {
                            NextStep = 7;
                            AddLog(T.SendRequest);
                            await CurrentBrowser.GoToURL(UrlLogin + context);
                            break;
                        }
                    case 7:
                        {
                            return true;
                        }
                }
                // The pause between steps gives the browser time to react to the click or
                // navigation made by the previous step.
                await Task.Delay(NextDelay);
            }
        }

        /// <summary>
        /// Step machine over result pages: 0 sets a 5-second step delay, 2 follows the next-page
        /// link, and 5 scrolls, fetches the details and then loops back to 0 while results are
        /// below the limit. It is async void, so callers cannot await it, and exceptions escape to
        /// the synchronization context.
        /// </summary>
        public async void ScrollAndNextPage()
        {
            NextStep = 0;
            while (true)
            {
                switch (NextStep)
                {
                    case 0:
                        {
                            // From here on, every pause between steps is 5000 ms, and the value
                            // stays in NextDelay after this method ends.
                            NextStep = 2;                            
                            NextDelay = 5000;
                            break;
                        }
                    
                    case 2:
                        {
                            NextStep = 5;

                            var doc = await CurrentBrowser.GetDocument();
                            var document = doc.DocumentElement(context);

                            // With no next-page anchor the method ends, which is how a run stops
                            // after the last page.
                            var nextPage = document.QuerySelector(SelectorNextPage);
                            if (nextPage is IHtmlAnchorElement anchorNext)
                            {                                                                
                                AddLog(string.Format(T.GotoNextPage, "+5 seconds after "+ Result.GetSuccessCount +" Result"));
                                // The wait state is set before navigating so ShowWaiting shows the
                                // send-request message while the page loads.
                                CurrentBrowser.WaitState = "WaitingRefresh";
                                await CurrentBrowser.GoToURL(anchorNext.Href);
                            }

                            else
                            {
                                return;
                            }
                            break;
                        }
                    case 5:
                        {
                            // After this page is processed, control goes back to step 0 and then
                            // to step 2 for the next page.
                            NextStep = 0;
                            doScroll = true;
                            int ScrollTimes = 0;
                            Result.OpenDataTable();

                            // List reading starts at the position equal to the number of rows
                            // already counted as successes.
                            int StartListIndex = Result.GetSuccessCount;
                            var P = CurrentBrowser.GetInnerObject();
                            // Makes at most 25 scroll steps, about one second apart, and stops
                            // early if doScroll or IsWorking is cleared.
                            while (doScroll && IsWorking && ScrollTimes < 25)
                            {
                                // Scrolls in 24 equal slices of the current height; for example,
                                // with a scrollHeight of 4800, steps 0 to 24 move scrollTop from 0
                                // to 4800 in steps of 200. The multiplication comes before the
                                // integer division so the slices are not rounded down to zero.
                                CurrentBrowser.DocElement.scrollTop = ScrollTimes* CurrentBrowser.DocElement.scrollHeight / 24 ;
                                await Delay(1000);
                     
                                ScrollTimes++;
                            }
                            // After the stepped scroll, it keeps scrolling to 90% of the page once
                            // a second until the browser reports the page loaded or work is
                            // stopped.
                            while (IsWorking && !CurrentBrowser.IsPageLoaded)
                            {
                                ExecuteScriptAsync("window.scrollTo(0,(document.body.scrollHeight-window.innerHeight)*0.9);");
                                AddLog("Expanding..");
                                await Delay(1000);                                
                            }
                            // The limit is read once here, so changing the control during a page
                            // does not affect that page.
                            int LimitResults = this.LimitResults.Value;
                            int IndexList = StartListIndex;
                            int DetailScraped = 0;
                            while (true)
                            {
                                int CountResult = Result.GetSuccessCount;
                                // Processing stops at whichever comes first, the end of the list
                                // or the result limit; the success count is re-read on each pass
                                // because adding rows raises it.
                                if (IndexList < P.Data["list"].Count && CountResult < LimitResults)
                                {
                                    var RowData = P.Data["list"][IndexList];
                                    string RowUrl = RowData.GetMember("url");

                                    CarState Mobile = P.Data["list"][IndexList];
                                    mobile.CopyFrom(Mobile);

                                    // The pre-increment moves to the next entry and shows a
                                    // 1-based position; for example, with 3 earlier results the
                                    // first entry handled here is logged as 4.
                                    AddLog(string.Format(T.GetTotalResults, ++IndexList, LimitResults));

                                    string response = "";
                                    int retryCount = 1;
                                    int httpresponseCode = 0;

                                    // Tries the request up to maxRetry times; only a thrown
                                    // exception causes a retry.
                                    while (retryCount <= maxRetry)
                                    {
                                        try
                                        {
                                            AddLog(string.Format("Getting Details data from {0} : ", Mobile.name), "Debug");

                                            // Each attempt builds a new handler that reuses the
                                            // browser's cookie container, so the request carries
                                            // the logged-in session.
                                            HttpClientHandler handler = new HttpClientHandler();
                                            handler.CookieContainer = CurrentBrowser.Cookies;
                                            handler.UseCookies = true;
                                            handler.AllowAutoRedirect = true;
                                            var client = new HttpClient(handler);
                                            client.DefaultRequestHeaders.Add("User-Agent", "Obsalin");
                                            var result = await client.GetAsync(RowUrl);

                                            response = await result.Content.ReadAsStringAsync();
                                            // A non-success status still ends the retry loop, but
                                            // with code 0, so that entry is skipped without
                                            // parsing.
                                            httpresponseCode = result.IsSuccessStatusCode ? 1 : 0;
                                            // Setting the counter past maxRetry is how a completed
                                            // request leaves the retry loop.
                                            retryCount = maxRetry + 1;
                                            client.Dispose();
                                        }
                                        catch (Exception E)
                                        {
                                            // Logs the failure and waits 200 ms before the next
                                            // attempt; if every attempt throws, the code stays 0
                                            // and the entry is skipped.
                                            AddLog(E.Message, "Debug");
                                            AddLog(string.Format(T.RetryingSendRequest, retryCount), "Debug");
                                            await Task.Delay(200);
                                            retryCount++;
                                        }
                                    }
                                    // Only a successful response is parsed; either way the entry
                                    // counts toward DetailScraped below.
                                    if (httpresponseCode == 1)
                                    {
                                        try
                                        {
                                            // The shared document is cleared before each load so
                                            // nodes from the previous detail page are not mixed
                                            // in.
                                            htmlDoc.DeleteAll();
                                            htmlDoc.LoadHtml(response);
                                            Node TheRoot = htmlDoc.GetDocumentNode();
                                            var DataNode = TheRoot.GetNodes();
                                            AddLog(string.Format("node Length : {0}", DataNode.Length), "Debug");
                                            int lenData = DataNode.Length;
                                            
                                            if (DataNode.Length != null)
                                            {
                                                // Parses each top-level node in parallel; every
                                                // iteration builds its own CarState and copies it
                                                // into the shared mobile object.
                                                Parallel.For(0, DataNode.Length, elm =>
                                                {
                                                    CarState detailMobile = new CarState();
                                                    var node = DataNode.Item(elm);
                                                    AddLog(string.Format("Getting detail {0} from {1} : ", elm, lenData), "Debug");

                                                    if (node == null)
                                                    {
                                                        AddLog("Getting Details Data failed, retrying.. : ", "Debug");

                                                        while (retryCount <= maxRetry)
                                                        {

                                                            htmlDoc.DeleteAll();
                                                            htmlDoc.GetNodeByProperty("class", "container details").GetHtml();
                                                            TheRoot = htmlDoc.GetDocumentNode();
                                                            DataNode = TheRoot.GetNodes();
                                                            if (DataNode.Length != 1)
                                                            {
                                                                AddLog(string.Format(T.RetryingSendRequest, DataNode.Length), "Debug");
                                                                Task.Delay(500).Wait();
                                                                retryCount++;
                                                            }
                                                            else
                                                            {
                                                                node = DataNode.Item(elm);
                                                                retryCount = maxRetry + 1;
                                                            }
                                                            Thread.Sleep(1000);
                                                        }
                                                        return;
                                                    }
                                                    // Each value comes from a node path below this node;
                                                    // GetAttributes is given an empty default for when
                                                    // the attribute is missing.
                                                    detailMobile.cardYoutubeLink = node.GetNode("/div[@class='video-wrapper']/iframe[@class='video-item html-content']").GetAttributes("src", "");
                                                    DataTable mobileImageDtItem = new DataTable();
                                                    mobileImageDtItem.Columns.Add("mobileImageItem");
                                                    // Collects every slide image into a one-column
                                                    // table, one row per slide, in page order.
                                                    var imageSlider = node.GetNode("/div[@class='swiper-container-detail swiper-container-initialized swiper-container-horizontal']");
                                                    {
                                                        var slides = imageSlider.GetNodes("/div[@class='swiper-wrapper']/div[@class='swiper-slide']/span");
                                                        for (int slideIndex = 0; slideIndex < slides.Length; slideIndex++)
                                                        {
                                                            var slide = slides.Item(slideIndex);
                                                            string imageUrl = slide.GetNode("/img").GetAttributes("data-backup");
                                                            var mobileImageRow = mobileImageDtItem.NewRow();
                                                            mobileImageRow["mobileImageItem"] = imageUrl;
                                                            mobileImageDtItem.Rows.Add(mobileImageRow);
                                                        }
                                                    }
                                                    detailMobile.mobileImage = mobileImageDtItem;

                                                    
                                                    // These identity and list fields come from the list
                                                    // entry, because the detail page is not parsed for
                                                    // them.
                                                    detailMobile.P = Mobile.P;
                                                    detailMobile.name = Mobile.name;
                                                    detailMobile.Si = Mobile.Si;
                                                    detailMobile.Ld = Mobile.Ld;
                                                    detailMobile.Wd = Mobile.Wd;
                                                    detailMobile.type = Mobile.type;

                                                    // Price, brand and description are read from fixed
                                                    // class paths, so a change in the site's class names
                                                    // changes these lookups.
                                                    detailMobile.price = node.GetNode("/div[@class='media-body']/h5[@class='dyn-cls colorcard-mobile-name m-0']").GetHtml();
                                                    detailMobile.mobileMerken = node.GetNode("/div[@class='media-body']/div[@class='product-infomation']/h2/p[@class='m-0']").GetHtml();
                                                    detailMobile.description = node.GetNode("/meta[@property='og:description']").GetAttributes("content", "");
                                                    string StrImgUrl = node.GetNode("/div[@class='swiper-wrapper']/div[@class='swiper-slide swiper-slide-active']/span/img").GetAttributes("data-backup", "");
                                                    detailMobile.mobileImage_1 = StrImgUrl;
                                                    detailMobile.mobileImage_2 = node.GetNode("/div[@class='swiper-wrapper']/div[@class='swiper-slide swiper-slide-next']/span/img").GetAttributes("data-backup", "");
                                                    detailMobile.mobileImage_3 = node.GetNode("/div[@class='swiper-wrapper']/div[@class='swiper-slide ']/span/img").GetAttributes("data-backup", "");
                                                    detailMobile.mobileImage_4 = node.GetNode("/div[@class='swiper-wrapper']/div[@class='swiper-slide '][2]/span/img").GetAttributes("data-backup", "");
                                                    var detailData = node.GetNode("/div[@class='container details']");
                                                    var detailInfos = detailData.GetNode("/div[@class='row']/div[@class='col-lg-3 col-sm-12']/div[@class='row']/div[@class='col-lg-8 col-sm-12 list-detail'] / h6[@class='mb-4']").GetHtml();
                                                    // Splits the detail block's HTML at each opening
                                                    // div, so each piece holds one labelled value.
                                                    var detailItems = detailInfos.Split("<div").ToList();


                                                    // Uses the first piece that contains the marker and
                                                    // takes the text between its last '>' and the
                                                    // following '<'. For example, the piece `
                                                    // class="x">12 m</` gives "12 m". If no piece
                                                    // matches, the field becomes null.
                                                    string str = detailItems.Find(item => item.Contains("Sertifi"));
                                                    detailMobile.Sertifi = str?.Split('>').LastOrDefault().Split('<').FirstOrDefault();
                                                    str = detailItems.Find(item => item.Contains("nomor-id"));
                                                    detailMobile.idProperty = str?.Split('>').LastOrDefault().Split('<').FirstOrDefault();
                                                    str = detailItems.Find(item => item.Contains("Telah"));
                                                    detailMobile.dtTimestampListed = str?.Split('>').LastOrDefault().Split('<').FirstOrDefault();
                                                    str = detailItems.Find(item => item.Contains("Lebar"));
                                                    // Replaces the width copied from the list entry
                                                    // above, so it becomes null when the detail page has
                                                    // no matching piece.
                                                    detailMobile.Wd = str?.Split('>').LastOrDefault().Split('<').FirstOrDefault();

                                                    // Data Pemilik
                                                    detailMobile.ownerNameTxt = detailData.GetNode("/div[@class='row']/div[@class='col-lg-8 col-sm-12']/div[@class='widget-item mb-4']/div[@class='media']/div[@class='media-body']/div[@class='media-thumb']/h6").GetHtml();
                                                    // The phone number is the text after the last <br>
                                                    // in the owner block; for example, "A<br>B" gives
                                                    // "B".
                                                    detailMobile.ownerPhoneNumber = detailData.GetNode("/div[@class='row']/div[@class='col-lg-8 col-sm-12']/div[@class='widget-item mb-4']/div[@class='media']/div[@class='media-body']/p[@class='mb-0 item-block']").GetHtml().Split("<br>").LastOrDefault();


                                                    // Copies the parsed detail over the shared object
                                                    // whose mapping is added as a row after the loop.
                                                    mobile.CopyFrom(detailMobile);
                                                    AddLog(string.Format("Data saved : {0}", detailMobile.name), "Debug");
                                                });

                                                // One row is added per list entry, built from mobile
                                                // once every node iteration has finished.
                                                Result.AddMapping(ToDataRow<CarState>(mobile));
                                            }
                                            else AddLog(string.Format("Nothing to scrap : {Data Null}"), "Debug");
                                        }
                                        catch (Exception e)
                                        {
                                            // Any parse error logs the message and the raw
                                            // response, then ends the whole method rather than
                                            // moving to the next entry.
                                            AddLog(string.Format("Error getting Details data {0}", e.Message), "Debug");
                                            AddLog(response, "Debug");
                                            return;
                                        }

                                    }

                                    // Counts entries attempted, whether or not their request and
                                    // parse succeeded.
                                    DetailScraped++;
                                
                                }
                                else
                                {
                                    break;
                                }

                            }                                 
                              doScroll = false;
                            NextStep = 0;
                            // If results are still below the limit and work continues, it waits 5
                            // seconds and breaks out, so the outer loop pauses NextDelay and goes
                            // back through step 0. Otherwise the method ends here.
                            bool gotoNextPage = true;
                            while (gotoNextPage)
                            {

                                try
                                {
                                    if (Result.GetSuccessCount < LimitResults && IsWorking)
                                    {
                                        gotoNextPage = true;
                                        NextStep = 0;
                                        await Task.Delay(5000);
                                        break;
                                    }
                                    else
                                    {
                                        // Reaching the limit or a stop ends scraping without
                                        // following further pages.
                                        gotoNextPage=false;
                                        NextStep = 0;
                                        doScroll = false;
                                        return;
                                    }
                                }
                                catch (Exception E)
                                {
                                    AddLog(E.Message);
                                   
                                }

                            }
                            break;
                        }
                }
                await Task.Delay(NextDelay);
            }
        }

        /// <summary>
        /// Scrolls to the bottom after each NextDelay until the browser reports the page loaded or
        /// work stops; script errors are logged and the loop continues.
        /// </summary>
        public async Task GetList()
        {
            NextStep = 0;
            int Interval = 0;
                while (IsWorking && !CurrentBrowser.IsPageLoaded)
                {
                    try
                    {

                    var js = $@" window.scrollTo(0,document.body.scrollHeight);";
                    await CurrentBrowser.ExecuteScript(js);

                    await Task.Delay(NextDelay);
                    // When image loading is on, each pass adds a growing extra pause of Interval ×
                    // 200 ms; for example, the third pass waits 600 ms more. At 100 (20 s) the
                    // counter resets to 0.
                    if (IsLoadImages.Checked)
                    {
                        Interval++;
                        await Task.Delay(Interval * 200);
                        if (Interval == 100) Interval = 0;
                    }
                    }
                    catch (Exception E)
                    {
                        AddLog(E.Message);
                    }
            }
            
            
        }

        /// <summary>
        /// Builds one row from the detail object the page exposes. Step 0 does all the work and
        /// sets step 1, so the next loop pass returns. It is async void, so callers cannot await
        /// it.
        /// </summary>
        public async void GetDetail()
        {
            NextStep = 0;
            while (true)
            {
                switch (NextStep)
                {
                    case 0:
                        {
                            NextStep = 1;
                            // StartListIndex is a member, so the 1-based counter keeps growing
                            // across calls.
                            AddLog(string.Format(T.StartGetData, ++StartListIndex));
                            var P = CurrentBrowser.GetInnerObject();

                            CarState Mobile = P.Data["detail"];

                            // Flattens the tags object into "key,value;" pairs that replace the
                            // original JSON text in businessTags.
                            JsonData businessTagsData = JsonMapper.ToObject(Mobile.businessTags.ToString());

                            string mobileTags = "";
                            foreach (KeyValuePair<string, JsonData> tag in businessTagsData)
                            {

                                var tagKey = tag.Key;
                                var tagValue = JsonMapper.ToObject(tag.Value.ToString());
                                mobileTags += tagKey + "," + tagValue + ";";
                            }
                            Mobile.businessTags = mobileTags;
                            // Detailed is parsed as an array of sections and then rebuilt as text,
                            // with one "title=detailJson;" entry per detail item.
                            JsonData mobileDetailObjectData = JsonMapper.ToObject(Mobile.Detailed.ToString());
                            Mobile.Detailed = "";
                            for (int sectionIndex = 0; sectionIndex < mobileDetailObjectData.Count; sectionIndex++)
                            {
                                JsonData mobileDetailData = mobileDetailObjectData[sectionIndex];
                                JsonData mobileSectionObj = JsonMapper.ToObject(mobileDetailData.ToString());

                                var sectionTitle = mobileSectionObj["title"];
                                var sectionDetails = JsonMapper.ToObject(mobileSectionObj["details"].ToString());
                                for (int detIndx = 0; detIndx < sectionDetails.Count; detIndx++)
                                {

                                    var detailsMobileValue = JsonMapper.ToObject(sectionDetails[detIndx].ToString());
                                    var detailsMobileValueKey = detailsMobileValue["key"];
                                    // A key containing the area-size label sets Si: every 'm' is
                                    // removed from the value before parsing. For example, "120 m"
                                    // becomes 120. A value that is not numeric afterwards makes
                                    // double.Parse throw.
                                    if (detailsMobileValueKey.ToString().Contains("Property Area Size("))
                                    {
                                        var detailsMobileValueValue = detailsMobileValue["value"];
                                        var S = detailsMobileValueValue.ToString().Replace("m", "");

                                        Mobile.Si = double.Parse(S.Trim());
                                    }
                                    Mobile.Detailed += sectionTitle + "=" + sectionDetails[detIndx].ToString() + ";";
                                }
                            }

                            // On an error from the page object it leaves the switch with NextStep
                            // already 1, so the method returns without adding a row.
                            if (P.Error != null)
                            {
                                AddLog("•Error: " + P.Error.message);
                                break;
                            }

                            // Fetches contacts for this listing's P value; the result is read back
                            // from P.Contacts on the next line.
                            await P.GetContactId("", 1, Mobile.P);

                            Mobile.Contacts = P.Contacts;
                            // A null contact list is treated as an empty JSON array, which gives
                            // an empty phone string.
                            JsonData contactsData = JsonMapper.ToObject(Mobile.Contacts ?? "[]");
                            string concat = "";
                            // Only the first phone number of each contact is kept, joined with
                            // commas; for example, contacts "A" and "B" give "A,B," and then "A,B"
                            // once the trailing comma is removed.
                            for (int i = 0; i < contactsData.Count; i++)
                            {
                                var contact = contactsData[i];
                                var contactData = JsonMapper.ToObject(contact.ToString());

                                var phoneNumbers = contactData["phone_numbers"];
                                concat += phoneNumbers[0]["full_phone_number"].ToString() + ",";

                            }
                            if (concat.EndsWith(",")) concat = concat.Substring(0, concat.Length - 1);
                            Mobile.ownerPhoneNumber = concat;
                            var detailsProperty = P.Data["property_details_info"].ToString();

                            JsonData propertyDetailsData = JsonMapper.ToObject(detailsProperty);
                            // Property info sections are appended to the same Detailed text, and
                            // an area-size entry here overwrites any Si found earlier.
                            foreach (KeyValuePair<string, JsonData> propInfo in propertyDetailsData)
                            {
                                var propValue = JsonMapper.ToObject(propInfo.Value.ToString());
                                    var propValueTitle = propValue["title"];
                                    var propValueDetails = JsonMapper.ToObject(propValue["details"].ToString());
                                for (int detIndx = 0; detIndx < propValueDetails.Count; detIndx++)
                                {

                                    var detailsValue = JsonMapper.ToObject(propValueDetails[detIndx].ToString());
                                    var detailsValueKey = detailsValue["key"];
                                    if (detailsValueKey.ToString().Contains("Property Area Size("))
                                    {
                                        var detailsValueValue = detailsValue["value"];
                                        var S = detailsValueValue.ToString().Replace("m","");

                                        Mobile.Si = double.Parse(S.Trim());
                                    }
                                    Mobile.Detailed += propValueTitle +"="+ propValueDetails[detIndx].ToString()+";";
                                }
                            }
                            
                            Mobile.isOwnerInfoAvailable = P.Data["is_user_info_available"].ToString().ToBoolDef(true);
                            Mobile.ownerNameTxt = P.Data["user_name"].ToString();
                            // Contacts is set to an empty string only after the phone numbers have
                            // been parsed, so the row never holds null for it.
                            if(Mobile.Contacts == null)
                            {
                                Mobile.Contacts = "";
                            }
                            
                            // IsDataState is set from whether a listing with this P value already
                            // exists before the row is added.
                            IsDataState = CarState.MobileExists(Mobile.P);
                            // Adds two rows: the listing itself and then the agent state from the
                            // page object.
                            Result.AddMapping(ToDataRow<CarState>(Mobile));
                      
                            AddLog(string.Format(T.TotalResult, Result.GetSuccessCount));
                            Result.AddMapping(ToDataRow<AgentState>(P.AgentState));
                            NextStep = 1;
                            break;

                        }
                    case 1:
                        {
                            return;
                        }
                }
                // Gives the loop one NextDelay pause before step 1 ends the method.
                await Task.Delay(NextDelay);
            }
        }

        /// <summary>
        /// Frees the designer components on explicit disposal before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
