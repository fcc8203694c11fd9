// Written from its callers. Derived from its only caller
// (SignalGroupEditor): it edits one signal group ("Label" and the ';'-separated "Types" keys)
// in the properties it is given, whose Name becomes the group key on OK.
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
  public class SignalGroupDialog : GroupDialog
  {
    public SignalGroupDialog(string groupName, SettingsProperties properties, SettingsProperties signalTypeProperties, string[] groupNames)
      : base("Signal Group", groupName, properties, signalTypeProperties, groupNames)
    {
    }
  }

  /// <summary>A group of types: a label and a list of checked type keys, stored as "Label" and "Types".</summary>
  public class GroupDialog : Form
  {
    private readonly string _groupName;
    private readonly string[] _groupNames;
    private readonly TextBox _labelTextBox = new TextBox { Dock = DockStyle.Top };
    private readonly CheckedListBox _typesListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

    public GroupDialog(string caption, string groupName, SettingsProperties properties, SettingsProperties typeProperties, string[] groupNames)
    {
      _groupName = groupName ?? string.Empty;
      _groupNames = groupNames ?? new string[0];
      Properties = properties;
      Text = caption;
      Width = 400;
      Height = 450;
      StartPosition = FormStartPosition.CenterParent;

      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
      var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
      buttons.Controls.Add(ok);
      buttons.Controls.Add(cancel);
      Controls.Add(_typesListBox);
      Controls.Add(_labelTextBox);
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;

      if (_groupName.Length > 0)
        Properties.Name = _groupName;
      _labelTextBox.Text = _groupName.Length > 0 ? Properties.GetStringValueOrDefault("Label", _groupName) : string.Empty;
      var selected = (_groupName.Length > 0 ? Properties.GetStringValue("Types", string.Empty) : string.Empty)
        .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

      string[] typeNames = typeProperties.GetNames();
      Array.Sort(typeNames);
      foreach (var typeName in typeNames)
      {
        typeProperties.Name = typeName;
        var item = new TypeItem(typeName, typeProperties.GetStringValueOrDefault("Label", typeName));
        _typesListBox.Items.Add(item, selected.Contains(typeName, StringComparer.CurrentCultureIgnoreCase));
      }
    }

    /// <summary>The edited properties; its Name is the group key.</summary>
    public SettingsProperties Properties { get; private set; }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      if (DialogResult == DialogResult.OK)
      {
        string label = _labelTextBox.Text.Trim();
        // A new group takes its label as key; the key must be new among the other groups.
        string key = _groupName.Length > 0 ? _groupName : label;
        bool taken = _groupNames.Any(n => !string.Equals(n, _groupName, StringComparison.CurrentCultureIgnoreCase)
                                          && string.Equals(n, key, StringComparison.CurrentCultureIgnoreCase));
        if (label.Length == 0 || taken)
        {
          _labelTextBox.Focus();
          e.Cancel = true;
          return;
        }
        Properties.Name = key;
        Properties.SetValue("Label", label);
        Properties.SetValue("Types", string.Join(";", _typesListBox.CheckedItems.Cast<TypeItem>().Select(t => t.Key)));
      }
      base.OnFormClosing(e);
    }

    private sealed class TypeItem
    {
      public TypeItem(string key, string label) { Key = key; Label = label; }
      public string Key { get; }
      public string Label { get; }
      public override string ToString() => Label;
    }
  }
}
