/*
 * Form setup: the log and result controls are created, a saved session for the account is loaded
 * from JSON or a new one is made, and the inputs are restored from it. The two timers are wired
 * and the remote lists are loaded in the background. Start builds the browser. Once it is ready,
 * OnBrowserReady applies the URL filters and starts the session. The driver handle arrives
 * separately through OnDriverInitiated.
 */
using Newtonsoft.Json;
using Obsalin.Shared;
using Sunny.UI;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmBuscoAd
    {
        /// <summary>
        /// The path is joined with no separator. A sessions path "C:\s\" with code "ABC" and ID "7"
        /// gives "C:\s\ABC-7.json", so PathSessions must end with a separator.
        /// </summary>
        private string SessionFile => string.Concat(App.PathSessions, Account.Code, "-", Account.Id, ".json");

        private void FrmInit(Account account, dynamic frmMenu)
        {
            Account = account;
            FrmMenu = frmMenu;

            Log = new AxLog() { Dock = DockStyle.Fill };
            TabLogs.Controls.Add(Log);
            Result = new AxScrape() { Dock = DockStyle.Fill };
            Result.OpenUrl += OnResultOpenUrl;
            TabResult.Controls.Add(Result);

            Session = File.Exists(SessionFile)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile))
                : new AppSession(ToolCode, ToolName, new AppSettings());
            // IsProcessing still being true in a saved file means that run never reached
            // InitUiForProcessStopped.
            IsLastSessionNotCompleted = Session.IsProcessing;
            // Scrape is rebuilt on every start rather than taken from the file.
            Session.Scrape = new Scrape() { Name = ToolName, Code = ToolCode, Website = UrlUtama };

            Category.Text = Session.Category;
            LimitResults.Text = Session.TargetLimit.ToString();
            IsDebug.Checked = Session.IsDebug;
            IsLoadImages.Checked = Session.IsLoadImage;
            // The tree gets one root node, keyed and captioned by the website, and it is selected.
            ArvKeywords.SelectedNode = ArvKeywords.Nodes.Add(Session.Scrape.Website, Session.Scrape.Website);

            TranslateForm();

            // Save ticks are marshalled to the UI thread. timerSaveToDb has no synchronizing
            // object, which is why SaveToMyObsaLin locks.
            timerSaveSetting.SynchronizingObject = this;
            timerSaveSetting.Elapsed += (s, e) => SaveSession();
            timerSaveToDb.Elapsed += OnTimerSaveToDb;

            // The list load is not awaited, so a failure only shows up in the log.
            _ = SetDataList(false);
        }

        /// <summary>
        /// Being async void, exceptions from InitBrowser cannot be observed by the caller.
        /// </summary>
        public async void Start()
        {
            SetupBrowser();
            await Browser.InitBrowser();
        }

        private void OnBrowserReady()
        {
            InitFilterUrls();
            StartSession();
        }

        private void OnDriverInitiated(WebView2DevToolsContext driver)
        {
            Driver = driver;
        }

        private async void MnClearCache_Click(object sender, EventArgs e)
        {
            // The driver disposal is not awaited before the browser is rebuilt.
            Driver?.DisposeAsync();
            Browser?.DisposeBrowser();
            SetupBrowser();
            // The flag is set between SetupBrowser and InitBrowser, so it is in place when the new
            // browser starts.
            Browser.Cfg.DeleteFolderBeforeStart = true;
            await Browser.InitBrowser();
        }

        /// <summary>Waits the given seconds while the window keeps painting.</summary>
        private void Wait(int seconds)
        {
            // DoEvents lets other handlers run while this waits, including ones that change
            // session state.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void SaveSession(bool isShowTip = false)
        {
            try
            {
                // Results and log entries are copied into the session so they are part of the
                // JSON.
                Session.SetData(Result.Datas, Log.Datas);
                Directory.CreateDirectory(App.PathSessions);
                File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session));
                if (isShowTip) UIMessageTip.Show(CT.Current.SessionSaved);
            }
            catch (Exception ex)
            {
                // Failures are logged rather than thrown, so a timer tick never surfaces an
                // exception.
                AddLog(ex.Message, "SaveSession", true);
            }
        }

        private async Task SetDataList(bool isShowTip)
        {
            RsApi<System.Collections.Generic.List<List>> rs = await ServiceApi.Get().GetLists(Account.Email);
            if (!rs.IsOk())
            {
                AddLog(rs.Message, "SetDataList", true);
                return;
            }
            SaveToList.Nodes.Clear();
            foreach (List list in rs.Data)
            {
                // Each list's check mark is restored from the list IDs saved in the session.
                SaveToList.Nodes.Add(list.Id, list.Name).Checked = Session.ListIds.Contains(list.Id);
            }
            if (isShowTip) UIMessageTip.Show(string.Format(CT.Current.ListsLoaded, rs.Data.Count));
        }
    }
}
