/*
 * Form helpers: category text is mapped to the ID used in the search URL, a short borderless popup
 * is shown for a few seconds, log lines are forwarded to the log control, translated captions from
 * CT.Current are applied, and the designer components are disposed.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Path = System.IO.Path;

namespace Obsalin
{
    public partial class FrmBuscoAd : FrmWithCallBack
    {
        /// <summary>
        /// Comparisons run in order and the first match wins. Text that matches no branch returns
        /// an empty ID, which still goes into the categoryId query parameter.
        /// </summary>
        private string GetCategoryId(string category)
        {
            string categoryId = "";
            if (category == Module1.SERT("", 1767532148))
            {
                categoryId = Module1.SERT("", 830659940);
            }
            else if (category == Module1.SERT("", 258031679))
            {
                categoryId = Module1.SERT("ꝎꝌ꜂ꝋꝄꝁꝙꝈꝟ꜒ꝝꝟꝈꝘꝠꝄꝃ꜐ꜝ꜋ꝝꝟꝈꝘꝠꝌꝕ꜐꜔꜔꜔꜔꜔꜔꜔꜔꜔꜋ꝎꝌꝙꝈꝊꜜ꜈ꜘꝯ꜈ꜘꝩ꜐꜔", 460826413);
            }
            else if (category == Module1.SERT("", 853195245))
            {
                categoryId = Module1.SERT("", 1197369858);
            }
            else if (category == Module1.SERT("洇洇洢洩洹洮洸浫洛洮洧洢洨派洧洮洸浫洢浫洆涱洸洢洨洪", 902720843))
            {
                categoryId = Module1.SERT("", 1498975857);
            }
            else if (category == Module1.SERT("", 1217501877))
            {
                categoryId = Module1.SERT("ӒӐҞӗӘӝӅӔӃҎӁӃӔӄӼӘӟҌҁҗӁӃӔӄӼӐӉҌ҈҈҈҈҈҈҈҈҈җӒӐӅӔӖҀҔ҄ӳҔ҄ӵҌ҇", 1260192945);
            }
            else if (category == Module1.SERT("ヸペプベバデゕヱバブペゕボゕヿピデパじ", 1320104117))
            {
                categoryId = Module1.SERT("", 594357381);
            }
            else if (category == Module1.SERT("", 736787122))
            {
                categoryId = Module1.SERT("", 487956190);
            }
            else if (category == Module1.SERT("", 1798063862))
            {
                categoryId = Module1.SERT("", 709454777);
            }
            else if (category == Module1.SERT("", 731602046))
            {
                categoryId = Module1.SERT("", 1523486468);
            }
            else if (category == Module1.SERT("", 532937070))
            {
                categoryId = Module1.SERT("", 1888077966);
            }
            else if (category == Module1.SERT("", 888207026))
            {
                categoryId = Module1.SERT("", 406255811);
            }
            else if (category == Module1.SERT("", 854668404))
            {
                categoryId = Module1.SERT("ሯርባሪሥሠሸሩሾታሼሾሩሹሁሥሢቱቼቪሼሾሩሹሁርሴቱትትትትትትትትትቪሯርሸሩራችቩቹሎቩቹለቱች", 1170215500);
            }
            return categoryId;
        }
        /// <summary>
        /// Invoke runs the delegate on the UI thread and waits for it, so the caller is blocked for
        /// inSecond seconds while the popup is up.
        /// </summary>
        public void ShowWaiting(int inSecond)
        {
            Invoke(new Action(delegate ()
            {
                Form waitingForm = new Form();
                waitingForm.FormBorderStyle = FormBorderStyle.None;
                waitingForm.StartPosition = FormStartPosition.CenterScreen;
                waitingForm.BackColor = Color.Lime;
                waitingForm.Size = new Size(500, 100);
                UIPanel panel = new UIPanel();
                panel.Dock = DockStyle.Fill;
                panel.FillColor = Color.White;
                waitingForm.Controls.Add(panel);
                UILabel label = new UILabel();
                label.Dock = DockStyle.Fill;
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.MinimumSize = new System.Drawing.Size(150, 60);
                // The label's symbol and colours are set with StyleCustomMode on, so they are not
                // replaced by the theme.
                label.Text = "I";
                label.StyleCustomMode = true;
                label.RectColor = Color.White;
                label.Symbol = 361583;
                label.SymbolSize = 80;
                label.SymbolColor = Color.LawnGreen;
                label.ForeColor = Color.Black;
                label.Font = panel.Font;
                panel.Controls.Add(label);
                // Showing the popup with this form as owner keeps it above the main form.
                waitingForm.Show(this);
                // Wait keeps pumping messages, so the popup paints even though this delegate holds
                // the UI thread.
                Wait(inSecond);
                waitingForm.Close();
            }));
        }
        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            // Log is created in FrmInit; messages sent before that are dropped by the null check.
            this.Log?.AddData(ToolName, Message, Category, AddToDebug);
        }
        /// <summary>
        /// This must run after FrmInit has created Log and Result; before that their translations
        /// are skipped by the null checks.
        /// </summary>
        public void TranslateForm()
        {
            CT ct = CT.Current;
            LblCategory.Text = ct.Category;
            LblLimitResults.Text = ct.LimitResults;
            LblData.Text = ct.Data;
            LblSaveToList.Text = ct.SaveToList;
            LblOptions.Text = ct.Options;
            IsDebug.Text = ct.IsDebug;
            IsLoadImages.Text = ct.IsLoadImages;
            BtnProses.Text = ct.Start;
            BtnContinue.Text = ct.Continue;
            BtnExportToExcel.Text = ct.ExportToExcel;
            BtnOtherOptions.Text = ct.OtherOptions;
            BtnActions.Text = ct.Actions;
            MnClearCache.Text = ct.ClearCache;
            MnTest.Text = ct.Test;
            TabProcess.Text = ct.Process;
            TabResult.Text = ct.Results;
            TabLogs.Text = ct.Logs;
            this.Log?.Translate();
            Result?.Translate();
        }
        protected override void Dispose(bool disposing)
        {
            // components holds TimerWaiting, so disposing it also disposes that timer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
