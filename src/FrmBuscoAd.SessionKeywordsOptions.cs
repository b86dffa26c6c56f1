/*
 * Prepares the session and its keyword tree. StartSession, when the last session was left
 * unfinished, asks whether to restore it: yes rebinds the grids to the saved logs and results, no
 * resets the session, and both arm the save timer and start the driver. BtnAddList_Click sends the
 * keyword, with the options that fit the scrape's code, to the service. It then adds each returned
 * job's keyword under a tree node unless a child already matches it. BtnOtherOptions_Click edits
 * the settings and rebuilds the browser when its URL filter changes.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Obsalin.Shared;
using Sunny.UI;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using System.Text.RegularExpressions;
using System.Net.Http;
using AngleSharp;
using AngleSharp.Html.Dom;
using AngleSharp.Io;
using System.Data;
using System.Data.Common;

namespace Obsalin
{
    public partial class FrmBuscoAd: FrmWithCallBack
    {
        /// <summary>
        /// When IsLastSessionNotCompleted is false, only the buttons and the start log line take
        /// effect here, and the driver is not started.
        /// </summary>
        private async void StartSession()
        {
            BtnProses.Enabled = true;
            BtnActions.Enabled = true;
            AddLog(BaseConfig<CT>.Current.ReadyToStart, BaseConfig<CT>.Current.Started + Session.Scrape.Name, true);          
            if (IsLastSessionNotCompleted)
            {
                // Cleared before the question, so a later call does not ask again whatever the
                // answer.
                IsLastSessionNotCompleted = false;
                if (ShowAskDialog("", BaseConfig<CT>.Current.SessionNotCompleted.Replace("<projectname>", ToolName), UIStyle.Orange))
                {
                    BtnContinue.Visible = true;
                    // Points the grids at the session's own list objects, so rows added through
                    // either side appear in both.
                    Log.Datas = Session.Logs;
                    Log.AdaPerubahan = true;
                    Result.Datas = Session.Results;
                    Result.AdaPerubahan = true;
                    FrmMenu.SetLeadCount(Account, Result.Datas.Count.ToString());
                    timerSaveSetting.Enabled = true;
                    await Browser.InitDriver("");
                    return;
                }
                else
                {
                    BtnContinue.Visible = false;
                    // Declining starts over: page and scroll go back to 1, both flags go off, and
                    // the lists are fresh and empty, with the grids rebound to them.
                    Session.Page = 1;
                    Session.ScrollKe = 1;
                    Session.IsProcessing = false;
                    Session.IsStopScroll = false;
                    Session.Targets = new List<LeadTarget>();
                    Session.Logs = new List<Log>();
                    Session.Results = new List<Lead>();
                    Log.Datas = Session.Logs;
                    Log.AdaPerubahan = true;
                    Result.Datas = Session.Results;
                    Result.AdaPerubahan = true;
                    Session.LastUpdate = DateTime.UtcNow;
                    timerSaveSetting.Enabled = true;                  
                    await Browser.InitDriver("");                   
                }
            }
        }

        private async void BtnAddList_Click(object sender, EventArgs e)
        {
            string keywords = TBKeyword.Text;
            string watchFor = "";
            string validateWatch = "";
            string directive = "";
            string connected = "";
            string candidates = "";
            string without = "";
            if (Session.Scrape.Code == PluginName.GoogleAds)            
            {
                // The include field needs a comma. With every ▲ removed, the text before the first
                // comma is validateWatch and the text after it is connected, e.g. "a▲,b" gives "a"
                // and "b". With no comma, index 1 throws.
                watchFor = Regex.Replace(CBKeywordIncludeAd.Text, @"▲", "");
                validateWatch = watchFor.Split(',')[0];
                directive = CBKeywordOptions.Text;
                connected = watchFor.Split(',')[1];
                candidates = TBCandidates.Text;
                without = CBWithWithout.Text;
            }
            else if (Session.Scrape.Code == PluginName.GoogleMaps)
            {
                watchFor = "";
                validateWatch = "";
                directive = "web";
                connected = Regex.Replace(CBLocation.Text, @"▲", "");
                candidates = TBCandidates.Text;
                without = CBWithWithout.Text;
            }
            
            // Codes other than GoogleAds and GoogleMaps send only the keywords, with every option
            // left empty.
            RsApi<List> result = await ServiceApi.Get().CreateBot(
                Account.Name, Account.Email, Account.Token, 
                Session.Scrape.Name, Session.Scrape.Code, Session.Scrape.Website,
                keywords, 
                watchFor, validateWatch, directive, 
                connected, 
                candidates,
                without
            );
            if (!result.IsOk())
            {
                MessageBox.Show(result.Message);
                return;
            }

            List<string> keywordSearch = result.Data.Jobs.Select(j => j.KEYWORDS).ToList();

            TreeNode node;
            // Instagram keywords go under the first node whose Name equals the website; when there
            // is none, Find gives an empty array and [0] throws. Other codes need a selected node.
            if (Session.Scrape.Code == PluginName.Instagram)
            {
                node = ArvKeywords.Nodes.Find(Session.Scrape.Website, true)[0];
            }
            else
            {
                node = ArvKeywords.SelectedNode;
            }

            foreach (string k in keywordSearch)
            {
                // Each child's text is lowercased and trimmed, but the keyword is only lowercased.
                // So " Shoes" blocks "shoes", while "shoes" does not block "shoes ". A keyword
                // returned twice is caught the second time, because the first one was already
                // added.
                int countValidate = node.Nodes.Cast<TreeNode>().Where(n => n.Text.ToLower().Trim() == k.ToLower()).Count();
                if (countValidate == 0)
                {
                    TreeNode n = node.Nodes.Add(k);
                    if (Session.Scrape.Code == PluginName.GoogleAds)  n.Nodes.Add("");
                    n.Checked = true;
                }
                else
                {
                    UIMessageTip.Show("Data sudah ada, Silahkan periksa kembali ");
                }
            }

            BtnStop.Visible = false;
            ArvKeywords.Refresh();
        }

        private async void BtnOtherOptions_Click(object sender, EventArgs e)  
        {
            // Read before the dialog, because the dialog writes into this same Session.Cfg and the
            // old value would otherwise be lost.
            string filterUrl = Session.Cfg.FilterUrls;          
            FrmBuscoAdSetting frm = new FrmBuscoAdSetting(Session);
            frm.Render();
            frm.ShowDialog();
            if (frm.IsOK)
            {
                SaveSession(true);              
                string filterUrlNew = Session.Cfg.FilterUrls;
                // A changed filter needs a new browser: the old driver and browser are disposed,
                // then set up and started again.
                if (filterUrl != filterUrlNew)
                {
                    Driver?.DisposeAsync();
                    Browser?.DisposeBrowser();
                    SetupBrowser();
                    await Browser.InitBrowser();
                }
            }
            frm.Dispose();
        }
    }
}
