/*
 * Stand-ins for the host's grids: AxLog shows the log, AxScrape the leads. Each shows its Datas and
 * shows them again when AdaPerubahan ("there is a change") is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniExcelLibs;
using Obsalin.Shared;

namespace Obsalin
{
    public class AxGrid<T> : UserControl
    {
        public List<T> Datas = new List<T>();
        public bool AdaPerubahan;
        protected readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly Timer TimerRefresh = new Timer { Interval = 300 };

        public AxGrid()
        {
            Controls.Add(Grid);
            TimerRefresh.Tick += (s, e) =>
            {
                if (!AdaPerubahan) return;
                AdaPerubahan = false;
                lock (Datas) Grid.DataSource = Datas.ToList();
                Translate();
            };
            TimerRefresh.Start();
        }

        public void ClearData()
        {
            lock (Datas) Datas.Clear();
            AdaPerubahan = true;
        }

        public void Stop() => TimerRefresh.Stop();

        /// <summary>Column headers from the host's texts where it has one of that name.</summary>
        public void Translate()
        {
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                column.HeaderText = typeof(CT).GetField(column.Name)?.GetValue(CT.Current) as string ?? column.Name;
            }
        }
    }

    public class AxLog : AxGrid<Log>
    {
        public void AddData(string tool, string message, string category, bool addToDebug)
        {
            lock (Datas) Datas.Add(new Log { Time = DateTime.Now, Tool = tool, Category = category, Message = message });
            AdaPerubahan = true;
            if (addToDebug) Console.WriteLine($"{DateTime.Now:HH:mm:ss} [{category}] {message}");
        }
    }

    public class AxScrape : AxGrid<Lead>
    {
        /// <summary>A row asks to be opened (double-click): its Url.</summary>
        public event EventHandler<string> OpenUrl;

        public AxScrape()
        {
            Grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0) OpenUrl?.Invoke(this, ((Lead)Grid.Rows[e.RowIndex].DataBoundItem).Url);
            };
        }

        /// <summary>Writes the leads to an .xlsx file in the host's data folder and gives its path.</summary>
        public string ExportData(string name)
        {
            Directory.CreateDirectory(App.PathData);
            string path = Path.Combine(App.PathData, $"{name}-{DateTime.Now:yyyyMMdd-HHmmss}.xlsx");
            lock (Datas) MiniExcel.SaveAs(path, Datas.ToList(), overwriteFile: true);
            Console.WriteLine($"Exported: {path}");
            return path;
        }
    }
}
