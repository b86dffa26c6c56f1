/*
 * Stand-in for the embedded browser and its DevTools DOM (a renderer, not rebuilt here): it loads a
 * page's HTML from its URL (file:// or http:// on this machine), shows the address and the text, and
 * answers XPath with HtmlAgilityPack. A URL that is not absolute resolves against the base address in
 * the environment variable OBSALIN_BASE_URL. A page that can't be read shows as an empty page.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using HtmlAgilityPack;
using Obsalin;
using Microsoft.Web.WebView2.Core;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public class ObsalinBrowserConfig
    {
        public string SessionFolder, OpeningUrl;
        public bool IsDefaultImageDetection, AutoInitBrowser, AutoInitDriver, AutoOpenDevTools, IsAllowImages, DeleteFolderBeforeStart, IsDebug;
    }

    public class AxBrowser
    {
        public readonly ObsalinBrowserConfig Cfg;
        public readonly WebView WebView = new WebView();
        public event Action BrowserInitiated, BrowserReady;
        public event Action<WebView2DevToolsContext> DriverInitiated;
        public event EventHandler<ObsalinEventArgs> ResponseFiltered;
        private string[] FilterUrls = new string[0];

        public AxBrowser(ObsalinBrowserConfig cfg)
        {
            Cfg = cfg;
            WebView.Browser = this;
        }

        public Task InitBrowser()
        {
            if (Cfg.DeleteFolderBeforeStart && Directory.Exists(Cfg.SessionFolder)) Directory.Delete(Cfg.SessionFolder, true);
            Directory.CreateDirectory(Cfg.SessionFolder);
            BrowserInitiated?.Invoke();
            Navigate(Cfg.OpeningUrl);
            BrowserReady?.Invoke();
            return Task.CompletedTask;
        }

        public Task InitDriver(string url = "")
        {
            if (url != "") Navigate(url);
            DriverInitiated?.Invoke(new WebView2DevToolsContext(this));
            return Task.CompletedTask;
        }

        public Task NavigateAndWaitAsync(string url, int timeout)
        {
            Navigate(url, timeout);
            return Task.CompletedTask;
        }

        /// <summary>Patterns with * as a wildcard: a navigation to a URL that matches one is refused.</summary>
        public void InitFilterUrl(string[] patterns, CoreWebView2WebResourceContext context) => FilterUrls = patterns;

        public void DisposeBrowser() => WebView.Dispose();

        internal void Navigate(string url, int timeout = 30000)
        {
            Uri uri = new Uri(new Uri(Environment.GetEnvironmentVariable("OBSALIN_BASE_URL") ?? "http://localhost/"), url);
            if (FilterUrls.Any(p => p != "" && Regex.IsMatch(uri.AbsoluteUri, "^" + Regex.Escape(p).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase)))
            {
                ResponseFiltered?.Invoke(this, new ObsalinEventArgs(uri.AbsoluteUri));
                return;
            }
            string html = "";
            try
            {
                WebRequest request = WebRequest.Create(uri);
                request.Timeout = timeout;
                using (StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream())) html = reader.ReadToEnd();
            }
            catch (Exception) { }
            WebView.Show(uri, html);
        }
    }

    /// <summary>The browser's view: the address above the page's text.</summary>
    public class WebView : Panel
    {
        internal AxBrowser Browser;
        internal HtmlAgilityPack.HtmlDocument Document = new HtmlAgilityPack.HtmlDocument();
        private Uri source;
        private readonly TextBox Address = new TextBox { Dock = DockStyle.Top, ReadOnly = true };
        private readonly TextBox Page = new TextBox { Dock = DockStyle.Fill, ReadOnly = true, Multiline = true, ScrollBars = ScrollBars.Vertical };

        public WebView()
        {
            Dock = DockStyle.Fill;
            Controls.Add(Page);
            Controls.Add(Address);
        }

        public Uri Source
        {
            get => source;
            set => Browser.Navigate(value.AbsoluteUri);
        }

        /// <summary>Pages load at once here, so no load is ever left to stop.</summary>
        public void Stop() { }

        internal void Show(Uri uri, string html)
        {
            source = uri;
            Document = new HtmlAgilityPack.HtmlDocument();
            Document.LoadHtml(html);
            Address.Text = Uri.UnescapeDataString(uri.AbsoluteUri);
            Page.Text = HtmlEntity.DeEntitize(Document.DocumentNode.InnerText).Trim();
        }
    }
}

namespace WebView2.DevTools.Dom
{
    /// <summary>The DevTools context over the page the browser shows.</summary>
    public class WebView2DevToolsContext
    {
        private readonly AxBrowser Browser;

        public WebView2DevToolsContext(AxBrowser browser) => Browser = browser;

        public Task<HtmlElement[]> XPathAsync(string xpath) => Task.FromResult(HtmlElement.Select(Browser, Browser.WebView.Document.DocumentNode, xpath));

        public async Task<HtmlElement> WaitForXPathAsync(string xpath) => (await XPathAsync(xpath)).FirstOrDefault();

        public Task DisposeAsync() => Task.CompletedTask;
    }

    public class HtmlElement
    {
        private readonly AxBrowser Browser;
        private readonly HtmlNode Node;
        private readonly Uri Page;

        private HtmlElement(AxBrowser browser, HtmlNode node)
        {
            Browser = browser;
            Node = node;
            Page = browser.WebView.Source;
        }

        internal static HtmlElement[] Select(AxBrowser browser, HtmlNode node, string xpath)
        {
            return (node.SelectNodes(xpath) ?? Enumerable.Empty<HtmlNode>()).Select(n => new HtmlElement(browser, n)).ToArray();
        }

        public Task<HtmlElement[]> XPathAsync(string xpath) => Task.FromResult(Select(Browser, Node, xpath));

        public Task EvaluateFunctionAsync(string function) => EvaluateFunctionAsync<string>(function);

        /// <summary>
        /// Reads an arrow function on the element: x=>x.click() follows its href, x=>x.innerText gives
        /// its text, any other member gives that attribute (href made absolute).
        /// </summary>
        public Task<T> EvaluateFunctionAsync<T>(string function, params object[] args)
        {
            string member = Regex.Match(function, @"^\s*(\w+)\s*=>\s*\1\.(\w+)").Groups[2].Value;
            string href = Node.GetAttributeValue("href", null);
            object value = null;
            if (member == "click")
            {
                if (href != null) Browser.Navigate(new Uri(Page, href).AbsoluteUri);
            }
            else if (member == "innerText") value = HtmlEntity.DeEntitize(Node.InnerText).Trim();
            else if (member == "href" && href != null) value = new Uri(Page, href).AbsoluteUri;
            else value = Node.GetAttributeValue(member, null);
            return Task.FromResult((T)value);
        }
    }
}
