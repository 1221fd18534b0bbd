/*
 * Checks the options dialog opened from the main form. It must show stored settings with the
 * password decrypted, and OK must write edited values back with the password encrypted. An
 * interval that is not a number is reported on standard error and keeps the values after it from
 * being applied. Reset restores the defaults, and typing a phone initial updates its info text and
 * the setting.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Sunny.UI;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        private static void Open(AppSession session, Action<FrmGallitoComUySetting> act)
        {
            Ui.Run(async () =>
            {
                using var main = new FrmGallitoComUy(session);
                main.Show();
                // The click is posted so that it runs later from the message loop, and this body
                // can go on to find and drive the dialog it opens.
                main.BeginInvoke(new Action(Ui.Get<UISymbolButton>(main, "BtnOtherOptions").PerformClick));
                await Ui.Until(() => Application.OpenForms.Count > 1);
                var form = Application.OpenForms.OfType<FrmGallitoComUySetting>().Single();
                act(form);
                // OK already closes the dialog; other cases close it here, and waiting for a
                // single open form keeps the next test step from starting early.
                if (form.Visible) form.Close();
                await Ui.Until(() => Application.OpenForms.Count == 1);
            });
        }

        private static UITextBox Box(FrmGallitoComUySetting form, string name) => Ui.Get<UITextBox>(form, name);

        [Fact]
        public void DialogShowsTheSettingsAndOkKeepsTheEditedOnes()
        {
            AppSession session = Ui.Session("settings");
            session.Cfg.Username = "ana";
            // The stored password is encrypted, and the dialog is expected to show it in plain
            // text.
            session.Cfg.Password = "secret".EncryptRSA("");
            Open(session, form =>
            {
                Assert.Equal("ana", Box(form, "Username").Text);
                Assert.Equal("secret", Box(form, "Password").Text);
                Box(form, "Username").Text = "bob";
                Box(form, "Password").Text = "s3cret";
                Box(form, "IntervalListMin").Text = "2";
                Box(form, "IntervalDetailMax").Text = "9";
                Box(form, "FilterUrls").Text = "*.png";
                Ui.Get<UISymbolButton>(form, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            });

            Assert.Equal(("bob", 2, 9, "*.png"), (session.Cfg.Username, session.Cfg.IntervalListMin, session.Cfg.IntervalDetailMax, session.Cfg.FilterUrls));
            // The new password must be stored encrypted, and reopening the dialog must show it
            // decrypted.
            Assert.NotEqual("s3cret", session.Cfg.Password);
            Open(session, form => Assert.Equal("s3cret", Box(form, "Password").Text));
        }

        [Fact]
        public void IntervalThatIsNotANumberIsReportedAndStopsTheRest()
        {
            AppSession session = Ui.Session("settings");
            TextWriter console = Console.Error;
            var error = new StringWriter();
            // Standard error is swapped for a writer so the parse error report can be checked,
            // then restored.
            Console.SetError(error);
            Open(session, form =>
            {
                Box(form, "Username").Text = "bob";
                Box(form, "IntervalListMin").Text = "3";
                Box(form, "IntervalListMax").Text = "x";
                Box(form, "IntervalDetailMax").Text = "9";
                Ui.Get<UISymbolButton>(form, "btnOK").PerformClick();
            });
            Console.SetError(console);

            Assert.NotEmpty(error.ToString());
            // The username and the earlier IntervalListMin are applied, but the rejected
            // IntervalListMax keeps its default of 5 and the later IntervalDetailMax keeps the
            // session's 0.
            Assert.Equal(("bob", 3, 5, 0), (session.Cfg.Username, session.Cfg.IntervalListMin, session.Cfg.IntervalListMax, session.Cfg.IntervalDetailMax));
        }

        [Fact]
        public void ResetFillsTheDefaults()
        {
            Open(Ui.Session("settings"), form =>
            {
                Box(form, "IntervalListMin").Text = "7";
                Ui.Get<UISymbolButton>(form, "BtnReset").PerformClick();
                // The expected values come from a new AppSettings, so the test follows any change
                // to the defaults.
                Assert.Equal(new AppSettings().IntervalListMin.ToString(), Box(form, "IntervalListMin").Text);
                Assert.Equal(new AppSettings().IntervalNextPageMax.ToString(), Box(form, "IntervalNextPageMax").Text);
            });
        }

        [Fact]
        public void TypingAPhoneInitialRewritesItsInfo()
        {
            AppSession session = Ui.Session("settings");
            Open(session, form =>
            {
                Box(form, "FilterPhoneInitial").Text = "099";
                Assert.EndsWith(BaseConfig<CT>.Current.PhoneInitial, Ui.Get<UILabel>(form, "FilterPhoneInitialInfo").Text);
            });
            // The typed value reaches the session even though the dialog was closed without OK.
            Assert.Equal("099", session.Cfg.FilterPhoneInitial);
        }
    }
}
