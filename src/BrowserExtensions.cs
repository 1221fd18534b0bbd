/*
 * Extends the browser control and its DevTools context. InitFilterUrl registers URL patterns, and
 * Block answers each matching request with a 403 response. FindElementSafe looks up one element by
 * XPath or CSS selector and turns any lookup failure into null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public static class BrowserExtensions
    {
        public static void InitFilterUrl(this Microsoft.Web.WebView2.WinForms.WebView2 browser, string[] urls, CoreWebView2WebResourceContext context)
        {
            foreach (string url in urls)
            {
                browser.CoreWebView2.AddWebResourceRequestedFilter(url, context);
            }
            // Removing the handler before adding it keeps it attached only once, so a second
            // InitFilterUrl call adds patterns without running Block twice per request.
            browser.CoreWebView2.WebResourceRequested -= Block;
            browser.CoreWebView2.WebResourceRequested += Block;
        }

        private static void Block(object sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            e.Response = ((CoreWebView2)sender).Environment.CreateWebResourceResponse(null, 403, "Blocked", "");
        }

        public static async Task<HtmlElement?> FindElementSafe(this WebView2DevToolsContext driver, string selector, bool isXPath)
        {
            try
            {
                // For XPath only the first match is kept, while a CSS query already yields the
                // first match or null.
                return isXPath ? (await driver.XPathAsync(selector)).FirstOrDefault() : await driver.QuerySelectorAsync(selector);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
