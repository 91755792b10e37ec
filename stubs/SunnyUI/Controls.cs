// Stand-in for the Sunny.UI control library, which no package registry here serves: thin subclasses of the
// WinForms controls with only the members the program calls.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UILabel : Label { }

    public class UITextBox : TextBox { }

    public class UIButton : Button { }

    public class UISymbolButton : Button { }

    public class UICheckBox : CheckBox { }

    public class UIComboBox : ComboBox { }

    public class UITabControl : TabControl { }

    /// <summary>An up-down box whose value is a whole number.</summary>
    public class UIIntegerUpDown : NumericUpDown
    {
        public new int Value
        {
            get => (int)base.Value;
            set => base.Value = value;
        }
    }

    /// <summary>A tree of check boxes whose text names the checked nodes.</summary>
    public class UIComboTreeView : TreeView
    {
        public UIComboTreeView()
        {
            CheckBoxes = true;
        }

        public override string Text
        {
            get => string.Join(", ", Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Text));
            set { }
        }
    }

    /// <summary>A window of the program.</summary>
    public class UIForm : Form
    {
        public void ShowWarningDialog(string message, bool showMask)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>A dialog with OK and Cancel at its foot; the derived form handles btnOK's click.</summary>
    public class UIEditForm : UIForm
    {
        protected UIButton btnOK = new UIButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        protected UIButton btnCancel = new UIButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public UIEditForm()
        {
            var foot = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            foot.Controls.Add(btnOK);
            foot.Controls.Add(btnCancel);
            Controls.Add(foot);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }
    }

    /// <summary>Texts of the program, one instance for all of it.</summary>
    public class BaseConfig<T> where T : BaseConfig<T>, new()
    {
        public static T Current { get; } = new T();
    }
}
