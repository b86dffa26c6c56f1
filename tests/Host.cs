/*
 * Runs a test as the host runs the plug-in: on a UI thread of its own, the form built by AppPlugin,
 * shown and started, with its data folder and a made site in a temp folder. Dialogs are answered here
 * and their texts kept in Dialogs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Sunny.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Host
    {
        public static readonly Account Account = new Account { Id = 7, Code = "t", Name = "Tester", Email = "t@localhost", Token = "" };
        public readonly string Dir;
        public readonly List<string> Dialogs = new List<string>();
        public readonly AppPlugin Plugin;
        public FrmBuscoAd Form => Plugin.FrmPlugin;
        public AppSession Session => Get<AppSession>("Session");
        public List<string> Logs => Get<AxLog>("Log").Datas.Select(l => l.Message).ToList();
        public bool IsIdle => Get<UIButton>("BtnProses").Text == CT.Current.Start;

        public Host(string dir = null, bool answer = true)
        {
            Dir = dir ?? Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            App.PathData = Path.Combine(Dir, "data") + Path.DirectorySeparatorChar;
            Environment.SetEnvironmentVariable("OBSALIN_BASE_URL", new Uri(Path.Combine(Dir, "site") + Path.DirectorySeparatorChar).AbsoluteUri);
            UIMessageBox.Answer = text =>
            {
                Dialogs.Add(text);
                return answer;
            };
            Plugin = new AppPlugin(Account, new FrmMenu());
            Plugin.PluginForm().Show();
            Plugin.Start();
        }

        private static readonly BlockingCollection<Action> Tests = new BlockingCollection<Action>();

        static Host()
        {
            // One UI thread for all tests: Mono's WinForms posts every await's continuation to the first one.
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action test in Tests.GetConsumingEnumerable()) test();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs the test on the UI thread, as the host's own.</summary>
        public static void Run(Action test)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Tests.Add(() =>
                {
                    try { test(); } catch (Exception e) { error = e; }
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                    done.Set();
                });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Lets the window work until the condition holds.</summary>
        public static void Until(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition(), "timed out");
        }

        /// <summary>Does the action to the first open form of type T once it shows (a modal dialog's loop runs it).</summary>
        public static void WhenShown<T>(Action<T> action, string typeName = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeName ?? typeof(T).Name) == f.GetType().Name);
                if (form == null) return;
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        public T Get<T>(string name) => (T)Field(Form, name).GetValue(Form);

        public static T Get<T>(object owner, string name) => (T)Field(owner, name).GetValue(owner);

        public object Call(string method, params object[] args)
        {
            return typeof(FrmBuscoAd).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
        }

        private static FieldInfo Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        /// <summary>Writes a page of the made site and gives its URL.</summary>
        public string Page(string path, string html)
        {
            string file = Path.Combine(Dir, "site", path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, html);
            return new Uri(file).AbsoluteUri;
        }

        /// <summary>A seller page whose body is the seller record.</summary>
        public string SellerPage(string path, string name, string phone)
        {
            return Page(path, "<html><body>{\"data\":{\"name\":\"" + name + "\",\"phone\":\"" + phone +
                "\",\"showroom_address\":{\"addressLine1\":\"1 Main St\",\"city\":\"Gaborone\"}}}</body></html>");
        }

        /// <summary>A list on the server, shown in the save-to-list tree and checked; gives its id.</summary>
        public string CheckedList()
        {
            string id = ServiceApi.Get().CreateBot("", Account.Email, "", "", "", "", "cars", "", "", "", "", "", "").Result.Data.Id;
            Get<UISymbolButton>("BtnRefreshList").PerformClick();
            Until(() => Get<UIComboTreeView>("SaveToList").Nodes.Count > 0);
            Get<UIComboTreeView>("SaveToList").Nodes[0].Checked = true;
            return id;
        }
    }
}
