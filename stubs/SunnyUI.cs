// Stand-in for Sunny.UI (not served): its form, dialog and controls as thin Windows Forms subclasses.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIForm : Form
    {
        public void ShowWarningDialog(string message, bool showMask)
        {
            // showMask is ignored here, while Sunny.UI uses it to dim the owning form behind the
            // dialog.
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    public class UIEditForm : UIForm
    {
        protected UISymbolButton btnOK = new() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        protected UISymbolButton btnCancel = new() { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public UIEditForm()
        {
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }

    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }

    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new();
    }
}
