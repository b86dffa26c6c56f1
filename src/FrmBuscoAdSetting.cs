/*
 * Shows twelve of the session's settings in a two-column dialog, one label and one editor per row.
 * The caller constructs it with the session, calls Render to copy Session.Cfg into the editors,
 * shows it modally, then reads IsOK. OK writes every editor back into that same Session.Cfg object
 * and sets IsOK. Cancel or closing the window leaves both untouched. If Render is skipped, the
 * editors keep their defaults, and OK writes those defaults over the settings.
 */
using Sunny.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>Edits the session's AppSettings: OK writes the fields back, Cancel leaves them.</summary>
    public class FrmBuscoAdSetting : UIForm
    {
        /// <summary>
        /// True only after OK; the caller reads it once ShowDialog returns.
        /// </summary>
        public bool IsOK = false;
        /// <summary>
        /// The session whose Cfg this dialog reads and edits in place.
        /// </summary>
        private readonly AppSession Session;
        /// <summary>
        /// With two columns, each label and its editor fill one row; AutoScroll lets rows beyond
        /// the window's height be reached.
        /// </summary>
        private readonly TableLayoutPanel Fields = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        private readonly UITextBox PhoneFormat = new UITextBox() { Name = "PhoneFormat" };
        private readonly UITextBox FilterPhoneInitial = new UITextBox() { Name = "FilterPhoneInitial" };
        private readonly UITextBox Username = new UITextBox() { Name = "Username" };
        private readonly UITextBox Password = new UITextBox() { Name = "Password", PasswordChar = '*' };
        private readonly UICheckBox IsSaveOnlyHasPhone = new UICheckBox() { Name = "IsSaveOnlyHasPhone" };
        private readonly UIIntegerUpDown IntervalListMin = new UIIntegerUpDown() { Name = "IntervalListMin" };
        private readonly UIIntegerUpDown IntervalListMax = new UIIntegerUpDown() { Name = "IntervalListMax" };
        private readonly UIIntegerUpDown IntervalNextPageMin = new UIIntegerUpDown() { Name = "IntervalNextPageMin" };
        private readonly UIIntegerUpDown IntervalNextPageMax = new UIIntegerUpDown() { Name = "IntervalNextPageMax" };
        private readonly UIIntegerUpDown IntervalDetailMin = new UIIntegerUpDown() { Name = "IntervalDetailMin" };
        private readonly UIIntegerUpDown IntervalDetailMax = new UIIntegerUpDown() { Name = "IntervalDetailMax" };
        private readonly UITextBox FilterUrls = new UITextBox() { Name = "FilterUrls" };
        private readonly UIButton BtnOK = new UIButton() { Text = "OK" };
        private readonly UIButton BtnCancel = new UIButton() { Text = "Cancel" };

        public FrmBuscoAdSetting(AppSession session)
        {
            Session = session;
            Text = CT.Current.OtherOptions;
            ClientSize = new Size(560, 420);
            StartPosition = FormStartPosition.CenterParent;
            // Each label shows the control's Name, e.g. IntervalListMin, not a translated text.
            foreach (Control field in new Control[] { PhoneFormat, FilterPhoneInitial, Username, Password, IsSaveOnlyHasPhone, IntervalListMin,
                IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax, FilterUrls })
            {
                // Number editors are capped at 86400.
                if (field is UIIntegerUpDown number) number.Maximum = 86400;
                field.Dock = DockStyle.Fill;
                Fields.Controls.Add(new UILabel() { Text = field.Name, AutoSize = true });
                Fields.Controls.Add(field);
            }
            // Added after the twelve pairs, the buttons land in the last row, Cancel on the left
            // and OK on the right. The 24 cells fill 12 rows, so the buttons form row 13.
            Fields.Controls.Add(BtnCancel);
            Fields.Controls.Add(BtnOK);
            BtnOK.Click += BtnOK_Click;
            // Cancel only closes, leaving IsOK false and Session.Cfg as it was.
            BtnCancel.Click += (s, e) => Close();
            Controls.Add(Fields);
        }

        public void Render()
        {
            AppSettings cfg = Session.Cfg;
            PhoneFormat.Text = cfg.PhoneFormat;
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            Username.Text = cfg.Username;
            Password.Text = cfg.Password;
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Value = cfg.IntervalListMin;
            IntervalListMax.Value = cfg.IntervalListMax;
            IntervalNextPageMin.Value = cfg.IntervalNextPageMin;
            IntervalNextPageMax.Value = cfg.IntervalNextPageMax;
            IntervalDetailMin.Value = cfg.IntervalDetailMin;
            IntervalDetailMax.Value = cfg.IntervalDetailMax;
            FilterUrls.Text = cfg.FilterUrls;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            AppSettings cfg = Session.Cfg;
            cfg.PhoneFormat = PhoneFormat.Text;
            cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
            cfg.Username = Username.Text;
            cfg.Password = Password.Text;
            cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
            cfg.IntervalListMin = (int)IntervalListMin.Value;
            cfg.IntervalListMax = (int)IntervalListMax.Value;
            cfg.IntervalNextPageMin = (int)IntervalNextPageMin.Value;
            cfg.IntervalNextPageMax = (int)IntervalNextPageMax.Value;
            cfg.IntervalDetailMin = (int)IntervalDetailMin.Value;
            cfg.IntervalDetailMax = (int)IntervalDetailMax.Value;
            cfg.FilterUrls = FilterUrls.Text;
            // Set before Close, so it is already true when ShowDialog returns to the caller.
            IsOK = true;
            Close();
        }
    }
}
