using AngleSharp.Dom;
using Microsoft.Web.WebView2.Core;
using Serenity.Services;
using Sunny.UI;
using System;
using System.Linq;
using System.Windows.Forms;
using Z.ExtensionMethods;

namespace Obsalin
{
    public partial class FrmGallitoComUy : FrmWithCallBack
	{
        private void ContinueProcess()
        {
            this.BtnContinue.Visible = false;
            if (Session.LastProcess == Module1.SERT("", 459640892))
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
                this.BtnProses.Enabled = true;
                this.timerSaveSetting.Enabled = true;
                this.timerSaveToDb.Enabled = true;
                GetDetail();
            }
        }

        private void StopProcess()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void LoadFilter()
        {
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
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
            this.BtnExportToExcel.Visible = this.Result.Datas.Count > 0;
            this.timerSaveSetting.Enabled = false;
            this.timerSaveToDb.Enabled = false;
            Session.LastUpdate = DateTime.Now;
            SaveSession(false);
        }

        private void UpdateProcessBar()
        {
            Progres.Value += 1;
        }
    }
}
