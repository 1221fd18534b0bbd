/*
 * Checks the Continue path of the main form against a local page server. It queues four ad targets
 * with one lead already saved. The form must scrape only the remaining three, keep only those with
 * a phone, and save a session that loads back and again shows Continue.
 */
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Sunny.UI;
using Xunit;

namespace Tests
{
    public class DetailTests
    {
        [Fact]
        public void ContinueMakesLeadsOfTheTargetsLeftAndTheSavedSessionLoadsBack()
        {
            using var server = new PageServer();
            AppSession session = Ui.Session("details");
            session.Cfg.IsSaveOnlyHasPhone = true;
            foreach (string ad in new[] { "ad1", "ad2", "ad3", "ad4" })
            {
                session.Targets.Add(new LeadTarget(ad, ad, server.Url + ad + ".html", "GALLITO", ""));
            }
            // ad1 already has a result, so it must be skipped, and the test later asserts that its
            // page was never requested.
            session.Results.Add(new Lead { ExtId = "ad1", Phone = "1" });
            Ui.Run(async () =>
            {
                using var form = new FrmGallitoComUy(session);
                form.Show();
                var button = Ui.Get<UISymbolButton>(form, "BtnContinue");
                await Ui.Until(() => button.Visible);
                button.PerformClick();
                await Ui.Until(() => !session.IsProcessing);
                // Three rows and a progress of three count every leftover target, including the
                // one that is dropped.
                Assert.Equal(3, Ui.Get<ResultGrid>(form, "Result").Rows.Count);
                Assert.Equal(3, Ui.Get<ProgressBar>(form, "Progres").Value);
            });
            // The expected phones show that ad3, which has no phone, is dropped because
            // IsSaveOnlyHasPhone is on, giving two inserts and one ignored.
            Assert.Equal(new[] { "1", "099 000 002", "099 000 004" }, session.Results.Select(x => x.Phone));
            Assert.Equal((2, 1), (session.JmlInsert, session.JmlIgnored));
            Assert.DoesNotContain("ad1.html", server.Requests);

            // LoadSession reads the file saved during the run, so targets, results and settings
            // must survive the JSON round trip.
            AppSession loaded = Program.LoadSession("details");
            Assert.Equal((4, 3, true), (loaded.Targets.Count, loaded.Results.Count, loaded.Cfg.IsSaveOnlyHasPhone));
            Ui.Run(async () =>
            {
                using var form = new FrmGallitoComUy(loaded);
                form.Show();
                await Ui.Until(() => Ui.Get<UISymbolButton>(form, "BtnContinue").Visible);
            });
        }
    }
}
