namespace Obsalin
{
    using System.Drawing;
    using System.Windows.Forms;
    using Sunny.UI;

    partial class FrmGallitoComUy
    {
        private System.ComponentModel.IContainer components = null;
        private UIComboBox Category;
        private NumericUpDown LimitResults;
        private UIComboBox SaveToList;
        private UISymbolButton BtnAddList;
        private UISymbolButton BtnRefreshList;
        private UISymbolButton BtnProses;
        private UISymbolButton BtnContinue;
        private UISymbolButton BtnOtherOptions;
        private UISymbolButton BtnActions;
        private UISymbolButton BtnExportToExcel;
        private ProgressBar Progres;
        private UILabel Waiting;
        private Microsoft.Web.WebView2.WinForms.WebView2 Browser;
        private ResultGrid Result;
        private Timer timerSaveSetting;
        private Timer timerSaveToDb;
        private Timer TimerWaiting;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Category = new UIComboBox { Bounds = new Rectangle(10, 10, 400, 25) };
            Category.Items.AddRange(new object[] { "https://www.gallito.com.uy/inmuebles", "https://www.gallito.com.uy/autos" });
            LimitResults = new NumericUpDown { Bounds = new Rectangle(420, 10, 80, 25), Minimum = 1, Maximum = 100000, Value = 10 };
            SaveToList = new UIComboBox { Bounds = new Rectangle(510, 10, 200, 25) };
            BtnAddList = new UISymbolButton { Bounds = new Rectangle(720, 8, 90, 28), Text = "Add list" };
            BtnRefreshList = new UISymbolButton { Bounds = new Rectangle(820, 8, 90, 28), Text = "Refresh" };
            BtnProses = new UISymbolButton { Bounds = new Rectangle(10, 45, 100, 30), Text = "Start", Enabled = false };
            BtnProses.Click += BtnProses_Click;
            BtnContinue = new UISymbolButton { Bounds = new Rectangle(120, 45, 100, 30), Text = "Continue", Visible = false };
            BtnContinue.Click += BtnContinue_Click;
            BtnOtherOptions = new UISymbolButton { Bounds = new Rectangle(230, 45, 100, 30), Text = "Options" };
            BtnOtherOptions.Click += BtnOtherOptions_Click;
            BtnActions = new UISymbolButton { Bounds = new Rectangle(340, 45, 100, 30), Text = "Actions" };
            BtnExportToExcel = new UISymbolButton { Bounds = new Rectangle(450, 45, 120, 30), Text = "Export to Excel", Visible = false };
            Progres = new ProgressBar { Bounds = new Rectangle(580, 50, 250, 20), Visible = false };
            Waiting = new UILabel { Bounds = new Rectangle(840, 50, 100, 20), Text = "Loading...", Visible = false };
            Browser = new Microsoft.Web.WebView2.WinForms.WebView2 { Bounds = new Rectangle(10, 85, 480, 505), BorderStyle = BorderStyle.FixedSingle };
            Result = new ResultGrid { Bounds = new Rectangle(500, 85, 490, 505), ReadOnly = true, AllowUserToAddRows = false };
            timerSaveSetting = new Timer(components);
            timerSaveToDb = new Timer(components);
            TimerWaiting = new Timer(components) { Interval = 3000 };
            TimerWaiting.Tick += TimerWaiting_Tick;
            ClientSize = new Size(1000, 600);
            Controls.AddRange(new Control[] { Category, LimitResults, SaveToList, BtnAddList, BtnRefreshList, BtnProses, BtnContinue, BtnOtherOptions, BtnActions, BtnExportToExcel, Progres, Waiting, Browser, Result });
            Name = "FrmGallitoComUy";
            Text = "gallito.com.uy";
            Load += FrmGallitoComUy_Load;
        }
    }
}
