/*
 * Starts a scraping run. After checking that a list to save to is chosen, it copies the form's
 * choices into the session, clears the grids and targets, and locks the inputs. It turns the
 * process button into Stop, resets the counters, starts the save timers and saves the session,
 * then awaits Browser.InitDriver, GetList and GetDetail in that order.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Timers;
using System.Windows.Forms;
using AngleSharp;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmBuscoAd : FrmWithCallBack
    {
        private async void StartScrape()
        {
            // Records how far the run got, so the log reads e.g. "6 - ..." when the driver,
            // GetList or GetDetail throws.
            var step = 0;

            try
            {
                step = 1;

                // Returns before BtnProses is disabled, so the button stays usable after the
                // warning.
                if (string.IsNullOrEmpty(SaveToList.Text))
                {
                    ShowWarningDialog(CT.Current.SelectListBeforeStart);

                    return;
                }

                step = 2;
                BtnProses.Enabled = false;

                step = 3;

                Session.Category = Category.Text;
                Session.TargetLimit = LimitResults.Text == "ALL" ? int.MaxValue : Convert.ToInt32(LimitResults.Text);
                Session.IsDebug = IsDebug.Checked;
                Session.IsLoadImage = IsLoadImages.Checked;

                step = 4;

                Session.LastProcess = $"{MyProcess.Count}/{Result.Datas.Count}/{Log.Datas.Count}";
                AddLog(CT.Current.Starting, $"{MyProcess.Count}/{Result.Datas.Count}/{Log.Datas.Count}", true);

                FrmMenu.LogoutAccount(Account);

                Log.ClearData();
                Result.ClearData();
                Session.Targets.Clear();

                // A limit of 0 becomes ALL and the limit is computed again below, so it ends as
                // int.MaxValue. Any other non-number makes Convert.ToInt32 throw into the catch.
                if (LimitResults.Text == "0")
                {
                    LimitResults.Text = "ALL";
                }

                Session.SearchKeyword = "";
                Session.Category = Category.Text;
                Session.TargetLimit = LimitResults.Text == "ALL" ? int.MaxValue : Convert.ToInt32(LimitResults.Text);
                // Ids are the Names and labels are the Texts of the same checked nodes, taken in
                // the same order, so the two lists line up.
                Session.ListIds = SaveToList.Nodes.Descendants().Where(n => n.Checked).Select(n => n.Name).ToList();
                Session.ListIdsStr = SaveToList.Nodes.Descendants().Where(n => n.Checked).Select(n => n.Text).ToList();
                Session.IsDebug = IsDebug.Checked;

                Category.Enabled = LimitResults.Enabled = SaveToList.Enabled = BtnAddList.Enabled = BtnRefreshList.Enabled = false;
                BtnOtherOptions.Enabled = BtnActions.Enabled = false;

                Progres.Visible = false;
                BtnExportToExcel.Visible = Result.Datas.Count > 0;

                Session.Page = 1;
                Session.ScrollKe = 1;

                Session.IsProcessing = true;
                Session.IsStopScroll = false;

                BtnProses.Text = CT.Current.Stop;
                BtnProses.Enabled = true;

                Session.JmlInsert = 0;
                Session.JmlUpdate = 0;
                Session.JmlIgnored = 0;

                step = 5;

                timerSaveSetting.Enabled = timerSaveToDb.Enabled = true;

                Session.LastUpdate = DateTime.UtcNow;

                // Saves the reset state before any browser step can fail.
                SaveSession();

                step = 6;

                await Browser.InitDriver();
                await GetList();
                await GetDetail();
            }
            catch (Exception ex)
            {
                AddLog($"{step} - {ex.Message}");
                InitUiForProcessStopped();
            }
        }
    }
}
