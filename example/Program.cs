/*
 * The host's part, in short: an account and the menu stand-in, the plug-in built from them, its form
 * shown and started.
 */
using System;
using System.Windows.Forms;
using Obsalin;

static class Program
{
    [STAThread]
    static void Main()
    {
        Account account = new Account { Id = 1, Code = "demo", Name = "Demo", Email = "demo@localhost", Token = "" };
        AppPlugin plugin = new AppPlugin(account, new FrmMenu());
        FrmTemplate form = plugin.PluginForm();
        form.Shown += (s, e) => plugin.Start();
        Application.Run(form);
    }
}
