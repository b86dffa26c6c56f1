/*
 * Stand-in for the server behind ServiceApi, which can't be had: it keeps the lists, their jobs and
 * their leads in a JSON file in the host's data folder and computes every answer from what it holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Obsalin.Shared;

namespace Obsalin
{
    public class RsApi<T>
    {
        public bool Success;
        public string Message = "";
        public T Data;

        public bool IsOk() => Success;
    }

    public class Job
    {
        public string KEYWORDS;
    }

    /// <summary>A list of leads, with the jobs (keywords) that fill it.</summary>
    public class List
    {
        public string Id, Name, Owner;
        public List<Job> Jobs = new List<Job>();
        public List<Lead> Leads = new List<Lead>();
    }

    public class SaveResult
    {
        public int Inserted, Updated;
    }

    public class ServiceApi
    {
        private static readonly ServiceApi Instance = new ServiceApi();

        public static ServiceApi Get() => Instance;

        private static string StoreFile => Path.Combine(App.PathData, "service.json");

        private static List<List> Load() => File.Exists(StoreFile) ? JsonConvert.DeserializeObject<List<List>>(File.ReadAllText(StoreFile)) : new List<List>();

        private static void Keep(List<List> lists)
        {
            Directory.CreateDirectory(App.PathData);
            File.WriteAllText(StoreFile, JsonConvert.SerializeObject(lists, Formatting.Indented));
        }

        /// <summary>A new list for the account, with one job for each keyword (split at commas and new lines).</summary>
        public Task<RsApi<List>> CreateBot(string name, string email, string token, string scrapeName, string scrapeCode, string website,
            string keywords, string watchFor, string validateWatch, string directive, string connected, string candidates, string without)
        {
            List<Job> jobs = (keywords ?? "").Split(',', '\n', '\r').Select(k => k.Trim()).Where(k => k != "").Select(k => new Job { KEYWORDS = k }).ToList();
            if (jobs.Count == 0) return Task.FromResult(new RsApi<List> { Message = "No keywords: type at least one." });
            lock (Instance)
            {
                List<List> lists = Load();
                List list = new List { Id = (lists.Count + 1).ToString(), Name = string.Join(", ", jobs.Select(j => j.KEYWORDS)), Owner = email, Jobs = jobs };
                lists.Add(list);
                Keep(lists);
                return Task.FromResult(new RsApi<List> { Success = true, Data = list });
            }
        }

        public Task<RsApi<List<List>>> GetLists(string email)
        {
            lock (Instance) return Task.FromResult(new RsApi<List<List>> { Success = true, Data = Load().Where(l => l.Owner == email).ToList() });
        }

        /// <summary>Stores the leads in the list: a new ExtId is inserted, a known one updated.</summary>
        public RsApi<SaveResult> SaveLeads(string listId, List<Lead> leads)
        {
            lock (Instance)
            {
                List<List> lists = Load();
                List list = lists.FirstOrDefault(l => l.Id == listId);
                if (list == null) return new RsApi<SaveResult> { Message = $"No list {listId}." };
                SaveResult result = new SaveResult();
                foreach (Lead lead in leads)
                {
                    int index = list.Leads.FindIndex(l => l.ExtId == lead.ExtId);
                    if (index < 0)
                    {
                        list.Leads.Add(lead);
                        result.Inserted++;
                    }
                    else
                    {
                        list.Leads[index] = lead;
                        result.Updated++;
                    }
                }
                Keep(lists);
                return new RsApi<SaveResult> { Success = true, Data = result };
            }
        }
    }
}
