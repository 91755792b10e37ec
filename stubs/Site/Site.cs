// Stand-in for the listings web site that the tool collects from, which can't be reached here: a small site
// on this machine, from site.json, with a login (cookie), pages of listings and their detail pages, in the
// markup and page state that the tool reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Site
{
    public class Site
    {
        private readonly JObject data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site.json")));
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly HttpListener listener = new HttpListener();

        public static void Main(string[] args)
        {
            new Site().Start(int.Parse(args[0]));
            Console.WriteLine("Site on http://localhost:" + args[0] + "/; Enter stops it.");
            Console.ReadLine();
        }

        public void Start(int port)
        {
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    lock (sessions) Answer(context);
                }
            });
        }

        public void Stop()
        {
            listener.Close();
        }

        private JArray Listings => (JArray)data["listings"];

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            bool loggedIn = sessions.Contains(request.Cookies["session"]?.Value ?? "");
            string path = request.Url.AbsolutePath;
            string body, type = "text/html";
            int status = 200;
            if (path == "/login" && request.HttpMethod == "POST")
            {
                var form = new StreamReader(request.InputStream).ReadToEnd().Split('&').Select(p => p.Split('='))
                    .ToDictionary(p => p[0], p => WebUtility.UrlDecode(p.Length > 1 ? p[1] : ""));
                if (form["email"] == (string)data["account"]["email"] && form["password"] == (string)data["account"]["password"])
                {
                    string token = Guid.NewGuid().ToString("N");
                    sessions.Add(token);
                    context.Response.AppendHeader("Set-Cookie", "session=" + token + "; Path=/");
                }
                body = ListPage(1, request.Url);
            }
            else if (path == "/login")
            {
                body = "<html><body><form method=\"post\" action=\"/login\"><input id=\"email\" name=\"email\">"
                    + "<input id=\"password\" name=\"password\" type=\"password\"><button type=\"submit\">Log in</button></form></body></html>";
            }
            else if (path == "/")
            {
                body = ListPage(int.TryParse(request.QueryString["page"], out int page) ? page : 1, request.Url);
            }
            else if (Find(path, "/detail/") is JObject listing)
            {
                body = DetailPage(listing, loggedIn);
            }
            else if (Find(path, "/contacts/") is JObject owner)
            {
                type = "application/json";
                body = J(loggedIn ? new[] { J(new { phone_numbers = new[] { new { full_phone_number = (string)owner["phone"] } } }) } : new string[0]);
            }
            else
            {
                status = 404;
                body = "Not found";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JObject Find(string path, string prefix)
        {
            return path.StartsWith(prefix) ? Listings.Cast<JObject>().FirstOrDefault(l => prefix + l["id"] == path) : null;
        }

        private static string J(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>A page of listings, with a next-page link on all but the last; its state lists every listing up to it.</summary>
        private string ListPage(int page, Uri site)
        {
            int size = (int)data["pageSize"];
            var upTo = Listings.Take(page * size).ToList();
            var list = upTo.Select(l => new { url = new Uri(site, "/detail/" + l["id"]).ToString(), P = l["id"], name = l["name"], type = l["type"], Ld = l["location"], Si = l["area"] });
            var html = new StringBuilder("<html><body><a class=\"login\" href=\"/login\">Log in</a><ul>");
            foreach (var l in upTo.Skip((page - 1) * size)) html.Append($"<li><a href=\"/detail/{l["id"]}\">{l["name"]}</a> {l["price"]}</li>");
            html.Append("</ul>");
            if (page * size < Listings.Count) html.Append($"<a class=\"next-page\" href=\"/?page={page + 1}\">Next</a>");
            return html.Append($"<script id=\"state\" type=\"application/json\">{J(new { list })}</script></body></html>").ToString();
        }

        /// <summary>The classes of a detail page's image slides, from the first to the fifth and after.</summary>
        private static readonly string[] Slides = { "swiper-slide swiper-slide-active", "swiper-slide swiper-slide-next", "swiper-slide ", "swiper-slide ", "swiper-slide" };

        /// <summary>A listing's page; the owner's and the agent's phones show only to a visitor who is logged in.</summary>
        private static string DetailPage(JObject l, bool loggedIn)
        {
            string Section(string title, string key, object value) => J(new { title, details = J(new[] { J(new { key, value }) }) });
            var state = new
            {
                detail = new { P = l["id"], name = l["name"], businessTags = J(new { Type = J(new[] { l["type"] }) }), Detailed = J(new[] { Section("Rooms", "Bedrooms", l["bedrooms"]), Section("Land", "Width", l["width"]) }) },
                property_details_info = J(new { size = Section("Size", "Property Area Size(m2)", l["area"] + " m") }),
                is_user_info_available = loggedIn,
                user_name = l["owner"],
                agent = new { name = l["agent"], ownerPhoneNumber = loggedIn ? l["agentPhone"] : "" },
            };
            return $@"<html><head><meta property=""og:description"" content=""{l["name"]} in {l["location"]}""></head><body>
<div class=""video-wrapper""><iframe class=""video-item html-content"" src=""/video/{l["id"]}""></iframe></div>
<div class=""swiper-container-detail swiper-container-initialized swiper-container-horizontal""><div class=""swiper-wrapper"">
{string.Concat(Enumerable.Range(1, (int)l["images"]).Select(i => $@"<div class=""{Slides[Math.Min(i, 5) - 1]}""><span><img data-backup=""/img/{l["id"]}-{i}.jpg""></span></div>"))}</div></div>
<div class=""media-body""><h5 class=""dyn-cls colorcard-mobile-name m-0"">{l["price"]}</h5><div class=""product-infomation""><h2><p class=""m-0"">{l["type"]}</p></h2></div></div>
<div class=""container details""><div class=""row"">
<div class=""col-lg-3 col-sm-12""><div class=""row""><div class=""col-lg-8 col-sm-12 list-detail""><h6 class=""mb-4"">
{(l["certificate"] == null ? "" : "<div>Sertifikat</div>" + l["certificate"])}<div class=""nomor-id"">ID</div>{l["id"]}<div>Telah tayang</div>{l["listed"]}<div>Lebar</div>{l["width"]}</h6></div></div></div>
<div class=""col-lg-8 col-sm-12""><div class=""widget-item mb-4""><div class=""media""><div class=""media-body""><div class=""media-thumb""><h6>{l["owner"]}</h6></div>
<p class=""mb-0 item-block"">Phone<br>{(loggedIn ? l["phone"] : "")}</p></div></div></div></div>
</div></div>
<script id=""state"" type=""application/json"">{J(state)}</script></body></html>";
        }
    }
}
