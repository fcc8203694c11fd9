/*
 * A settings page that lists signal groups, showing each group's label and the labels of its
 * member signal types. The member labels are looked up in a separate signal-type store. Both
 * stores are read by first setting Name and then reading values, so each read depends on the Name
 * set just before it. Add and Edit open SignalGroupDialog; on OK they apply the dialog's
 * properties back to the group store and rebuild the list. Delete removes the selected name, and
 * the delete button reads Reset to default for groups that have default values.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using BraneRix.UI.Forms.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
  public partial class SignalGroupEditor : BaseListViewSettingsPage
  {
    #region Private Fields

    /// <summary>
    /// Used only to turn type names into labels. Its Name is changed while each row's signal column
    /// is built.
    /// </summary>
    private readonly SettingsProperties _signalTypeProperties;
    private readonly SettingsProperties _signalGroupProperties;

    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SignalGroupEditor" /> class.
    /// </summary>
    public SignalGroupEditor(SettingsProperties signalTypeProperties, SettingsProperties signalGroupProperties)
    {
      InitializeComponent();
      _signalTypeProperties = signalTypeProperties;
      _signalGroupProperties = signalGroupProperties;

      AddColumn(Strings.Group, 200);
      AddColumn(Strings.Signals, 500);
      EnableButtons(Strings.Add_Group, Strings.Edit_Group, Strings.RemoveGroup);
    }

    #endregion Public Constructors

    #region Public Properties

    /// <summary>
    /// Gets the heading.
    /// </summary>
    /// <value>The heading.</value>
    /// <value>The heading.</value>
    public override string Heading
    {
      get { return Strings.SignalGroups; }
    }

    /// <summary>
    /// Gets the image.
    /// </summary>
    /// <value>The image.</value>
    /// <value>The image.</value>
    public override Image Image
    {
      get { return Images.Numbered_List_32; }
    }

    #endregion Public Properties

    #region Protected Methods

    /// <summary>
    /// Gets the list items.
    /// </summary>
    /// <returns></returns>
    protected override IEnumerable<ListViewItem> GetListItems()
    {
      // Rows follow sorted group names, which are the tags, not the displayed labels.
      List<ListViewItem> list = new List<ListViewItem>();
      string[] groupNames = _signalGroupProperties.GetNames();
      Array.Sort(groupNames);
      foreach (var groupName in groupNames)
      {
        ListViewItem item = CreateItem(groupName);
        if (item != null)
        {
          list.Add(item);
        }
      }
      return list;
    }

    /// <summary>
    /// Returns null when FindItemByTag already finds this name, so the caller skips it. Name must
    /// be set before the reads. A missing Label falls back to the group name, and missing Types to
    /// an empty string.
    /// </summary>
    private ListViewItem CreateItem(string groupName)
    {
      if (FindItemByTag(groupName) != null)
        return null;

      _signalGroupProperties.Name = groupName;
      var label = _signalGroupProperties.GetStringValueOrDefault("Label", groupName);
      var types = _signalGroupProperties.GetStringValue("Types", string.Empty);

      return new ListViewItem(label)
      {
        SubItems =
                {
                    GetEventTypes(types)
                },
        Tag = groupName
      };
    }

    /// <summary>
    /// Splits on semicolons, dropping empty entries, and replaces each type name with its Label,
    /// falling back to the name itself. For example, "A;;B" with labels "Alpha" and "Beta" becomes
    /// "Alpha, " plus "Beta, ", and the trim leaves "Alpha, Beta". An empty input gives an empty
    /// string.
    /// </summary>
    private string GetEventTypes(string eventTypes)
    {
      string[] types = eventTypes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
      StringBuilder signals = new StringBuilder();
      foreach (var type in types)
      {
        _signalTypeProperties.Name = type;
        var typeLabel = _signalTypeProperties.GetStringValueOrDefault("Label", type);
        signals.Append(typeLabel);
        signals.Append(", ");
      }
      return signals.ToString().TrimEnd(new char[] { ',', ' ' });
    }
    /// <summary>
    /// Updates the controls.
    /// </summary>
    protected override void UpdateControls()
    {
      // Edit and delete need a selection. The handlers below act only on the first selected item.
      bool enabled = SelectedItems.Count > 0;
      EditBtn.Enabled = enabled;
      DeleteBtn.Enabled = enabled;

      // update remove button text to suit the context
      if (DeleteBtn.Enabled)
      {
        UpdateRemoveOptionText();
      }
    }

    /// <summary>
    /// The button text is reset on every call because it persists between selections. Groups with
    /// default values show Reset to default; the others show Remove group.
    /// </summary>
    private void UpdateRemoveOptionText()
    {
      if (SelectedItems.Count == 0)
        return;

      var groupName = SelectedItems[0].Tag as string;

      if (string.IsNullOrEmpty(groupName))
        return;

      if (_signalGroupProperties.NameHasDefaultValues(groupName))
      {
        DeleteBtn.Text = Strings.ResetToDefault;
        return;
      }

      DeleteBtn.Text = Strings.RemoveGroup;
    }

    /// <summary>
    /// Called when [delete].
    /// </summary>
    protected override void OnDelete()
    {
      if (SelectedItems.Count > 0)
      {
        var typeName = SelectedItems[0].Tag as string;

        if (!string.IsNullOrEmpty(typeName))
        {
          // The same call serves both button wordings. The list is rebuilt afterwards so it
          // reflects the store.
          _signalGroupProperties.RemoveName(typeName);
          PopulateListView();
        }
      }
    }

    /// <summary>
    /// Called when [add].
    /// </summary>
    protected override void OnAdd()
    {
      // New groups start from a fresh "EventGroup" store, created with
      // Constants.Settings.UserName, and an empty group name. The dialog also receives the
      // existing group names.
      SettingsProperties properties = new SettingsProperties("EventGroup", Constants.Settings.UserName);
      using (SignalGroupDialog dialog = new SignalGroupDialog(string.Empty, properties, _signalTypeProperties, _signalGroupProperties.GetNames()))
      {
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          _signalGroupProperties.ApplyCache(dialog.Properties);
          PopulateListView();
        }
      }
    }

    /// <summary>
    /// Called when [edit].
    /// </summary>
    protected override void OnEdit()
    {
      if (SelectedItems.Count == 0)
        return;

      var groupName = SelectedItems[0].Tag as string;

      if (string.IsNullOrEmpty(groupName))
        return;

      // Name must be set before GetCache, so that the dialog receives the selected group's values.
      _signalGroupProperties.Name = groupName;

      var properties = _signalGroupProperties.GetCache();

      using (SignalGroupDialog dialog = new SignalGroupDialog(groupName, properties, _signalTypeProperties, _signalGroupProperties.GetNames()))
      {
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          _signalGroupProperties.ApplyCache(dialog.Properties);
          PopulateListView();
        }
      }
    }

    #endregion Protected Methods
  }
}
