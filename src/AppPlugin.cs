/*
 * Wires one account into the host as a plugin: the constructor builds the automation form and a
 * template form that wraps it, and Stop, ResetCount and Start pass host calls on to the automation
 * form.
 */
using System.Threading.Tasks;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
		public AppPlugin(Account account, dynamic frmMenu)
        {
            this.Account = account;
            this.FrmPlugin = new FrmBuscoAd(account, frmMenu);
            // The template form is given the automation form that was just built, so FrmPlugin has
            // to be created before it.
            this.FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        public string Name() {
            return this.Account.Code + Module1.SERT("\ue610", 857400889) + this.Account.Id;
        }

        public FrmTemplate PluginForm()
        {
            return this.FrmTemplate;
        }

        public void Stop()
        {
            this.FrmPlugin.Close();
        }

        public void ResetCount()
        {
            this.FrmPlugin.ResetCount();
        }

        public async Task Start()
        {
            this.FrmPlugin.Start();
        }

		public readonly FrmBuscoAd FrmPlugin;
		public readonly Account Account;
		public readonly FrmTemplate FrmTemplate;
	}
}
