// Written from its callers. Derived from its only caller
// (SignalTypeEditor.OnAdd): it takes a new signal type's key (main-sub type, as SignalType.Parse
// reads it) and its display "Name" into the fresh properties it is given; the key must not be
// one of the existing types.
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
  public class SignalTypeDialog : Form
  {
    private readonly SettingsProperties _signalTypeProperties;
    private readonly TextBox _typeTextBox = new TextBox { Dock = DockStyle.Top };
    private readonly TextBox _nameTextBox = new TextBox { Dock = DockStyle.Top };

    public SignalTypeDialog(SettingsProperties properties, SettingsProperties signalTypeProperties)
    {
      Properties = properties;
      _signalTypeProperties = signalTypeProperties;
      Text = "Signal Type";
      Width = 350;
      Height = 160;
      StartPosition = FormStartPosition.CenterParent;

      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
      var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
      buttons.Controls.Add(ok);
      buttons.Controls.Add(cancel);
      Controls.Add(_nameTextBox);
      Controls.Add(new Label { Text = "Name", Dock = DockStyle.Top });
      Controls.Add(_typeTextBox);
      Controls.Add(new Label { Text = "Type", Dock = DockStyle.Top });
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;
    }

    /// <summary>The new type's properties; its Name is the type key.</summary>
    public SettingsProperties Properties { get; private set; }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      if (DialogResult == DialogResult.OK)
      {
        string text = _typeTextBox.Text.Trim();
        string key = text.Length == 0 ? string.Empty : SignalType.Parse(text).ToString();
        if (string.IsNullOrEmpty(key) || _signalTypeProperties.GetNames().Contains(key, StringComparer.CurrentCultureIgnoreCase))
        {
          _typeTextBox.Focus();
          e.Cancel = true;
          return;
        }
        string name = _nameTextBox.Text.Trim();
        Properties.Name = key;
        Properties.SetValue("Name", name.Length > 0 ? name : key);
      }
      base.OnFormClosing(e);
    }
  }
}
