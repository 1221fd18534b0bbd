/*
 * Shows and edits the settings held in Session.Cfg: login, min/max intervals for three request
 * steps, a phone-only save option, phone prefix filters and a URL filter text. On load SetCfg
 * copies the settings into the controls, and only then is IsInitialized set, so the change
 * handlers stop rebuilding the prefix preview during that copy. The phone format, the phone-only
 * box and the prefix text are written back to Session.Cfg as they change. The remaining fields are
 * written only when OK is pressed. The reset button refills the controls from a new AppSettings
 * without touching the session directly.
 */
namespace Obsalin
{
    using Sunny.UI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using static Module1;

    public partial class FrmGallitoComUySetting : UIEditForm
    {
        /// <summary>
        /// Shared with the caller; the handlers write the user's choices into Session.Cfg in place.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// Stays false while Load runs SetCfg, whose control writes raise PhoneFormat and
        /// FilterPhoneInitial events that would otherwise run SetFilterPhoneInitial early.
        /// </summary>
        private bool IsInitialized;
        private System.ComponentModel.IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        public FrmGallitoComUySetting(AppSession session)
        {
            InitializeComponent();
            Session = session;
            // Makes the tab pages use the form's background colour.
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;
            // Registers the form in App.TranslateForms and applies the current UI texts once.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs even before IsInitialized, so the PhoneFormat.SelectedIndex write in SetCfg
            // already updates the session, including when the form is reset.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (IsInitialized) SetFilterPhoneInitial();
        }

        private void FrmGallitoComUySetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            IsInitialized = true;
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // A new AppSettings supplies the default values; only the controls change until OK,
            // apart from the settings written back by the change handlers.
            AppSettings cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Records the stage reached so the debug message can show where a failure happened (1
            // = phone fields, 2 = text cleanup, 3 = copying and parsing).
            int index = 0;
            try
            {
                index = 1;
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                index = 2;
                // Each interval box whose text equals a fixed value is set to another fixed value
                // before it is parsed.
                if (IntervalListMin.Text == SERT("퇧", 197317079)) IntervalListMin.Text = SERT("湶", 145321543);
                if (IntervalListMax.Text == SERT("ਗ਼", 567216746)) IntervalListMax.Text = SERT("洚", 190016815);
                if (IntervalNextPageMin.Text == SERT("힁", 598398897)) IntervalNextPageMin.Text = SERT("纸", 872185481);
                if (IntervalNextPageMax.Text == SERT("⿀", 1105342448)) IntervalNextPageMax.Text = SERT("䬰", 2099858181);
                if (IntervalDetailMin.Text == SERT("산", 976863360)) IntervalDetailMin.Text = SERT("\u1AED", 1183587036);
                if (IntervalDetailMax.Text == SERT("\uE9D0", 1271196128)) IntervalDetailMax.Text = SERT("ᯏ", 438049786);
                // Drops the last character of the URL filter when it matches a fixed one-character
                // string.
                if (StringHelper.Right(FilterUrls.Text, 1) == SERT("澧", 654405595)) { FilterUrls.Text = StringHelper.Left(FilterUrls.Text, FilterUrls.Text.Length - 1); }

                index = 3;
                Session.Cfg.Username = Username.Text;
                // The password is stored through EncryptRSA; SetCfg reverses this with DecryptRSA.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                // Convert.ToInt32 throws on non-numeric text. Fields assigned before the throw
                // keep their new values, later ones are skipped, and LastUpdate is not set.
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                // Set only when every field above was copied without an exception.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                App.Debug(string.Format(SERT("┯┝┊┙╜┏┙┈┈┕┒┛╜┏┈┙┌╜┇╌━╜╆╜┇╍━", 1200039292), index, ex.Message), SERT("ﮨﮏﮇﮎ", 869333985));
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (IsInitialized) SetFilterPhoneInitial();
        }

        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // Cleared first, so the box stays empty when cfg.Password is null or empty.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // FindStringExact returns -1 when no item matches, which leaves no format selected.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            if (!string.IsNullOrEmpty(cfg.Password))  { Password.Text = cfg.Password.DecryptRSA("");}
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;

        }

        public void TranslateForm()
        {
            // All labels take their text from the current CT instance.
            CT myct = BaseConfig<CT>.Current;

            this.Text = myct.Options;
            TabOptions.Text = myct.Options;
            TabFilters.Text = myct.Filters;
            LblLogin.Text = myct.Login;
            LblUsername.Text = myct.Username;
            LblPassword.Text = myct.Password;
            LblOptions.Text = myct.Options;
            IsSaveOnlyHasPhone.Text = myct.IsSaveOnlyHasPhone;
            LblInterval.Text = myct.Interval;
            LblIntervalList.Text = myct.GetList;
            LblIntervalNextPage.Text = myct.NextPage;
            LblIntervalDetail.Text = myct.GetDetail;
            LblSecond1.Text = myct.Seconds;
            LblSecond2.Text = myct.Seconds;
            LblSecond3.Text = myct.Seconds;
            LblFilterUrls.Text = myct.FilterBlockedUrls;
            BtnReset.Text = myct.ResetDefault;

        }

        /// <summary>
        /// Rebuilds the preview under the prefix box. It removes a fixed substring from the
        /// prefixes and stores the result in Session.Cfg. It then splits the prefixes on a
        /// separator and puts the part of PhoneFormat.Text between two markers in front of each
        /// one, with a fixed suffix after it. The entries are joined into one string.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            // Stays empty when the format or prefix text is empty, or on an exception, so the
            // label then shows only the translated hint.
            var code = "";
            try
            {
                // Assigning Text here can raise TextChanged, which calls this method again once
                // IsInitialized is true.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(SERT("葲", 28410965), "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    var format = StringHelper.GetBetween(PhoneFormat.Text, SERT("稝", 1709406773), SERT("⍴", 417997661));
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        var phones = FilterPhoneInitial.Text.Split(SERT("㡋", 855980144), StringSplitOptions.None);
                        var list = new List<string>();
                        foreach (var val in phones)
                        {
                            list.Add(format + val + SERT("髱髱", 1924569737));
                        }
                        code = String.Join(SERT("\uE511\uE51D", 1923867965), list);
                    }
                }
            }
            catch(Exception ex)
            {
                // Exceptions are only logged; the label below is still updated.
                App.Debug("" + ex.Message, SERT("钿针针钕针", 2012189946));
            }


            // Always runs, joining the built entries to the PhoneInitial hint text.
            FilterPhoneInitialInfo.Text = code + SERT("쐙쐗", 1632486455) + BaseConfig<CT>.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-control resources and is disposed only on
            // explicit disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }

}
