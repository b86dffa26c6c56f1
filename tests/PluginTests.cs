/*
 * Tests that drive the plug-in as its host would, with each one run through Host.Run on the shared
 * UI thread and given a fresh Host with its own temp data folder and made site. Controls are
 * reached by field name and clicked with PerformClick. Host.Until pumps the window while async
 * work finishes. Results are checked in the log, the answered dialogs, the session, the JSON list
 * store behind ServiceApi, and the files written to the data folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniExcelLibs;
using Newtonsoft.Json;
using Obsalin;
using Obsalin.Shared;
using Sunny.UI;
using WebView2.DevTools.Dom;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        [Fact]
        public void HostLoadsAndStartsThePlugin() => Host.Run(() =>
        {
            Host host = new Host();
            Assert.StartsWith(Host.Account.Code, host.Plugin.Name());
            Assert.EndsWith(Host.Account.Id.ToString(), host.Plugin.Name());
            Assert.Contains(host.Form, host.Plugin.PluginForm().Controls.Cast<Control>());
            // Waited on rather than asserted at once, because the Process button is only seen
            // enabled after the window has done some work once started.
            Host.Until(() => host.Get<UIButton>("BtnProses").Enabled);
            Assert.Contains(CT.Current.ReadyToStart, host.Logs);
        });

        [Fact]
        public void ProcessWithNoListCheckedOrABadLimitRunsNothing() => Host.Run(() =>
        {
            Host host = new Host();
            // Nothing is checked in the save-to-list tree yet, so Process only shows the
            // SelectListBeforeStart dialog, which Host answers and records.
            host.Get<UIButton>("BtnProses").PerformClick();
            Assert.Contains(CT.Current.SelectListBeforeStart, host.Dialogs);
            Assert.False(host.Session.IsProcessing);
            Assert.True(host.Get<UIButton>("BtnProses").Enabled);

            // With a list now checked, the limit text "many" is not a number, and the click still
            // leaves the session idle with the button enabled.
            host.CheckedList();
            host.Get<UITextBox>("LimitResults").Text = "many";
            host.Get<UIButton>("BtnProses").PerformClick();
            Assert.False(host.Session.IsProcessing);
            Assert.True(host.Get<UIButton>("BtnProses").Enabled);
        });

        /// <summary>A listing of three pages in the folder the Category box leads to.</summary>
        private static void Listing(Host host)
        {
            // The pages 1, 2 and 3 share this pager. The next link goes searchResults to
            // page2.html to page3.html, and page3's next link is disabled and has no href, which
            // marks the listing's end.
            string pager = "<div><ul class='pagination'><li><a class='page-link' href='searchResults'>1</a></li>" +
                "<li><a class='page-link' href='page2.html'>2</a></li><li><a class='page-link' href='page3.html'>3</a></li>";
            host.Page(host.Form.UrlUtama + "/searchResults", pager + "<li class='pagination-next '><a class='page-link' href='page2.html'>&gt;</a></li></ul></div>");
            host.Page(host.Form.UrlUtama + "/page2.html", pager + "<li class='pagination-next '><a class='page-link' href='page3.html'>&gt;</a></li></ul></div>");
            host.Page(host.Form.UrlUtama + "/page3.html", pager + "<li class='pagination-next ' disabled='disabled'><a class='page-link'>&gt;</a></li></ul></div>");
            host.Get<UIComboBox>("Category").SelectedIndex = 1;
            // Lowers the top of the wait between listing pages, so the three-page walk can finish
            // within Until's 20 seconds.
            host.Session.Cfg.IntervalNextPageMax = 1;
        }

        [Fact]
        public void ProcessWalksTheListingToItsLastPage() => Host.Run(() =>
        {
            Host host = new Host();
            Listing(host);
            host.CheckedList();
            // A limit of 0 comes back displayed as "ALL" after each run, as the assertion below
            // checks.
            host.Get<UITextBox>("LimitResults").Text = "0";
            // Run twice, so a scrape that has finished can be started again and still reach
            // page3.html.
            for (int run = 0; run < 2; run++)
            {
                host.Get<UIButton>("BtnProses").PerformClick();
                // IsIdle alone is already true before the scrape gets going, so the wait also
                // needs the ReachedLimitList log line.
                Host.Until(() => host.IsIdle && host.Logs.Contains(CT.Current.ReachedLimitList));
                Assert.EndsWith("/page3.html", host.Get<AxBrowser>("Browser").WebView.Source.AbsoluteUri);
                Assert.False(host.Session.IsProcessing);
                Assert.Equal("ALL", host.Get<UITextBox>("LimitResults").Text);
            }
        });

        [Fact]
        public void ProcessAgainStopsTheScrape() => Host.Run(() =>
        {
            Host host = new Host();
            Listing(host);
            host.CheckedList();
            host.Get<UIButton>("BtnProses").PerformClick();
            Assert.True(host.Session.IsProcessing);
            // A second click while processing stops at once: IsProcessing is false right after it
            // and StopByUser is logged, and the walk never logs ReachedLimitList.
            host.Get<UIButton>("BtnProses").PerformClick();
            Assert.False(host.Session.IsProcessing);
            Assert.Contains(CT.Current.StopByUser, host.Logs);
            Host.Until(() => host.IsIdle);
            Assert.DoesNotContain(CT.Current.ReachedLimitList, host.Logs);
        });

        [Fact]
        public void GetDetailMakesLeadsAndSavesThemToTheCheckedList() => Host.Run(() =>
        {
            Host host = new Host();
            string listId = host.CheckedList();
            AppSession session = host.Session;
            // Only leads with a phone are saved. Target B has an empty phone and target C's page
            // holds no seller record, so only Seller A should end up as a lead.
            session.Cfg.IsSaveOnlyHasPhone = true;
            session.Cfg.IntervalDetailMin = session.Cfg.IntervalDetailMax = 0;
            session.Targets.Add(new LeadTarget("11", "Target A", host.SellerPage("a.html", "Seller A", "555 1234"), "t", ""));
            session.Targets.Add(new LeadTarget("12", "Target B", host.SellerPage("b.html", "Seller B", ""), "t", ""));
            session.Targets.Add(new LeadTarget("13", "Target C", host.Page("c.html", "<html><body>no record</body></html>"), "t", ""));
            session.ListIds.Add(listId);
            AxScrape result = host.Get<AxScrape>("Result");
            // GetDetail is called directly below, not through the Process button, so the browser
            // is set up here first.
            host.Get<AxBrowser>("Browser").InitDriver();

            // GetDetail runs with IsProcessing set, as in a scrape. Its awaits continue on this UI
            // thread, so Until pumps messages until the task completes, where a blocking Wait
            // would stall it.
            void Detail()
            {
                session.IsProcessing = true;
                System.Threading.Tasks.Task detail = host.Form.GetDetail();
                Host.Until(() => detail.IsCompleted);
            }

            Detail();
            Lead lead = Assert.Single(result.Datas);
            Assert.Equal(("Seller A", "555 1234", "1 Main St, Gaborone"), (lead.Name, lead.Phone, lead.Address));
            // One target ignored, one lead inserted and none updated, while the log names c.html,
            // the page without a record.
            Assert.Equal((1, 1, 0), (session.JmlIgnored, session.JmlInsert, session.JmlUpdate));
            Assert.Contains(host.Logs, l => l.Contains("c.html"));
            Assert.True(host.IsIdle);
            // The lead also reached the server's store through SaveLeads on the checked list.
            Assert.Equal("555 1234", ServiceApi.Get().GetLists(Host.Account.Email).Result.Data[0].Leads.Single().Phone);

            // Second pass after clearing the grid: ExtId 11 is already in the stored list, so
            // SaveLeads updates it, giving an insert count still 1 and an update count of 1.
            result.ClearData();
            Detail();
            Assert.Equal((1, 1), (session.JmlInsert, session.JmlUpdate));
        });

        [Fact]
        public void ExportWritesTheLeadsToAFile() => Host.Run(() =>
        {
            Host host = new Host();
            host.Get<AxScrape>("Result").Datas.Add(new Lead { ExtId = "11", Name = "Seller A", Phone = "555 1234" });
            // PerformClick does nothing on a hidden button, so the export button is made visible
            // first.
            host.Get<UIButton>("BtnExportToExcel").Visible = true;
            host.Get<UIButton>("BtnExportToExcel").PerformClick();
            string file = Directory.GetFiles(App.PathData, "*.xlsx").Single();
            // With the header row used, MiniExcel gives each row as a dynamic object keyed by
            // column name, so Phone reads the written column.
            Assert.Equal("555 1234", ((dynamic)MiniExcel.Query(file, useHeaderRow: true).Single()).Phone);
        });

        [Fact]
        public void AddCreatesKeywordsAndRefreshShowsTheNewList() => Host.Run(() =>
        {
            Host host = new Host();
            // CreateBot splits "alpha, beta" at the comma and trims, giving two jobs, and names
            // the list "alpha, beta", the text the refreshed tree shows.
            host.Get<UITextBox>("TBKeyword").Text = "alpha, beta";
            host.Get<UISymbolButton>("BtnAddList").PerformClick();
            TreeNode root = host.Get<TreeView>("ArvKeywords").Nodes[0];
            Assert.Equal(new[] { "alpha", "beta" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
            host.Get<UISymbolButton>("BtnRefreshList").PerformClick();
            Assert.Equal("alpha, beta", host.Get<UIComboTreeView>("SaveToList").Nodes.Cast<TreeNode>().Single().Text);
        });

        [Fact]
        public void AddWithNoKeywordsShowsTheServersMessage() => Host.Run(() =>
        {
            Host host = new Host();
            string message = null;
            // Registered before the click because the box is modal: PerformClick only returns once
            // it closes, and this timer ticks inside the box's own message loop.
            Host.WhenShown<Form>(box =>
            {
                message = Host.Get<string>(box, "msgbox_text");
                box.Close();
            }, "MessageBoxForm");
            host.Get<UISymbolButton>("BtnAddList").PerformClick();
            Assert.Equal("No keywords: type at least one.", message);
            // A failed add leaves the keyword tree's root without children.
            Assert.Empty(host.Get<TreeView>("ArvKeywords").Nodes[0].Nodes);
        });

        [Fact]
        public void OtherOptionsOkSavesTheSettingsAndCancelLeavesThem() => Host.Run(() =>
        {
            Host host = new Host();
            // The settings dialog is modal too, so its edits and the OK click are queued to run
            // once it shows.
            Host.WhenShown<FrmBuscoAdSetting>(frm =>
            {
                Host.Get<UIIntegerUpDown>(frm, "IntervalDetailMax").Value = 42;
                Host.Get<UITextBox>(frm, "FilterUrls").Text = "*blocked*";
                Host.Get<UIButton>(frm, "BtnOK").PerformClick();
            });
            host.Get<UIButton>("BtnOtherOptions").PerformClick();
            Assert.Equal(42, host.Session.Cfg.IntervalDetailMax);
            Assert.Contains(CT.Current.SessionSaved, host.Dialogs);
            string file = Directory.GetFiles(App.PathSessions).Single();
            // The same value is in the session file written to the sessions folder.
            Assert.Equal(42, JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(file)).Cfg.IntervalDetailMax);
            AxBrowser browser = host.Get<AxBrowser>("Browser");
            string shown = browser.WebView.Source.AbsoluteUri;
            // The "*blocked*" filter saved above keeps the browser from going to blocked.html, so
            // its source stays the page shown before.
            browser.NavigateAndWaitAsync(host.Page("blocked.html", "<html></html>"), 1000);
            Assert.Equal(shown, browser.WebView.Source.AbsoluteUri);

            Host.WhenShown<FrmBuscoAdSetting>(frm =>
            {
                Host.Get<UIIntegerUpDown>(frm, "IntervalDetailMax").Value = 7;
                // Cancel throws away the edit to 7, leaving the 42 saved earlier.
                Host.Get<UIButton>(frm, "BtnCancel").PerformClick();
            });
            host.Get<UIButton>("BtnOtherOptions").PerformClick();
            Assert.Equal(42, host.Session.Cfg.IntervalDetailMax);
        });

        [Fact]
        public void AnUnfinishedSessionIsOfferedBackAndContinueResumesIt() => Host.Run(() =>
        {
            // Kept across hosts, so each later Host opens the same data folder and finds the
            // session saved there.
            string dir = null;
            void SaveUnfinished()
            {
                Host first = new Host(dir);
                dir = first.Dir;
                AppSession session = first.Session;
                session.ListIds.Add(first.CheckedList());
                session.Cfg.IntervalDetailMin = session.Cfg.IntervalDetailMax = 0;
                session.Targets.Add(new LeadTarget("21", "A", first.SellerPage("a.html", "Seller A", "1"), "t", ""));
                session.Targets.Add(new LeadTarget("22", "B", first.SellerPage("b.html", "Seller B", "2"), "t", ""));
                // Saved while still marked as processing with two targets left, which is what
                // makes the session unfinished.
                session.IsProcessing = true;
                first.Call("SaveSession", false);
                first.Plugin.PluginForm().Dispose();
            }

            SaveUnfinished();
            // Answering yes to the "The last session" dialog keeps the session, shows Continue,
            // and resuming turns both targets into leads.
            Host yes = new Host(dir, answer: true);
            Assert.Contains(yes.Dialogs, d => d.StartsWith("The last session"));
            Assert.True(yes.Get<UIButton>("BtnContinue").Visible);
            yes.Get<UIButton>("BtnContinue").PerformClick();
            Host.Until(() => yes.IsIdle && yes.Get<AxScrape>("Result").Datas.Count == 2);
            yes.Plugin.PluginForm().Dispose();

            SaveUnfinished();
            // Answering no drops the saved work: no targets, not processing, and Continue stays
            // hidden.
            Host no = new Host(dir, answer: false);
            Assert.False(no.Get<UIButton>("BtnContinue").Visible);
            Assert.Empty(no.Session.Targets);
            Assert.False(no.Session.IsProcessing);
        });

        [Fact]
        public void CategoryLimitBoxAndResultRowsDriveTheForm() => Host.Run(() =>
        {
            Host host = new Host();
            AxBrowser browser = host.Get<AxBrowser>("Browser");
            UIComboBox category = host.Get<UIComboBox>("Category");
            category.SelectedIndex = 2;
            Assert.Equal(category.Text, host.Session.Category);
            // Choosing a category also sends the browser to a URL ending in that category's id,
            // got through GetCategoryId by reflection.
            Assert.EndsWith("categoryId=" + host.Call("GetCategoryId", category.Text), browser.WebView.Source.AbsoluteUri);

            UITextBox limit = host.Get<UITextBox>("LimitResults");
            limit.Text = "25";
            // A non-number limit is not taken, so TargetLimit keeps the 25 typed before it.
            limit.Text = "many";
            Assert.Equal(25, host.Session.TargetLimit);

            AxScrape result = host.Get<AxScrape>("Result");
            string url = host.Page("lead.html", "<html><body>lead</body></html>");
            result.Datas.Add(new Lead { ExtId = "1", Url = url });
            // The flag is set by hand, and the grid shows the added lead only after the window has
            // run, which Until waits for.
            result.AdaPerubahan = true;
            DataGridView grid = (DataGridView)result.Controls[0];
            Host.Until(() => grid.Rows.Count == 1);
            // OnCellDoubleClick is protected, so it is called through reflection to stand in for a
            // double click on the first row, which opens that lead's URL in the browser.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
            Assert.Equal(url, browser.WebView.Source.AbsoluteUri);
        });
    }
}
