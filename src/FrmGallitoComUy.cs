/*
 * A WinForms form that collects ad leads from gallito.com.uy in an embedded WebView2 browser. The
 * Start button applies the URL filters, stores the category and limit in the shared AppSession,
 * opens the category page and awaits Scrape. If the session is still processing afterwards,
 * GetDetail opens each pending target and reads its phone link. Every lead added goes through the
 * grid's BindingList straight into Session.Results, and TargetsLeft compares targets against those
 * results. That is what lets Continue resume only the targets without a saved result. OnStopScroll
 * is the single place that ends a run, restores the controls and saves the session.
 */
using AngleSharp.Dom;
using Microsoft.Web.WebView2.Core;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmGallitoComUy : FrmWithCallBack
	{
        private const int ToolId = 24;
        private const string ToolCode = "GALLITO";
        private const string selContainerList = "//div[@id='grillaavisos']";
        private const string selPhone = "//a[starts-with(@href,'tel:')]";
        private const string KeyXpathList = "XpathList";
        private const string KeyXpathCardLink = "XpathCardLink";
        private const string KeyXpathPager = "XpathPager";
        private const string KeyXpathActivePage = "XpathActivePage";
        private const string KeyXpathPageLink = "XpathPageLink";
        private const string CardXpath = "./article[contains(@class,'aviso')]";
        private const string CardLinkXpath = ".//a[@href]";
        private const string PagerXpath = "//ul[contains(@class,'paginacion')]";
        private const string ActivePageXpath = "./li[contains(@class,'active')]";
        /// <summary>
        /// PagePlaceholder matches the {page} token in this pattern; with page 3 filled in, it
        /// reads ./li/a[normalize-space()='3'].
        /// </summary>
        private const string PageLinkXpath = "./li/a[normalize-space()='{page}']";
        private const string PagePlaceholder = "{page}";
        private const string AttrHref = "href";
        private const string JsScrollIntoView = "e => e.scrollIntoView()";
        private const string JsClick = "e => e.click()";
        private const string JsText = "e => e.textContent.trim()";
        private const string SiteName = "gallito.com.uy";
        /// <summary>
        /// With arguments 2, 20 and 35 this formats as "Page 2: 20 ads, 35 targets".
        /// </summary>
        private const string LogPageFormat = "Page {0}: {1} ads, {2} targets";
        private const string LogErrorFormat = "Scrape stopped at step {0}: {1}";
        private const string LogDuplicate = "Ad already in the targets";
        private const string TagNoResult = "NoResult";
        private const string TagDuplicate = "Duplicate";
        private const string TagPage = "Page";
        private const string TagLastPage = "LastPage";
        private const string TagError = "Error";

        public FrmGallitoComUy(AppSession session)
        {
            InitializeComponent();
            Session = session;
            // The BindingList wraps Session.Results instead of copying it, so rows added to the
            // grid also land in the session list.
            Result.Datas = new BindingList<Lead>(Session.Results);
        }

        private async void FrmGallitoComUy_Load(object sender, EventArgs e)
        {
            // CoreWebView2 is null until this await completes, so the DevTools driver and the
            // Start button wait for it.
            await Browser.EnsureCoreWebView2Async();
            Driver = await Browser.CoreWebView2.CreateDevToolsContextAsync();
            BtnProses.Enabled = true;
            // Continue is offered only when a previous session left targets that have no matching
            // result.
            BtnContinue.Visible = TargetsLeft().Count > 0;
        }

        private async void BtnProses_Click(object sender, EventArgs e)
        {
            // While a run is active the same button acts as Stop.
            if (Session.IsProcessing)
            {
                OnStopScroll();
                return;
            }
            LoadFilter();
            Session.Category = Category.Text;
            Session.TargetLimit = (int)LimitResults.Value;
            SetProcessing();
            Waiting.Visible = true;
            TimerWaiting.Start();
            Browser.CoreWebView2.Navigate(Session.Category);
            await Scrape();
            // Scrape may have been stopped meanwhile; the detail phase starts only if processing
            // is still on.
            if (Session.IsProcessing) GetDetail();
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            ContinueProcess();
        }

        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            using var frm = new FrmGallitoComUySetting(Session);
            frm.ShowDialog(this);
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            // Stops the timer on its first tick, so the waiting indicator stays up for one
            // interval per start.
            StopProcess();
        }

        private void StopScrape()
        {
            OnStopScroll();
        }

        private List<LeadTarget> TargetsLeft()
        {
            // A target counts as pending when no result shares its ExtId; the check scans all
            // results for each target.
            return Session.Targets.Where(x => !Session.Results.Any(r => r.ExtId == x.ExtId)).ToList();
        }

        private async void GetDetail()
        {
            List<LeadTarget> targets = TargetsLeft();
            Progres.Value = 0;
            Progres.Maximum = targets.Count;
            foreach (LeadTarget target in targets)
            {
                if (!Session.IsProcessing) return;
                Browser.CoreWebView2.Navigate(target.Url);
                // Navigate does not wait for the page to load, so this random delay of Min to Max
                // seconds, in milliseconds, gives the page time to render. For example, with Min 2
                // and Max 5 it waits 2000 to 5000 ms.
                await Task.Delay(new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax) * 1000);
                // With no tel: link the phone becomes an empty string rather than null.
                var phoneLink = await Driver.FindElementSafe(selPhone, true);
                string phone = phoneLink is null ? "" : await phoneLink.EvaluateFunctionAsync<string>(JsText);
                if (Session.Cfg.IsSaveOnlyHasPhone && phone == "")
                {
                    // Ignored targets get no result, so TargetsLeft still lists them on a later
                    // Continue.
                    Session.JmlIgnored += 1;
                }
                else
                {
                    // Adding through the BindingList also adds to Session.Results, which removes
                    // this target from TargetsLeft.
                    Result.Datas.Add(new Lead { ExtId = target.ExtId, Name = target.Name, Url = target.Url, Phone = phone });
                    Session.JmlInsert += 1;
                }
                UpdateProcessBar();
            }
            // Stopping sets IsProcessing to false, so this guard keeps OnStopScroll from running a
            // second time after a manual stop.
            if (Session.IsProcessing) OnStopScroll();
        }

        private void ContinueProcess()
        {
            this.BtnContinue.Visible = false;
            // Resumes only when the last recorded process matches this marker value; otherwise the
            // button is just hidden.
            if (Session.LastProcess == Module1.SERT("", 459640892))
            {
                SetProcessing();
                GetDetail();
            }
        }

        private void SetProcessing()
        {
            this.Category.Enabled = false;
            this.LimitResults.Enabled = false;
            this.SaveToList.Enabled = false;
            this.BtnOtherOptions.Enabled = false;
            this.BtnActions.Enabled = false;
            this.Progres.Visible = true;
            this.BtnExportToExcel.Visible = false;
            Session.IsProcessing = true;
            Session.IsStopScroll = true;
            this.BtnProses.Text = Sunny.UI.BaseConfig<CT>.Current.Stop;
            // BtnProses stays enabled so it can be pressed again to stop.
            this.BtnProses.Enabled = true;
            this.timerSaveSetting.Enabled = true;
            this.timerSaveToDb.Enabled = true;
        }

        private void StopProcess()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void LoadFilter()
        {
            // With no filter text, no filter is installed.
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                // Each separated entry becomes one URL filter, applied to every resource type.
                var lst = Session.Cfg.FilterUrls.Split(Module1.SERT("\uED83", 219409919), StringSplitOptions.None);
                Browser.InitFilterUrl(lst, CoreWebView2WebResourceContext.All);

            }
        }

        private void OnStopScroll()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;


            this.Category.Enabled = true;
            this.LimitResults.Enabled = true;
            this.SaveToList.Enabled = true;
            this.BtnAddList.Enabled = true;
            this.BtnRefreshList.Enabled = true;
            this.BtnOtherOptions.Enabled = true;
            this.BtnActions.Enabled = true;



            this.BtnProses.Text = Sunny.UI.BaseConfig<CT>.Current.Start;
            this.BtnProses.Enabled = true;
            this.Progres.Visible = false;
            // Export is shown only when at least one lead was collected.
            this.BtnExportToExcel.Visible = this.Result.Datas.Count > 0;
            this.timerSaveSetting.Enabled = false;
            this.timerSaveToDb.Enabled = false;
            Session.LastUpdate = DateTime.UtcNow;
            // The timestamp is set before saving so the saved session records when the run ended.
            SaveSession(false);
        }

        private void UpdateProcessBar()
        {
            // GetDetail sets Maximum to the number of pending targets and calls this once per
            // target, so the bar reaches Maximum after the last one.
            Progres.Value += 1;
        }
    }
}
