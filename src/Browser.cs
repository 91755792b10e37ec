using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Io;
using Newtonsoft.Json.Linq;

namespace Obsalin
{
    /// <summary>The tool's browser: AngleSharp's browsing context, which loads pages, keeps the DOM,
    /// follows links and submits forms; it runs no scripts and lays out nothing.</summary>
    public class Browser
    {
        private readonly AppSession session;
        private readonly Action<int> showWaiting;
        private readonly Random random = new Random();
        private IBrowsingContext context;

        public Browser(AppSession session, Action<int> showWaiting)
        {
            this.session = session;
            this.showWaiting = showWaiting;
        }

        public CookieContainer Cookies { get; } = new CookieContainer();
        public string WaitState { get; set; } = "WaitingRefresh";
        public ScrollState DocElement { get; } = new ScrollState();
        public bool IsPageLoaded => context?.Active?.ReadyState == DocumentReadyState.Complete;

        /// <summary>Opens the url, or the site of the setting SiteUrl when the url is empty.</summary>
        public async Task<bool> InitDriver(string url)
        {
            context = BrowsingContext.New(AngleSharp.Configuration.Default.WithDefaultLoader().With(new MemoryCookieProvider(Cookies)));
            await GoToURL(url == "" ? ConfigurationManager.AppSettings["SiteUrl"] : url);
            return context.Active.StatusCode == HttpStatusCode.OK;
        }

        public async Task GoToURL(string url)
        {
            await context.OpenAsync(url);
            int seconds = random.Next(session.Cfg.IntervalNextPageMin, session.Cfg.IntervalNextPageMax + 1);
            for (int i = seconds; i > 0; i--)
            {
                showWaiting(i);
                await Task.Delay(1000);
            }
        }

        public Task<IDocument> GetDocument()
        {
            return Task.FromResult(context.Active);
        }

        /// <summary>No script engine runs here, and the code's scripts only scroll, which a page without layout can't.</summary>
        public Task ExecuteScript(string script)
        {
            return Task.CompletedTask;
        }

        /// <summary>The page's own state, which it carries as JSON in script#state.</summary>
        public PageState GetInnerObject()
        {
            var script = context.Active.QuerySelector("script#state");
            return new PageState(this, script == null ? new JObject() : JObject.Parse(script.TextContent));
        }

        public async Task<string> GetString(string path)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }))
                return await client.GetStringAsync(new Uri(new Uri(context.Active.Url), path));
        }
    }

    public class ScrollState
    {
        public int scrollTop;
        public int scrollHeight;
    }

    public class PageState
    {
        private readonly Browser browser;

        public PageState(Browser browser, JObject state)
        {
            this.browser = browser;
            foreach (var item in state) Data[item.Key] = new StateValue(item.Value);
            Error = state["error"];
            AgentState = state["agent"]?.ToObject<AgentState>();
        }

        public Dictionary<string, StateValue> Data { get; } = new Dictionary<string, StateValue>();
        public dynamic Error { get; }
        public AgentState AgentState { get; }
        public string Contacts { get; private set; }

        /// <summary>Fetches the listing's contacts from the site into Contacts.</summary>
        public async Task GetContactId(string query, int page, string id)
        {
            Contacts = await browser.GetString($"/contacts/{id}?q={query}&page={page}");
        }
    }

    /// <summary>A value of the page's state: its text, or the listing, or the list of listings, it holds.</summary>
    public class StateValue
    {
        private readonly JToken token;

        public StateValue(JToken token)
        {
            this.token = token;
        }

        public CarState this[int index] => token[index].ToObject<CarState>();

        public int Count => token.Count();

        public override string ToString() => token.ToString();

        public static implicit operator CarState(StateValue value) => value.token.ToObject<CarState>();
    }
}
