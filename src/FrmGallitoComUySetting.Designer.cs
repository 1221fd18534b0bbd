namespace Obsalin
{
    using System.Drawing;
    using System.Windows.Forms;
    using Sunny.UI;

    partial class FrmGallitoComUySetting
    {
        private void InitializeComponent()
        {
            void Add(Control parent, Control control, int x, int y, int width)
            {
                control.Bounds = new Rectangle(x, y, width, control.Height);
                parent.Controls.Add(control);
            }

            Tab1 = new UITabControl { Bounds = new Rectangle(0, 0, 560, 470) };
            TabOptions = new TabPage();
            TabFilters = new TabPage();
            Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });

            Add(TabOptions, LblLogin = new UILabel(), 10, 10, 200);
            Add(TabOptions, LblUsername = new UILabel(), 20, 40, 120);
            Add(TabOptions, Username = new UITextBox(), 150, 40, 250);
            Add(TabOptions, LblPassword = new UILabel(), 20, 70, 120);
            Add(TabOptions, Password = new UITextBox { UseSystemPasswordChar = true }, 150, 70, 250);
            Add(TabOptions, LblOptions = new UILabel(), 10, 110, 200);
            Add(TabOptions, IsSaveOnlyHasPhone = new UICheckBox(), 20, 140, 300);
            Add(TabOptions, LblPhoneFormat = new UILabel { Text = "Phone format" }, 20, 170, 120);
            Add(TabOptions, PhoneFormat = new UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 150, 170, 250);
            PhoneFormat.Items.AddRange(new object[] { "+598 9X XXX XXX", "09X XXX XXX", "+5989XXXXXXX" });
            Add(TabOptions, LblFilterPhoneInitial = new UILabel { Text = "Phone initial" }, 20, 200, 120);
            Add(TabOptions, FilterPhoneInitial = new UITextBox(), 150, 200, 250);
            Add(TabOptions, FilterPhoneInitialInfo = new UILabel { Height = 40 }, 150, 230, 380);
            Add(TabOptions, LblInterval = new UILabel(), 10, 280, 200);
            Add(TabOptions, LblIntervalList = new UILabel(), 20, 310, 120);
            Add(TabOptions, IntervalListMin = new UITextBox(), 150, 310, 50);
            Add(TabOptions, uiLabel11 = new UILabel { Text = "-" }, 205, 310, 15);
            Add(TabOptions, IntervalListMax = new UITextBox(), 220, 310, 50);
            Add(TabOptions, LblSecond1 = new UILabel(), 280, 310, 100);
            Add(TabOptions, LblIntervalNextPage = new UILabel(), 20, 340, 120);
            Add(TabOptions, IntervalNextPageMin = new UITextBox(), 150, 340, 50);
            Add(TabOptions, uiLabel7 = new UILabel { Text = "-" }, 205, 340, 15);
            Add(TabOptions, IntervalNextPageMax = new UITextBox(), 220, 340, 50);
            Add(TabOptions, LblSecond2 = new UILabel(), 280, 340, 100);
            Add(TabOptions, LblIntervalDetail = new UILabel(), 20, 370, 120);
            Add(TabOptions, IntervalDetailMin = new UITextBox(), 150, 370, 50);
            Add(TabOptions, uiLabel1 = new UILabel { Text = "-" }, 205, 370, 15);
            Add(TabOptions, IntervalDetailMax = new UITextBox(), 220, 370, 50);
            Add(TabOptions, LblSecond3 = new UILabel(), 280, 370, 100);
            Add(TabOptions, BtnReset = new UISymbolButton { Height = 30 }, 20, 405, 150);
            Add(TabFilters, LblFilterUrls = new UILabel(), 10, 10, 300);
            Add(TabFilters, FilterUrls = new UITextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 390 }, 10, 40, 530);

            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            BtnReset.Click += BtnReset_Click;
            btnOK.Click += btnOK_Click;
            Load += FrmGallitoComUySetting_Load;
            ClientSize = new Size(560, 506);
            Controls.Add(Tab1);
            Name = "FrmGallitoComUySetting";
        }
    }
}
