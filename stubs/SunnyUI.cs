/*
 * Stand-in for the Sunny.UI control library, which can't be had here: each control is WinForms' own
 * control with the members this plug-in calls. Its dialogs (ask, warning, tip) show real message boxes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obsalin;

namespace Sunny.UI
{
    public enum UIStyle { Blue, Orange }

    public class BaseConfig<T> where T : new()
    {
        public static readonly T Current = new T();
    }

    public static class UIMessageBox
    {
        /// <summary>Null: a person answers a real message box. Only a test sets it, to answer in a person's place.</summary>
        public static Func<string, bool> Answer;

        public static bool Show(string text, string title, MessageBoxButtons buttons)
        {
            return Answer?.Invoke(text) ?? MessageBox.Show(text, title, buttons) is DialogResult.OK or DialogResult.Yes;
        }
    }

    public static class UIMessageTip
    {
        public static void Show(string text) => UIMessageBox.Show(text, "", MessageBoxButtons.OK);
    }

    public class UIForm : Form
    {
        public bool ShowAskDialog(string title, string message, UIStyle style) => UIMessageBox.Show(message, title, MessageBoxButtons.YesNo);

        public void ShowWarningDialog(string message) => UIMessageBox.Show(message, "", MessageBoxButtons.OK);
    }

    public class UIButton : Button
    {
        public Color FillColor { get => BackColor; set => BackColor = value; }
    }

    public class UISymbolButton : UIButton { }

    public class UICheckBox : CheckBox { }

    public class UILabel : Label
    {
        public bool StyleCustomMode { get; set; }
        public Color RectColor { get; set; }
        public int Symbol { get; set; }
        public int SymbolSize { get; set; }
        public Color SymbolColor { get; set; }
    }

    public class UITextBox : TextBox { }

    public class UIComboBox : ComboBox { }

    public class UIIntegerUpDown : NumericUpDown { }

    /// <summary>A check-box tree whose Text is the checked nodes' texts.</summary>
    public class UIComboTreeView : TreeView
    {
        public UIComboTreeView()
        {
            CheckBoxes = true;
        }

        public override string Text
        {
            get => string.Join("; ", Nodes.Descendants().Where(n => n.Checked).Select(n => n.Text));
            set { }
        }
    }

    public class UISplitContainer : SplitContainer { }

    public class UITabControl : TabControl { }

    public class UIProcessBar : ProgressBar { }

    public class UIProgressIndicator : ProgressBar
    {
        public UIProgressIndicator()
        {
            Style = ProgressBarStyle.Marquee;
        }
    }

    public class UIPanel : Panel
    {
        public Color FillColor { get => BackColor; set => BackColor = value; }
    }

    public class UIContextMenuStrip : ContextMenuStrip { }

    public static class UIControlExtension
    {
        public static void ShowContextMenuStrip(this Control control, ContextMenuStrip menu, int x, int y) => menu.Show(control, x, y);
    }
}
