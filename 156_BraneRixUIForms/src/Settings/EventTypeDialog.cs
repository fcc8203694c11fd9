// Written from its callers. Derived from its only caller
// (EventTypeEditor.OnAdd/OnEdit): it edits one event type's "Label", "DefaultDuration" (ticks)
// and "ShortcutKey" (a Keys value) in a copy of the entry named eventType, handed back as
// Properties on OK. The callers' two last arguments (String.Empty, false) are not used here.
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
  public class EventTypeDialog : Form
  {
    private readonly TextBox _labelTextBox = new TextBox { Dock = DockStyle.Top };
    private readonly NumericUpDown _durationUpDown = new NumericUpDown { Dock = DockStyle.Top, DecimalPlaces = 1, Maximum = 86400 };
    private readonly TextBox _shortcutTextBox = new TextBox { Dock = DockStyle.Top, ReadOnly = true };
    private Keys _shortcutKey;

    public EventTypeDialog(IApplication application, SettingsProperties eventTypeProperties, SettingsProperties eventClassProperties,
      string eventType, string classification, string extra, string name, bool flag)
    {
      eventTypeProperties.Name = eventType;
      // A copy, so Cancel leaves the caller's properties as they were.
      Properties = eventTypeProperties.GetCache();
      Text = eventType;
      Width = 350;
      Height = 220;
      StartPosition = FormStartPosition.CenterParent;

      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
      var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
      buttons.Controls.Add(ok);
      buttons.Controls.Add(cancel);
      Controls.Add(_shortcutTextBox);
      Controls.Add(new Label { Text = "Shortcut key", Dock = DockStyle.Top });
      Controls.Add(_durationUpDown);
      Controls.Add(new Label { Text = "Default duration (s)", Dock = DockStyle.Top });
      Controls.Add(_labelTextBox);
      Controls.Add(new Label { Text = "Label", Dock = DockStyle.Top });
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;

      _labelTextBox.Text = Properties.GetStringValueOrDefault("Label", name);
      _durationUpDown.Value = (decimal)TimeSpan.FromTicks(Properties.GetLongValue("DefaultDuration", TimeSpan.FromSeconds(10).Ticks)).TotalSeconds;
      _shortcutKey = (Keys)(int)Properties.GetLongValue("ShortcutKey", 0L);
      _shortcutTextBox.Text = AppUtilities.ParseKeyData(_shortcutKey);
      // The key pressed in the box becomes the shortcut; Delete or Back clears it.
      _shortcutTextBox.KeyDown += (s, e) =>
      {
        _shortcutKey = e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back ? Keys.None : e.KeyData;
        _shortcutTextBox.Text = AppUtilities.ParseKeyData(_shortcutKey);
        e.SuppressKeyPress = true;
      };
    }

    /// <summary>The edited copy of the event type's entry.</summary>
    public SettingsProperties Properties { get; private set; }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      if (DialogResult == DialogResult.OK)
      {
        if (_labelTextBox.Text.Trim().Length > 0)
          Properties.SetValue("Label", _labelTextBox.Text.Trim());
        Properties.SetValue("DefaultDuration", TimeSpan.FromSeconds((double)_durationUpDown.Value).Ticks);
        Properties.SetValue("ShortcutKey", (long)(int)_shortcutKey);
      }
      base.OnFormClosing(e);
    }
  }
}
