/*
 * Stand-ins for the host program that loads this plug-in (another program, not rebuilt here): the
 * account, the plug-in contract, its forms, texts, helpers and the records that the plug-in fills.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sunny.UI;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public class Account
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Token { get; set; }
    }

    public interface IPlugin2
    {
        string Name();
        FrmTemplate PluginForm();
        Task Start();
        void Stop();
        void ResetCount();
    }

    public class FrmWithCallBack : UIForm { }

    /// <summary>The host's window that holds a plug-in's form.</summary>
    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, object frmMenu, Form plugin)
        {
            Text = account.Name;
            Size = new Size(1280, 760);
            plugin.TopLevel = false;
            plugin.FormBorderStyle = FormBorderStyle.None;
            plugin.Dock = DockStyle.Fill;
            Controls.Add(plugin);
            plugin.Show();
        }
    }

    /// <summary>The host's menu form, handed to the plug-in as frmMenu.</summary>
    public class FrmMenu : Form
    {
        public readonly Label LblStatus = new Label { Dock = DockStyle.Fill };

        public FrmMenu()
        {
            Controls.Add(LblStatus);
        }

        public void SetLeadCount(Account account, string count) => LblStatus.Text = $"{account.Name}: {count} leads";

        public void LogoutAccount(Account account) => LblStatus.Text = $"{account.Name}: logged out";
    }

    /// <summary>The host's texts, in English.</summary>
    public class CT : BaseConfig<CT>
    {
        public string Start = "Start", Stop = "Stop", Continue = "Continue", Starting = "Starting",
            Started = "Started ", ReadyToStart = "Ready to start", StopByUser = "Stopped by user",
            SelectListBeforeStart = "Check a list to save to before starting.",
            ReachedLimitList = "Reached the end of the list",
            SessionNotCompleted = "The last session of <projectname> did not finish. Bring it back?",
            SessionSaved = "Session saved", ListsLoaded = "{0} lists loaded", LeadsSaved = "List {0}: {1} inserted, {2} updated",
            Finished = "Finished: {0} inserted, {1} updated, {2} ignored",
            Category = "Category", LimitResults = "Limit results", Data = "Keywords", SaveToList = "Save to list",
            Options = "Options", IsDebug = "Debug", IsLoadImages = "Load images", ExportToExcel = "Export to Excel",
            OtherOptions = "Other options", Actions = "Actions", ClearCache = "Clear cache", Test = "Test",
            Process = "Process", Results = "Results", Logs = "Logs";
    }

    public static class App
    {
        public static string PathData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obsalin") + Path.DirectorySeparatorChar;

        public static string PathSessions => Path.Combine(PathData, "Sessions") + Path.DirectorySeparatorChar;
    }

    public static class GlobalString
    {
        public const string Run = "Run";
    }

    public static class PluginName
    {
        public const string GoogleAds = "GoogleAds", GoogleMaps = "GoogleMaps", Instagram = "Instagram";
    }

    public static class StringHelper
    {
        public static bool IsNumber(string text) => int.TryParse(text, out _);

        /// <summary>The text between the first start and the end after it (to the end when no end follows).</summary>
        public static string GetBetween(string text, string start, string end)
        {
            int from = (text ?? "").IndexOf(start);
            if (from < 0) return "";
            from += start.Length;
            int to = text.IndexOf(end, from);
            return to < 0 ? text.Substring(from) : text.Substring(from, to - from);
        }
    }

    public class RandomGenerator
    {
        private static readonly Random Random = new Random();

        public int RandomNumber(int min, int max) => Random.Next(min, max + 1);
    }

    public static class MyProcess
    {
        /// <summary>How many processes of the host run on this machine.</summary>
        public static int Count => Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length;
    }

    public class LeadTarget
    {
        public string ExtId { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string ToolCode { get; set; }
        public string Keyword { get; set; }

        public LeadTarget(string extId, string name, string url, string toolCode, string keyword)
        {
            ExtId = extId;
            Name = name;
            Url = url;
            ToolCode = toolCode;
            Keyword = keyword;
        }
    }

    public class ObsalinEventArgs : EventArgs
    {
        public string Url { get; }

        public ObsalinEventArgs(string url) => Url = url;
    }

    public static class HostExtensions
    {
        public static IEnumerable<TreeNode> Descendants(this TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in node.Nodes.Descendants()) yield return child;
            }
        }

        /// <summary>The first element at the XPath, or null; with isSilent an error gives null too.</summary>
        public static async Task<HtmlElement> FindElementSafe(this WebView2DevToolsContext driver, string xpath, bool isSilent)
        {
            try
            {
                return (await driver.XPathAsync(xpath)).FirstOrDefault();
            }
            catch (Exception) when (isSilent)
            {
                return null;
            }
        }
    }
}

namespace Obsalin.Shared
{
    public class Scrape
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public string Website { get; set; }
    }

    public class Lead
    {
        public string ExtId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Url { get; set; }

        /// <summary>A field, not a property, so that grids and exports leave it out.</summary>
        public bool IsSaved;
    }

    public class Log
    {
        public DateTime Time { get; set; }
        public string Tool { get; set; }
        public string Category { get; set; }
        public string Message { get; set; }
    }
}

namespace ObsalinShared
{
    /// <summary>Names the class and method that read these members.</summary>
    public static class MyComMem
    {
        public static string CLASS_NAME { [MethodImpl(MethodImplOptions.NoInlining)] get => Caller(true); }

        public static string METHOD_NAME { [MethodImpl(MethodImplOptions.NoInlining)] get => Caller(false); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Caller(bool isClass)
        {
            MethodBase method = new StackFrame(2).GetMethod();
            Type type = method.DeclaringType;
            // An async method runs in a generated type "<Method>d__N" nested in its class.
            if (type.Name.StartsWith("<")) return isClass ? type.DeclaringType.Name : type.Name.Substring(1, type.Name.IndexOf('>') - 1);
            return isClass ? type.Name : method.Name;
        }
    }
}
