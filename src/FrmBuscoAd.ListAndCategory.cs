/*
 * Handlers for refreshing the remote lists and for changing the category, which stores the choice
 * in the session and navigates the browser to that category's search page.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obsalin.Shared;
using static ObsalinShared.MyComMem;

namespace Obsalin
{
    public partial class FrmBuscoAd : FrmWithCallBack
    {
        private async void BtnRefreshList_Click(object sender, EventArgs e)
        {
            await SetDataList(true);
        }
        private async void Category_SelectedIndexChanged(object sender, EventArgs e)
        {
            Int32 nLine = 0;
            try
            {
                nLine = 1;

                // The category is stored before navigating, so it is kept even if the browser is
                // null or navigation fails.
                Session.Category = Category.Text;

                nLine = 2;
                string categoryId = GetCategoryId(Session.Category);
                nLine = 3;
                // The category ID is appended without escaping.
                string url = UrlUtama + $"/searchResults?bg=0&categoryId={categoryId}";
                nLine = 4;

                if (Browser != null)
                {
                    // Stopping any page load in progress first keeps it from racing the new
                    // navigation. nLine tells which step failed.
                    Browser.WebView.Stop();
                    await Browser.NavigateAndWaitAsync(url, 30000);
                }
            }
            catch (Exception ex)
            {
                AddLog($"Error: {nLine}, {ex.Message}", CLASS_NAME + "." + METHOD_NAME, true);
            }
        }
    }
}
