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
            int I = 0;
            DataList Result = new();
            try
            {
                while (true)
                {
                    if (IsDevelopment)
                    {
                        IsiListKode(ToolId, 201, IsDevelopment_76728, IsDevelopment_174);
                        IsiListKode(ToolId, 201, IsDevelopment_9, IsDevelopment_1316);
                        IsiListKode(ToolId, 201, IsDevelopment_100662, IsDevelopment_77);
                        IsiListKode(ToolId, 201, IsDevelopment_1290, IsDevelopment_37);
                        IsiListKode(ToolId, 201, IsDevelopment_357, IsDevelopment_5);
                    }

                    string XpathList = ProsesCode(ToolId, id_li_s_container_row_can_i_v);
                    string XpathCard = ProsesCode(ToolId, XpathCard518669);
                    string XpathView = ProsesCode(ToolId, XpathView3725);
                    string StorageUrl = ProsesCode(ToolId, t_http_s_testfamosa_com_v_i_p_scrape_image_attribute_data);
                    string StorageDesc = ProsesCode(ToolId, get_process_description);

                    await Task.Delay(3000);
                    I = 2;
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
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.NoResultStop, follow_1748, true);
                        ShowWarningDialog(Sunny.UI.BaseConfig<CT>.Current.NoResultStop, false);
                        return;
                    }

                    I = 4;
                    foreach ((HtmlElement items, int index) in cards.Select((items, index) => (items, index)))
                    {
                        if (Session.Targets.Count < Session.TargetLimit)
                        {
                            await items.EvaluateFunctionAsync(follow_8820);
                            I = 5;
                            HtmlElement[] links = await items.XPathAsync(XpathCard);
                            if (links.Length > 0)
                            {
                                HtmlElement? link = links.First();
                                string? urlScraping = await link.GetAttributeAsync(follow_18251);
                                Result.Url = urlScraping;
                                Result.Name = follow_22259;
                            }

                            I = 6;

                            I = 7;
                            if (links.Length > 0 && !string.IsNullOrEmpty(Result.Url))
                            {
                                I = 8;
                                string ExtId = Result.Url;
                                if (Session.Targets.Where(x => x.ExtId == ExtId).Count() == 0)
                                {
                                    Session.Targets.Add(new LeadTarget(ExtId, Result.Name, Result.Url, ToolCode, Session.SearchKeyword));
                                }
                                else
                                {
                                    AddLog(follow_10384, follow_11774, true);
                                }
                            }
                        }
                    }

                    I = 9;
                    if (Session.IsDebug)
                    {
                        AddLog(string.Format(follow_4228, Session.Page, cards.Length, Session.Targets.Count), follow_12045, true);
                    }

                    I = 10;
                    HtmlElement? pager = await Driver.FindElementSafe(XpathView, true);
                    if (pager is null)
                    {
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.LimitResults, follow_26909, true);
                        break;
                    }

                    I = 11;
                    if (Session.Targets.Count >= Session.TargetLimit)
                    {
                        break;
                    }

                    I = 12;
                    HtmlElement[] pageItems = await pager.XPathAsync(StorageUrl);
                    if (pageItems.Length == 0)
                    {
                        break;
                    }

                    I = 13;
                    HtmlElement currentPage = pageItems.First();
                    string pageNumber = await currentPage.EvaluateFunctionAsync<string>(follow_14172, pageItems.First());
                    I = 14;
                    int limit = int.Parse(pageNumber) + 1;
                    pageNumber = limit.ToString();
                    I = 15;
                    if (StorageDesc.Contains(follow_24126))
                    {
                        StorageDesc = StorageDesc.Replace(follow_24128, pageNumber);
                    }

                    HtmlElement[] nextPageItems = await pager.XPathAsync(StorageDesc);
                    if (nextPageItems.Length > 0)
                    {
                        I = 16;
                        HtmlElement nextPage = nextPageItems.First();
                        await nextPage.EvaluateFunctionAsync(follow_28796);
                        var ret = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                        await Task.Delay(ret * 1000);
                        HtmlElement nextPageLink = nextPageItems.First();
                        await nextPageLink.EvaluateFunctionAsync(follow_3203);
                        var ret2 = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                        await Task.Delay(ret2 * 1000);
                        Session.Page += 1;
                        continue;
                    }

                    AddLog(Sunny.UI.BaseConfig<CT>.Current.LimitResults, follow_26909, true);
                    break;
                }
            }
            catch (Exception ex)
            {
                AddLog(string.Format(follow_29530, I, ex.Message), follow_2921, true);
            }
        }
    }
}
