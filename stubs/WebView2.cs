// Stand-in for Edge's WebView2 control and WebView2.DevTools.Dom (neither runs on Linux): hands on to chromium headless through PuppeteerSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using PuppeteerSharp;

namespace Microsoft.Web.WebView2.WinForms
{
    using Microsoft.Web.WebView2.Core;

    public class WebView2 : Panel
    {
        private IBrowser browser;

        public CoreWebView2 CoreWebView2 { get; private set; }

        public async Task EnsureCoreWebView2Async()
        {
            browser = await Puppeteer.LaunchAsync(new LaunchOptions
            {
                ExecutablePath = Environment.GetEnvironmentVariable("CHROMIUM_PATH") ?? "/usr/bin/chromium",
                Args = new[] { "--no-sandbox", "--disable-gpu", "--disable-background-networking", "--disable-component-update", "--disable-sync" }
            });
            IPage page = (await browser.PagesAsync()).First();
            await page.SetRequestInterceptionAsync(true);
            CoreWebView2 = new CoreWebView2(page);
        }

        protected override void Dispose(bool disposing)
        {
            browser?.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext { All }

    public class CoreWebView2WebResourceResponse { }

    public class CoreWebView2Environment
    {
        public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream content, int statusCode, string reasonPhrase, string headers) => new();
    }

    public class CoreWebView2WebResourceRequestedEventArgs : EventArgs
    {
        public CoreWebView2WebResourceResponse Response { get; set; }
    }

    public class CoreWebView2
    {
        private readonly List<Regex> filters = new();
        internal readonly IPage Page;
        internal Task Loading = Task.CompletedTask;

        public CoreWebView2Environment Environment { get; } = new();

        public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;

        internal CoreWebView2(IPage page)
        {
            Page = page;
            Page.Request += async (s, e) =>
            {
                var args = new CoreWebView2WebResourceRequestedEventArgs();
                if (filters.Any(f => f.IsMatch(e.Request.Url))) WebResourceRequested?.Invoke(this, args);
                // Unlike WebView2, which serves the response set in the handler to the page, this
                // stub only checks that one was set and then aborts the request.
                if (args.Response is null) await e.Request.ContinueAsync();
                else await e.Request.AbortAsync();
            };
        }

        public void Navigate(string uri)
        {
            Loading = Page.GoToAsync(uri);
        }

        /// <summary>
        /// The context argument is ignored here, whereas WebView2 limits the filter to that kind of
        /// resource.
        /// </summary>
        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext context)
        {
            filters.Add(new Regex("^" + Regex.Escape(uri).Replace("\\*", ".*") + "$"));
        }
    }
}

namespace WebView2.DevTools.Dom
{
    using Microsoft.Web.WebView2.Core;

    public static class DevToolsContextExtensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 core) => Task.FromResult(new WebView2DevToolsContext(core));
    }

    public class WebView2DevToolsContext
    {
        private readonly CoreWebView2 core;

        internal WebView2DevToolsContext(CoreWebView2 core)
        {
            this.core = core;
        }

        public async Task<HtmlElement[]> XPathAsync(string xpath)
        {
            await core.Loading;
            return HtmlElement.Wrap(await core.Page.QuerySelectorAllAsync("xpath/" + xpath));
        }

        public async Task<HtmlElement?> QuerySelectorAsync(string selector)
        {
            await core.Loading;
            IElementHandle handle = await core.Page.QuerySelectorAsync(selector);
            return handle is null ? null : new HtmlElement(handle);
        }
    }

    public class HtmlElement
    {
        private readonly IElementHandle handle;

        internal HtmlElement(IElementHandle handle)
        {
            this.handle = handle;
        }

        internal static HtmlElement[] Wrap(IElementHandle[] handles) => handles.Select(h => new HtmlElement(h)).ToArray();

        public async Task<HtmlElement[]> XPathAsync(string xpath) => Wrap(await handle.QuerySelectorAllAsync("xpath/" + xpath));

        public Task EvaluateFunctionAsync(string script) => handle.EvaluateFunctionAsync(script);

        public Task<T> EvaluateFunctionAsync<T>(string script) => handle.EvaluateFunctionAsync<T>(script);

        public Task<string> GetAttributeAsync(string name) => handle.EvaluateFunctionAsync<string>("(e, n) => e.getAttribute(n)", name);
    }
}
