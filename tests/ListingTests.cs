/*
 * Checks the Start path of the main form against the local page server. It covers collecting ad
 * targets across listing pages, logging a duplicate, blocking filtered addresses, stopping at the
 * result limit, and warning when a listing is empty.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obsalin;
using Sunny.UI;
using Xunit;

namespace Tests
{
    public class ListingTests
    {
        /// <summary>
        /// Start is disabled in the designer, so this waits until the form enables it. It then
        /// fills the category and limit, clicks Start and returns once the session stops
        /// processing.
        /// </summary>
        private static async Task<FrmGallitoComUy> Start(AppSession session, string url, int limit)
        {
            var form = new FrmGallitoComUy(session);
            form.Show();
            await Ui.Until(() => Ui.Get<UISymbolButton>(form, "BtnProses").Enabled);
            Ui.Get<UIComboBox>(form, "Category").Text = url;
            Ui.Get<NumericUpDown>(form, "LimitResults").Value = limit;
            Ui.Get<UISymbolButton>(form, "BtnProses").PerformClick();
            await Ui.Until(() => !session.IsProcessing);
            return form;
        }

        [Fact]
        public void StartCollectsTheAdsOfEveryPageWithoutBlockedAddresses()
        {
            using var server = new PageServer();
            AppSession session = Ui.Session("listing");
            // The asterisk matches any rest of the address, so the listing's blocked.png request
            // must never reach the server.
            session.Cfg.FilterUrls = server.Url + "blocked*";
            Ui.Run(async () => (await Start(session, server.Url + "list1.html", 10)).Dispose());

            // The four targets come from list1 and list2 in page order, with one duplicate only
            // logged rather than added twice.
            Assert.Equal(new[] { "ad1", "ad2", "ad3", "ad4" }.Select(x => server.Url + x + ".html"), session.Targets.Select(x => x.ExtId));
            Assert.Single(session.Logs, x => x.Tag == "Duplicate");
            Assert.Contains("list2.html", server.Requests);
            Assert.DoesNotContain("blocked.png", server.Requests);
            // ad3 still gives a result with an empty phone, because this session leaves
            // IsSaveOnlyHasPhone unset.
            Assert.Equal(new[] { "099 000 001", "099 000 002", "", "099 000 004" }, session.Results.Select(x => x.Phone));
        }

        [Fact]
        public void TargetLimitStopsTheListing()
        {
            using var server = new PageServer();
            AppSession session = Ui.Session("limit");
            // A limit of 2 must stop after two targets without opening the second listing page.
            Ui.Run(async () => (await Start(session, server.Url + "list1.html", 2)).Dispose());

            Assert.Equal(new[] { "ad1", "ad2" }.Select(x => server.Url + x + ".html"), session.Targets.Select(x => x.ExtId));
            Assert.DoesNotContain("list2.html", server.Requests);
        }

        [Fact]
        public void EmptyListingWarnsAndEndsTheRun()
        {
            using var server = new PageServer();
            AppSession session = Ui.Session("empty");
            Ui.Run(async () =>
            {
                using FrmGallitoComUy form = await Start(session, server.Url + "empty.html", 10);
                // The no-result warning is the second open form; the test closes it and checks
                // that processing stays off.
                await Ui.Until(() => Application.OpenForms.Count > 1);
                Application.OpenForms.Cast<Form>().Single(x => x != form).Close();
                Assert.False(session.IsProcessing);
            });
            Assert.Empty(session.Targets);
            Assert.Contains(session.Logs, x => x.Message == BaseConfig<CT>.Current.NoResultStop);
        }
    }
}
