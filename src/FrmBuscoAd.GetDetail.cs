/*
 * Second scraping phase: each collected target page is opened, its body is read as JSON describing
 * one user and showroom address, and a Lead is added to the shared result list. GetDetail walks
 * Session.Targets, which GetList filled, and uses Session.IsProcessing as its stop flag. It steps
 * the progress bar and sleeps a random interval between targets. SaveToMyObsaLin pushes leads not
 * yet saved to every selected list. It locks timerSaveToDb so saves never overlap, and locks
 * Result.Datas while reading, which matches the lock GetDetail takes when adding.
 */
using Newtonsoft.Json;
using Obsalin.Shared;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmBuscoAd
    {
        /// <summary>
        /// The progress maximum is the target count at the start. Targets already in Result are
        /// skipped without stepping the bar, so on a resumed run the bar stops short of its
        /// maximum.
        /// </summary>
        public async Task GetDetail()
        {
            // An empty LastProcess marks the detail phase, and ResumeProcess only restarts a
            // session in that state.
            Session.LastProcess = "";
            Progres.Maximum = Session.Targets.Count;
            Progres.Value = 0;
            // The loop works on a snapshot, so Session.Targets can change during the awaits
            // without breaking the enumeration.
            foreach (LeadTarget target in Session.Targets.ToList())
            {
                // The stop flag is checked once per target: a stop request still lets the current
                // target and its delay finish.
                if (Session.IsProcessing == false) break;
                // Skipping by ExtId means a resumed session only visits targets that have no lead
                // yet.
                if (Result.Datas.Any(l => l.ExtId == target.ExtId)) continue;
                try
                {
                    // A navigation failure or a 30000 ms timeout is caught below; the target is
                    // logged and the loop goes on to the next one.
                    await Browser.NavigateAndWaitAsync(target.Url, 30000);
                    HtmlElement[] body = await Driver.XPathAsync("//body");
                    // The page's visible text is the raw JSON response. Text that is not valid
                    // JSON throws into the catch.
                    string text = await body[0].EvaluateFunctionAsync<string>("b=>b.innerText");
                    AutoguideCoBwUserData user = JsonConvert.DeserializeObject<AutoguideCoBwUser>(text).data;
                    AutoguideCoBwShowroomAddress address = user.showroom_address ?? new AutoguideCoBwShowroomAddress();
                    Lead lead = new Lead()
                    {
                        ExtId = target.ExtId,
                        Name = string.IsNullOrEmpty(user.name) ? target.Name : user.name,
                        Phone = user.phone,
                        Address = string.Join(", ", new[] { address.addressLine1, address.addressLine2, address.locality, address.city, address.state, address.Pincode }.Where(s => !string.IsNullOrEmpty(s))),
                        Url = target.Url,
                    };

                    // Leads without a phone are only counted here. Because they never enter
                    // Result, a later run visits these targets again.
                    if (Session.Cfg.IsSaveOnlyHasPhone && string.IsNullOrEmpty(lead.Phone))
                    {
                        Session.JmlIgnored += 1;
                    }
                    else
                    {
                        // This lock pairs with the read in SaveToMyObsaLin, which can run on
                        // another thread.
                        lock (Result.Datas) Result.Datas.Add(lead);
                        Result.AdaPerubahan = true;
                        FrmMenu.SetLeadCount(Account, Result.Datas.Count.ToString());
                    }
                    // Only targets that parsed step the bar; failures skip it.
                    StepProgress();
                    if (Session.IsDebug) AddLog($"{lead.ExtId} {lead.Name} {lead.Phone}", "GetDetail", true);
                }
                catch (Exception ex)
                {
                    AddLog($"{target.Url}: {ex.Message}", "GetDetail", true);
                }
                // The wait is a whole number of seconds drawn between the configured minimum and
                // maximum. It also runs after a failed target.
                await Task.Delay(1000 * new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax));
            }

            // A final save sends whatever the periodic save has not sent yet.
            SaveToMyObsaLin();
            InitUiForProcessStopped();
            AddLog(string.Format(CT.Current.Finished, Session.JmlInsert, Session.JmlUpdate, Session.JmlIgnored), "GetDetail", true);
        }

        /// <summary>Sends the leads not sent yet to each checked list; runs on the timer's thread too.</summary>
        private void SaveToMyObsaLin()
        {
            // Locking on the timer object keeps a UI-thread call and a timer-thread call from
            // sending the same batch twice.
            lock (timerSaveToDb)
            {
                List<Lead> leads;
                // Unsaved leads are copied under the list lock, so the network calls below run
                // without holding it.
                lock (Result.Datas) leads = Result.Datas.Where(l => !l.IsSaved).ToList();
                if (leads.Count == 0) return;
                // Every selected list gets the same batch. With no list IDs the loop is skipped
                // and the leads are still marked saved below.
                foreach (string listId in Session.ListIds)
                {
                    RsApi<SaveResult> rs = ServiceApi.Get().SaveLeads(listId, leads);
                    if (!rs.IsOk())
                    {
                        AddLog(rs.Message, "SaveToMyObsaLin", true);
                        // On the first failure the leads stay unsaved, so the whole batch is sent
                        // again later, including to lists that already accepted it.
                        return;
                    }
                    Session.JmlInsert += rs.Data.Inserted;
                    Session.JmlUpdate += rs.Data.Updated;
                    AddLog(string.Format(CT.Current.LeadsSaved, listId, rs.Data.Inserted, rs.Data.Updated), "SaveToMyObsaLin", true);
                }
                // Leads are marked saved only after every list call succeeded.
                leads.ForEach(l => l.IsSaved = true);
            }
        }
    }
}
