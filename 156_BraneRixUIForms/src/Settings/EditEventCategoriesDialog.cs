// Written from its callers. Derived from its only caller
// (EventTypeEditor.OnEditEventCategories): it lists the event classes (categories) of the copy it
// is given, adds new ones (key and "Label" from the text typed) and removes added ones that no
// event type uses; the caller replaces its classes with Properties on OK.
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
  public class EditEventCategoriesDialog : Form
  {
    private readonly string[] _eventTypes;
    private readonly ListBox _classesListBox = new ListBox { Dock = DockStyle.Fill };
    private readonly TextBox _newTextBox = new TextBox { Dock = DockStyle.Fill };

    public EditEventCategoriesDialog(SettingsProperties eventClassProperties, string[] eventTypes)
    {
      Properties = eventClassProperties;
      _eventTypes = eventTypes ?? new string[0];
      Text = "Event Categories";
      Width = 350;
      Height = 400;
      StartPosition = FormStartPosition.CenterParent;

      var add = new Button { Text = "Add", Dock = DockStyle.Right };
      var remove = new Button { Text = "Remove", Dock = DockStyle.Right };
      var addPanel = new Panel { Dock = DockStyle.Top, Height = 24 };
      addPanel.Controls.Add(_newTextBox);
      addPanel.Controls.Add(add);
      addPanel.Controls.Add(remove);
      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
      var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
      buttons.Controls.Add(ok);
      buttons.Controls.Add(cancel);
      Controls.Add(_classesListBox);
      Controls.Add(addPanel);
      Controls.Add(buttons);
      CancelButton = cancel;

      add.Click += (s, e) => AddCategory(_newTextBox.Text);
      remove.Click += (s, e) => RemoveCategory(_classesListBox.SelectedItem as string);
      FillList();
    }

    /// <summary>The edited event classes.</summary>
    public SettingsProperties Properties { get; private set; }

    /// <summary>Adds a category keyed and labelled by the text; an empty or existing name is not added.</summary>
    public void AddCategory(string name)
    {
      name = (name ?? string.Empty).Trim();
      if (name.Length == 0 || Properties.GetNames().Contains(name, StringComparer.CurrentCultureIgnoreCase))
        return;
      Properties.Name = name;
      Properties.SetValue("Label", name);
      _newTextBox.Clear();
      FillList();
    }

    /// <summary>Removes a category that has no default values and that no event type uses.</summary>
    public void RemoveCategory(string name)
    {
      if (string.IsNullOrEmpty(name) || Properties.NameHasDefaultValues(name)
          || _eventTypes.Any(t => string.Equals(MarkerType.Parse(t).Name.ToString(), name, StringComparison.CurrentCultureIgnoreCase)))
        return;
      Properties.RemoveName(name);
      FillList();
    }

    private void FillList()
    {
      var names = Properties.GetNames();
      Array.Sort(names);
      _classesListBox.Items.Clear();
      _classesListBox.Items.AddRange(names);
    }
  }
}
