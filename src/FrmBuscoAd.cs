/*
 * Hosts a WebView2-based browser inside a WinForms form and drives a scraping session from the
 * form's buttons and settings controls. The constructor builds the controls and then passes the
 * account and menu to FrmInit. SetupBrowser creates the browser from a config built from the
 * account, the session category and the two checkboxes, subscribes to its lifecycle events and
 * adds its view to the first split panel. The shared Session object holds the processing flag, the
 * debug flag and the target limit, which the run button, limit box and debug box read or write.
 * Stop shuts down the log, the results, the driver and the browser.
 */
using AngleSharp.Html.Parser;
using Obsalin.Shared;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using Timer = System.Timers.Timer;

namespace Obsalin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class FrmBuscoAd : FrmWithCallBack
    {
        #region  Properties Objek

        /// <summary>
        /// SetupBrowser uses the account's Code and Id to build the per-account session folder.
        /// </summary>
        public Account Account;
        public dynamic FrmMenu;
        public int ToolId = 770;
        public string ToolCode = "群魂心動一人々非情に耐えた十年";
        public string ToolName = "群魂心動一人々非情に耐えた十年";
        public string UrlUtama = "群魂心動一人々非情に耐えた十年";
        
        /// <summary>
        /// Public counter that only ResetCount changes in the code shown.
        /// </summary>
        public int CountNewMessage = 0;
        

        #endregion

        #region Properties Core

        
        private AxLog Log;
        private AxScrape Result;
        private AxBrowser Browser;
        private AppSession Session;
        private WebView2DevToolsContext Driver;
        private bool IsLastSessionNotCompleted = false;
        private DateTime LastUpdateSession = DateTime.Now;

        #endregion

        #region Properties Local Varieble

        private List<string> LstStr = new List<string>();

        #endregion

        #region Properties CLSID

        private readonly HtmlParser Parser = new HtmlParser();

        #endregion

        #region Timer

        /// <summary>
        /// Created disabled with a 30-second interval, so it does nothing until something enables
        /// it.
        /// </summary>
        private readonly Timer timerSaveSetting = new Timer() { Interval = 30000, Enabled = false };
        /// <summary>
        /// The 3-second save timer's handler stops the timer on entry and restarts it in finally,
        /// so the next countdown begins only after a save ends and saves on pool threads never
        /// overlap.
        /// </summary>
        private readonly Timer timerSaveToDb = new Timer() { Interval = 3000, Enabled = false };

        #endregion

        private IContainer components = null;
        private UISplitContainer MainContainer;
        private UITabControl Tab1;
        private TabPage TabProcess;
        private TabPage TabResult;
        private TabPage TabLogs;
        private UIButton BtnProses;
        private UICheckBox IsLoadImages;
        private UIButton BtnExportToExcel;
        private UILabel LblOptions;
        private UILabel LblLimitResults;
        private UITextBox LimitResults;
        private UILabel LblData;
        private UICheckBox IsDebug;
        private UIButton BtnActions;
        private UIProcessBar Progres;
        private UIButton BtnOtherOptions;
        private UIProgressIndicator Waiting;
        private System.Windows.Forms.Timer TimerWaiting;
        private UIComboBox Category;
        private UILabel LblCategory;
        private UIButton BtnContinue;
        private UILabel LblSaveToList;
        private UIComboTreeView SaveToList;
        private UISymbolButton BtnAddList;
        private UISymbolButton BtnRefreshList;
        private UIContextMenuStrip MnActions;
        private ToolStripMenuItem MnClearCache;
        private ToolStripMenuItem MnTest;

        /// <summary>
        /// InitializeComponent must run first because FrmInit and later handlers use the controls
        /// it creates.
        /// </summary>
        public FrmBuscoAd(Account account, object frmMenu)
        {
            InitializeComponent();
            FrmInit(account, frmMenu);
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            // The same button toggles the run: it starts a scrape when the session is idle, and
            // otherwise stops it and logs that the user stopped it.
            if (Session.IsProcessing == false) StartScrape(); else
            {
                StopScrape();
                AddLog(Sunny.UI.BaseConfig<CT>.Current.StopByUser, "群魂心動一人々非情に耐えた十年", true);
            }
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            Invoke(new Action(() =>
            {
                ResumeProcess();
            }));
        }

        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            Result.ExportData("群魂心動一人々非情に耐えた十年");
        }

        private void BtnActions_Click(object sender, EventArgs e)
        {
            // Opens the actions menu directly under the button, at x 0 and y equal to the button's
            // height.
            BtnActions.ShowContextMenuStrip(MnActions, 0, BtnActions.Height);
        }

        private void MnTest_Click(object sender, EventArgs e)
        {

        }

        private void LimitResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking the key handled stops further processing of Enter, which is then treated
                // as a click on the run button, so Enter during a run stops it.
                e.Handled = true;
                BtnProses_Click(this, e);
            }
        }

        private void LimitResults_TextChanged(object sender, EventArgs e)
        {
            // TargetLimit changes only for non-empty numeric text. For example, "50" sets it to
            // 50, while "" or "5a" keeps the previous limit.
            if (string.IsNullOrEmpty(LimitResults.Text) == false)
            {
                if (StringHelper.IsNumber(LimitResults.Text)) Session.TargetLimit = System.Convert.ToInt32(LimitResults.Text);
            }
        }

        private void IsDebug_CheckedChanged(object sender, EventArgs e)
        {
            // The session always gets the debug flag, but the browser config gets it only after
            // SetupBrowser has created the browser. SetupBrowser also reads the checkbox directly,
            // so a change made earlier still applies.
            Session.IsDebug = IsDebug.Checked;
            if (Browser != null) Browser.Cfg.IsDebug = IsDebug.Checked;
        }

        private void IsLoadImages_CheckedChanged(object sender, EventArgs e)
        {
            // Before the browser exists this changes nothing, but SetupBrowser reads the checkbox
            // when it builds the config.
            if (Browser != null) Browser.Cfg.IsAllowImages = IsLoadImages.Checked;
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            Invoke(new Action(() =>
            {
                // Acts as a one-shot delay: the first tick stops the timer and hides the waiting
                // indicator.
                TimerWaiting.Stop();
                Waiting.Visible = false;
            }));
        }

        private void OnBrowserInitiated()
        {
            try
            {
                // Any exception from the UI-thread call is swallowed, for example when the form's
                // handle no longer exists.
                Invoke(new Action(() =>
                {
                    LblLogging.Text = "群魂心動一人々非情に耐えた十年";
                    LblLogging.Visible = false;
                }));
            }
            catch { }
        }

        private void OnResponseFiltered(object sender, ObsalinEventArgs e)
        {
        }

        private void OnResultOpenUrl(object sender, string e)
        {
            // Navigates the embedded browser to the given string. The Uri constructor throws on
            // malformed or relative input.
            Browser.WebView.Source = new Uri(e);
        }

        private void OnTimerSaveToDb(Object source, EventArgs e)
        {
            try
            {
                try
                {
                    timerSaveToDb.Stop();
                    SaveToMyObsaLin();
                }
                catch (Exception ex)
                {
                    AddLog(ex.Message, "OnTimerSaveToDb", true);
                }
            }
            finally
            {
                timerSaveToDb.Start();
            }
        }

        private void SetupBrowser()
        {
            // step records how far setup got so the log shows the failing stage: 1 while building
            // the config and browser, 2 while wiring events, and 3 while adding the view.
            int step = 0;
            try
            {
                step = 1;
                string sessionFolder = string.Concat(App.PathSessions, Account.Code, "群魂心動一人々非情に耐えた十年", Account.Id, "群魂心動一人々非情に耐えた十年");
                string categoryId = GetCategoryId(Session.Category);

                // Browser and driver auto-initialization are both off, so this only constructs the
                // browser object and does not start it. The opening URL is the main URL plus a
                // fixed segment plus the current category's id.
                var config = new ObsalinBrowserConfig()
                {
                    IsDefaultImageDetection = true,
                    SessionFolder = sessionFolder,
                    OpeningUrl = UrlUtama + "群魂心動一人々非情に耐えた十年" + categoryId,
                    AutoInitBrowser = false,
                    AutoInitDriver = false,
                    AutoOpenDevTools = false,
                    IsAllowImages = IsLoadImages.Checked,
                    DeleteFolderBeforeStart = false,
                    IsDebug = IsDebug.Checked,
                };

                Browser = new AxBrowser(config);
                step = 2;
                
                Browser.BrowserInitiated += OnBrowserInitiated;
                Browser.BrowserReady += OnBrowserReady;
                Browser.DriverInitiated += OnDriverInitiated;
                Browser.ResponseFiltered += OnResponseFiltered;
                step = 3;
                
                MainContainer.Panel1.Controls.Add(Browser.WebView);
            }
            catch (Exception x)
            {
                AddLog(string.Format("群魂心動一人々非情に耐えた十年", step, x.Message), "群魂心動一人々非情に耐えた十年", true);
            }
        }

        private void StopScrape()
        {
            // Runs on the UI thread: it puts the button back into its run state, clears the
            // processing flag and hides the progress display.
            Invoke(new Action(() =>
            {
                BtnProses.Text = "群魂心動一人々非情に耐えた十年" + GlobalString.Run;
                BtnProses.ForeColor = System.Drawing.Color.White;
                BtnProses.FillColor = System.Drawing.Color.Magenta;
                Session.IsProcessing = false;

                Waiting.Visible = false;
                LblLogging.Visible = false;
                LblLogging.Text = "";
            }));
        }

        public void Stop()
        {
            // The flag is cleared first, and the null-conditional calls let Stop run even if the
            // log, results, driver or browser were never created.
            Session.IsProcessing = false;
            Log?.Stop();
            Result?.Stop();
            Driver?.DisposeAsync();
            Browser?.DisposeBrowser();
        }

        public void ResetCount()
        {
            CountNewMessage = 0;
        }
        
    }
}
