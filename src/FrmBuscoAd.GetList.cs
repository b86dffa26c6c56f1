/*
 * First scraping phase: the browser's paginated search results are walked page by page. Each
 * pagination item is clicked, a name and link are read from it, and an ID cut from the link is
 * used to add new LeadTargets to Session.Targets until TargetLimit is reached. After each page,
 * the next-page link is clicked and the loop waits a random interval before reading the next page.
 * The step variable records how far each pass got, so the catch can report it. A missing pager or
 * an exception calls StopScrape. Reaching the last page or the limit only breaks the loop.
 */
using Sunny.UI;
using System;
using System.Linq;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;
using static Module1;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmBuscoAd : FrmWithCallBack
    {
        /// <summary>
        /// The loop runs while Session.IsProcessing is true. Every path that does not reach the
        /// continue below ends it.
        /// </summary>
        public async Task GetList()
        {
            int step = 0;
            try
            {
                // This records which phase the session is in, which ResumeProcess checks.
                Session.LastProcess = SERT("ｎｬｽｅ｠ｺｽ", 1045036809);
                LstStr.Clear();
                while (Session.IsProcessing)
                {
                    step = 2;
                    // This waits for the pagination list that is not inside the hidden pagination
                    // wrapper. If there is none, the scrape is stopped.
                    HtmlElement pager = await Driver.WaitForXPathAsync("//div[not(@class='pagination-hidden hidden')]//ul[@class='pagination']");
                    if (pager == null)
                    {
                        AddLog(SERT("ㅾㅜㅁㅊㅛㅍㅚㄎㅢㅇㅝㅚㄎㅠㅁㅚㄎㅨㅁㅛㅀㅊ", 1193095470), SERT("㎓㎴㎼㎵", 408302554), true);
                        StopScrape();
                        break;
                    }

                    step = 3;
                    // Because the expression starts with //, it searches from the document root,
                    // not only inside pager.
                    HtmlElement[] items = await pager.XPathAsync("//li/a[@class='page-link']");
                    if (items.Length <= 0)
                    {
                        AddLog(SERT("", 1754587324), SERT("滾滙滑滘", 1512468151), true);
                        StopScrape();
                        break;
                    }
                    step = 4;
                    foreach (var item in items)

                    {
                        DataList dataList = new DataList();
                        // The limit is checked before each item. Once it is reached, the rest of
                        // the page is skipped without clicks.
                        if (Session.Targets.Count < Session.TargetLimit)
                        {
                            // Each item is clicked through script before its name and link are
                            // read.
                            await item.EvaluateFunctionAsync("evn=>evn.click()");
                            var nameElements = await item.XPathAsync(SERT("骨骩骩髮骴", 9607814));
                            if (nameElements.Length > 0)
                            {
                                dataList.Name = await nameElements[0].EvaluateFunctionAsync<string>($@"div=>div.innerText", nameElements[0]);
                            }
                            var linkElements = await item.XPathAsync(SERT("ᇰᇱᇱᆿ", 2128351710));
                            if (linkElements.Length > 0)
                            {
                                dataList.Url = await linkElements[0].EvaluateFunctionAsync<string>($@"div=>div.href", linkElements[0]);
                            }
                            step = 7;
                            // Items without a name add no target, even if they have a link.
                            if (string.IsNullOrEmpty(dataList.Name) == false)
                            {
                                step = 8;
                                // The ID is the text between two markers in the link URL. The URL
                                // stays null when no link element was found.
                                var extId = StringHelper.GetBetween(dataList.Url, SERT("ฑขคนณผต๟", 441257584), SERT("䉇", 2133148264));
                                // Duplicate IDs are skipped, so reading the same page again adds
                                // nothing.
                                if (Session.Targets.Where(p => p.ExtId == extId).Count() == 0)
                                {
                                    Session.Targets.Add(new LeadTarget(extId, dataList.Name, dataList.Url, ToolCode, Session.SearchKeyword));
                                }
                            }
                        }

                    }
                    step = 9;
                    if (Session.IsDebug)
                    {
                        // For example, page 3 with 10 items and 25 targets logs
                        // "3/10Items/25ExtFound".
                        AddLog(
                            string.Format("{0}/{1}Items/{2}ExtFound", Session.Page, items.Length, Session.Targets.Count),
                            SERT("뽬뽋뽃뽊", 1146076965), true);
                    }

                    step = 10;
                    // No next-page link is treated as the last page. The loop ends without
                    // StopScrape, so IsProcessing is left as it is.
                    var nextPageBtn = await Driver.FindElementSafe("//li[@class='pagination-next ']/a[@class='page-link']", true);
                    if (nextPageBtn is null)
                    {
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.ReachedLimitList, SERT("檕檲檺檳", 152988380), true);
                        break;
                    }

                    step = 11;
                    if (Session.Targets.Count < Session.TargetLimit)
                    {
                        step = 12;
                        // This matches the next link only when its parent li has no disabled
                        // attribute.
                        var nextPages = await Driver.XPathAsync("//li[@class='pagination-next ']/a[@class='page-link' and not(parent::li/@disabled)]");
                        if (nextPages.Length > 0)
                        {
                            step = 16;
                            await nextPages[0].EvaluateFunctionAsync("foo=>foo.click()");
                            step = 17;
                            // The page counter is only advanced after a successful click.
                            Session.Page += 1;
                            int timeLimit = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                            // The wait is in whole seconds. With a minimum of 3 and a maximum of
                            // 6, a draw of 4 waits 4000 ms before the next page is read.
                            await Task.Delay(1000 * timeLimit);
                            continue;
                        }
                        else
                        {
                            AddLog(Sunny.UI.BaseConfig<CT>.Current.ReachedLimitList, SERT("", 815009423), true);
                        }
                    }
                    else
                    {
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.ReachedLimitList, SERT("闵闒闚闓", 910398908), true);
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                // The step number in the log shows where the pass failed. For example, 8 means the
                // failure came while cutting the ID or adding a target.
                AddLog(string.Format(SERT("", 1702964408), step, ex.Message), SERT("ㅕㆆㅄㅁㆋ㆑ㆉㆊㅣㆄㅙㅔ", 2143880586), true);
                StopScrape();
            }
        }
    }
}
