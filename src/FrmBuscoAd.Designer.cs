using Sunny.UI;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmBuscoAd
    {
        private UILabel LblLogging;
        private UITextBox TBKeyword;
        private UIComboBox CBKeywordIncludeAd;
        private UIComboBox CBKeywordOptions;
        private UITextBox TBCandidates;
        private UIComboBox CBWithWithout;
        private UIComboBox CBLocation;
        private TreeView ArvKeywords;
        private UIButton BtnStop;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainContainer = new UISplitContainer();
            this.Tab1 = new UITabControl();
            this.TabProcess = new TabPage();
            this.TabResult = new TabPage();
            this.TabLogs = new TabPage();
            this.LblCategory = new UILabel();
            this.Category = new UIComboBox();
            this.LblLimitResults = new UILabel();
            this.LimitResults = new UITextBox();
            this.LblSaveToList = new UILabel();
            this.SaveToList = new UIComboTreeView();
            this.BtnAddList = new UISymbolButton();
            this.BtnRefreshList = new UISymbolButton();
            this.LblData = new UILabel();
            this.TBKeyword = new UITextBox();
            this.CBKeywordIncludeAd = new UIComboBox();
            this.CBKeywordOptions = new UIComboBox();
            this.TBCandidates = new UITextBox();
            this.CBWithWithout = new UIComboBox();
            this.CBLocation = new UIComboBox();
            this.ArvKeywords = new TreeView();
            this.BtnStop = new UIButton();
            this.LblOptions = new UILabel();
            this.IsDebug = new UICheckBox();
            this.IsLoadImages = new UICheckBox();
            this.BtnOtherOptions = new UIButton();
            this.BtnActions = new UIButton();
            this.BtnProses = new UIButton();
            this.BtnContinue = new UIButton();
            this.BtnExportToExcel = new UIButton();
            this.Progres = new UIProcessBar();
            this.Waiting = new UIProgressIndicator();
            this.LblLogging = new UILabel();
            this.MnActions = new UIContextMenuStrip();
            this.MnClearCache = new ToolStripMenuItem();
            this.MnTest = new ToolStripMenuItem();
            this.TimerWaiting = new System.Windows.Forms.Timer(this.components);
            // 
            // MainContainer: the browser in Panel1, the tabs in Panel2
            // 
            this.MainContainer.Size = new Size(1260, 720);
            this.MainContainer.Dock = DockStyle.Fill;
            this.MainContainer.SplitterDistance = 820;
            this.MainContainer.Panel2.Controls.Add(this.Tab1);
            // 
            // Tab1
            // 
            this.Tab1.Dock = DockStyle.Fill;
            this.Tab1.Controls.Add(this.TabProcess);
            this.Tab1.Controls.Add(this.TabResult);
            this.Tab1.Controls.Add(this.TabLogs);
            // 
            // TabProcess
            // 
            this.TabProcess.AutoScroll = true;
            this.TabProcess.Controls.AddRange(new Control[] {
                this.LblCategory, this.Category, this.LblLimitResults, this.LimitResults, this.LblSaveToList, this.SaveToList,
                this.BtnAddList, this.BtnRefreshList, this.LblData, this.TBKeyword, this.CBKeywordIncludeAd, this.CBKeywordOptions,
                this.TBCandidates, this.CBWithWithout, this.CBLocation, this.ArvKeywords, this.BtnStop, this.LblOptions, this.IsDebug,
                this.IsLoadImages, this.BtnOtherOptions, this.BtnActions, this.BtnProses, this.BtnContinue, this.BtnExportToExcel,
                this.Progres, this.Waiting, this.LblLogging });
            this.LblCategory.SetBounds(8, 12, 110, 23);
            this.Category.SetBounds(120, 10, 290, 23);
            this.Category.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Category.Items.AddRange(new object[] {
                Module1.SERT("", 1767532148),
                Module1.SERT("洇洇洢洩洹洮洸浫洛洮洧洢洨派洧洮洸浫洢浫洆涱洸洢洨洪", 902720843),
                Module1.SERT("ヸペプベバデゕヱバブペゕボゕヿピデパじ", 1320104117) });
            this.Category.SelectedIndexChanged += new System.EventHandler(this.Category_SelectedIndexChanged);
            this.LblLimitResults.SetBounds(8, 42, 110, 23);
            this.LimitResults.SetBounds(120, 40, 290, 23);
            this.LimitResults.KeyDown += new KeyEventHandler(this.LimitResults_KeyDown);
            this.LimitResults.TextChanged += new System.EventHandler(this.LimitResults_TextChanged);
            this.LblSaveToList.SetBounds(8, 72, 110, 23);
            this.SaveToList.SetBounds(120, 70, 226, 90);
            this.BtnAddList.SetBounds(350, 70, 28, 28);
            this.BtnAddList.Text = "+";
            this.BtnAddList.Click += new System.EventHandler(this.BtnAddList_Click);
            this.BtnRefreshList.SetBounds(382, 70, 28, 28);
            this.BtnRefreshList.Text = "↻";
            this.BtnRefreshList.Click += new System.EventHandler(this.BtnRefreshList_Click);
            this.LblData.SetBounds(8, 170, 110, 23);
            this.TBKeyword.SetBounds(120, 168, 290, 46);
            this.TBKeyword.Multiline = true;
            this.CBKeywordIncludeAd.Visible = this.CBKeywordOptions.Visible = this.TBCandidates.Visible = false;
            this.CBWithWithout.Visible = this.CBLocation.Visible = this.BtnStop.Visible = false;
            this.ArvKeywords.SetBounds(120, 218, 290, 90);
            this.ArvKeywords.CheckBoxes = true;
            this.ArvKeywords.HideSelection = false;
            this.LblOptions.SetBounds(8, 318, 110, 23);
            this.IsDebug.SetBounds(120, 316, 140, 23);
            this.IsDebug.CheckedChanged += new System.EventHandler(this.IsDebug_CheckedChanged);
            this.IsLoadImages.SetBounds(270, 316, 140, 23);
            this.IsLoadImages.CheckedChanged += new System.EventHandler(this.IsLoadImages_CheckedChanged);
            this.BtnOtherOptions.SetBounds(120, 348, 140, 30);
            this.BtnOtherOptions.Click += new System.EventHandler(this.BtnOtherOptions_Click);
            this.BtnActions.SetBounds(270, 348, 140, 30);
            this.BtnActions.Enabled = false;
            this.BtnActions.Click += new System.EventHandler(this.BtnActions_Click);
            this.BtnProses.SetBounds(120, 388, 140, 36);
            this.BtnProses.Enabled = false;
            this.BtnProses.Click += new System.EventHandler(this.BtnProses_Click);
            this.BtnContinue.SetBounds(270, 388, 140, 36);
            this.BtnContinue.Visible = false;
            this.BtnContinue.Click += new System.EventHandler(this.BtnContinue_Click);
            this.BtnExportToExcel.SetBounds(120, 432, 290, 30);
            this.BtnExportToExcel.Visible = false;
            this.BtnExportToExcel.Click += new System.EventHandler(this.BtnExportToExcel_Click);
            this.Progres.SetBounds(8, 472, 402, 20);
            this.Progres.Visible = false;
            this.Waiting.SetBounds(8, 498, 402, 20);
            this.Waiting.Visible = false;
            this.LblLogging.SetBounds(8, 524, 402, 23);
            this.LblLogging.Visible = false;
            // 
            // MnActions
            // 
            this.MnActions.Items.AddRange(new ToolStripItem[] { this.MnClearCache, this.MnTest });
            this.MnClearCache.Click += new System.EventHandler(this.MnClearCache_Click);
            this.MnTest.Click += new System.EventHandler(this.MnTest_Click);
            this.TimerWaiting.Tick += new System.EventHandler(this.TimerWaiting_Tick);
            // 
            // FrmBuscoAd
            // 
            this.ClientSize = new Size(1260, 720);
            this.Controls.Add(this.MainContainer);
        }
    }
}
