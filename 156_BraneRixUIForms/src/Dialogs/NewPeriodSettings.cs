// Written from its callers. Its only caller (EditPeriodsPage's add
// button) creates it and shows it, reading nothing back: a plain dialog for a new period's name
// with OK/Cancel.
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
  public class NewPeriodSettings : Form
  {
    public NewPeriodSettings()
    {
      Text = "New Period";
      Width = 300;
      Height = 120;
      StartPosition = FormStartPosition.CenterParent;
      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
      var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
      buttons.Controls.Add(ok);
      buttons.Controls.Add(cancel);
      Controls.Add(new TextBox { Dock = DockStyle.Top });
      Controls.Add(new Label { Text = "Name", Dock = DockStyle.Top });
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;
    }
  }
}
