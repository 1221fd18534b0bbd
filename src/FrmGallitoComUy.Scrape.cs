/*
 * Walks the paged results of a listing site in the embedded browser and collects each result
 * card's link as a lead target, until the session's target limit is reached or no further page can
 * be found. Each pass of the loop loads the XPath expressions by key, finds the list container,
 * reads its cards and adds new URLs to Session.Targets. It then reads the active page number from
 * the pager and clicks the link for the next number. A step counter records how far the pass got,
 * so the single catch can log where a failure happened.
 */
namespace Obsalin
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using Newtonsoft.Json.Linq;

    using Sunny.UI;

    using WebView2.DevTools.Dom;
    using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

    using static App;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public partial class FrmGallitoComUy : FrmWithCallBack
    {
        protected override async Task Scrape()
        {
            // Progress marker set before each step that can fail; for example, a logged value of
            // 14 means the page text could not be parsed as a number.
            int I = 0;
            // One instance is reused for every card and page; the links.Length check below stops a
            // card without links from re-adding the previous card's Url.
            DataList ad = new();
            try
            {
                while (true)
                {
                    // In development builds each XPath constant is passed to IsiListKode under its
                    // key before ProsesCode reads the keys back.
                    if (IsDevelopment)
                    {
                        IsiListKode(ToolId, 201, KeyXpathList, CardXpath);
                        IsiListKode(ToolId, 201, KeyXpathCardLink, CardLinkXpath);
                        IsiListKode(ToolId, 201, KeyXpathPager, PagerXpath);
                        IsiListKode(ToolId, 201, KeyXpathActivePage, ActivePageXpath);
                        IsiListKode(ToolId, 201, KeyXpathPageLink, PageLinkXpath);
                    }

                    // The expressions are read again on every pass, so XpathPageLink starts each
                    // page with its placeholder intact, and the replacement further down does not
                    // carry over.
                    string XpathList = ProsesCode(ToolId, KeyXpathList);
                    string XpathCardLink = ProsesCode(ToolId, KeyXpathCardLink);
                    string XpathPager = ProsesCode(ToolId, KeyXpathPager);
                    string XpathActivePage = ProsesCode(ToolId, KeyXpathActivePage);
                    string XpathPageLink = ProsesCode(ToolId, KeyXpathPageLink);

                    // This fixed three-second wait runs on every pass, including right after a
                    // next-page click.
                    await Task.Delay(3000);
                    I = 2;
                    // A missing container stops the scrape with only a dialog, while an empty card
                    // list further down is also logged.
                    HtmlElement? listContainer = await Driver.FindElementSafe(selContainerList, true);
                    if (listContainer is null)
                    {
                        StopScrape();
                        ShowWarningDialog(Sunny.UI.BaseConfig<CT>.Current.NoResultStop, false);
                        return;
                    }

                    I = 3;
                    HtmlElement[] cards = await listContainer.XPathAsync(XpathList);
                    if (cards.Length == 0)
                    {
                        StopScrape();
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.NoResultStop, TagNoResult, true);
                        ShowWarningDialog(Sunny.UI.BaseConfig<CT>.Current.NoResultStop, false);
                        return;
                    }

                    I = 4;
                    foreach (HtmlElement card in cards)
                    {
                        // Once the limit is reached, the remaining cards are passed over, and the
                        // loop ends after this page.
                        if (Session.Targets.Count < Session.TargetLimit)
                        {
                            await card.EvaluateFunctionAsync(JsScrollIntoView);
                            I = 5;
                            HtmlElement[] links = await card.XPathAsync(XpathCardLink);
                            if (links.Length > 0)
                            {
                                ad.Url = await links.First().GetAttributeAsync(AttrHref);
                                ad.Name = SiteName;
                            }

                            I = 7;
                            if (links.Length > 0 && !string.IsNullOrEmpty(ad.Url))
                            {
                                I = 8;
                                string ExtId = ad.Url;
                                // The href serves as ExtId, so a URL already collected on an
                                // earlier page is logged as a duplicate instead of being added
                                // again.
                                if (Session.Targets.Where(x => x.ExtId == ExtId).Count() == 0)
                                {
                                    Session.Targets.Add(new LeadTarget(ExtId, ad.Name, ad.Url, ToolCode, Session.SearchKeyword));
                                }
                                else
                                {
                                    AddLog(LogDuplicate, TagDuplicate, true);
                                }
                            }
                        }
                    }

                    I = 9;
                    if (Session.IsDebug)
                    {
                        AddLog(string.Format(LogPageFormat, Session.Page, cards.Length, Session.Targets.Count), TagPage, true);
                    }

                    I = 10;
                    // The pager is searched for on the whole page, not inside the list container.
                    HtmlElement? pager = await Driver.FindElementSafe(XpathPager, true);
                    if (pager is null)
                    {
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.LimitResults, TagLastPage, true);
                        break;
                    }

                    I = 11;
                    // This runs after the pager lookup, so a page without a pager logs the
                    // last-page message even when the limit has been reached.
                    if (Session.Targets.Count >= Session.TargetLimit)
                    {
                        break;
                    }

                    I = 12;
                    HtmlElement[] pageItems = await pager.XPathAsync(XpathActivePage);
                    if (pageItems.Length == 0)
                    {
                        break;
                    }

                    I = 13;
                    string pageNumber = await pageItems.First().EvaluateFunctionAsync<string>(JsText);
                    I = 14;
                    // Active page text "3" becomes "4", which is put into the page-link XPath.
                    // Text that is not numeric throws here and is caught with marker 14.
                    pageNumber = (int.Parse(pageNumber) + 1).ToString();
                    I = 15;
                    if (XpathPageLink.Contains(PagePlaceholder))
                    {
                        XpathPageLink = XpathPageLink.Replace(PagePlaceholder, pageNumber);
                    }

                    HtmlElement[] nextPageItems = await pager.XPathAsync(XpathPageLink);
                    if (nextPageItems.Length > 0)
                    {
                        I = 16;
                        HtmlElement nextPage = nextPageItems.First();
                        await nextPage.EvaluateFunctionAsync(JsScrollIntoView);
                        // Waits a random number of seconds between the configured minimum and
                        // maximum, both before and after the click. Session.Page is incremented
                        // only after the click, and continue starts the next pass.
                        await Task.Delay(new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax) * 1000);
                        await nextPage.EvaluateFunctionAsync(JsClick);
                        await Task.Delay(new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax) * 1000);
                        Session.Page += 1;
                        continue;
                    }

                    // No link matches the next page number, so the current page is treated as the
                    // last one.
                    AddLog(Sunny.UI.BaseConfig<CT>.Current.LimitResults, TagLastPage, true);
                    break;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the scrape. It is logged with the step marker and the
                // exception message.
                AddLog(string.Format(LogErrorFormat, I, ex.Message), TagError, true);
            }
        }
    }
}
