// Written from its callers. Derived from its only caller
// (AllSettingsPage.GetUserInput, beside EditNumberDialog and EditBooleanDialog): it shows the
// setting's value as text and gives the text entered back as Value on OK.
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
  public class EditTextDialog : Form
  {
    private readonly TextBox _textBox = new TextBox { Dock = DockStyle.Top };

    public EditTextDialog(SettingsValue value)
    {
      Text = value.Key;
      Width = 350;
      Height = 110;
      StartPosition = FormStartPosition.CenterParent;
      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
      var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
      buttons.Controls.Add(ok);
      buttons.Controls.Add(cancel);
      Controls.Add(_textBox);
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;
      _textBox.Text = value.Value == null ? string.Empty : value.Value.ToString();
    }

    /// <summary>The text entered.</summary>
    public object Value => _textBox.Text;
  }
}
