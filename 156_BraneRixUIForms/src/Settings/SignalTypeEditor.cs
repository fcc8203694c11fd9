/*
 * A settings page that lists signal types in list-view groups, one group for each part of the main
 * type before its first dot. GetGroups builds the groups, and GetListItemsByGroup then fills one
 * group at a time. Both walk the same sorted names and parse each one with SignalType.Parse, so
 * their grouping must stay in step. There are only add and remove buttons. Selecting a type that
 * has default values disables removal, and adding applies the dialog's properties back on OK and
 * rebuilds the list.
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
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
  public partial class SignalTypeEditor : BaseListViewSettingsPage
  {
    #region Private Fields

    /// <summary>
    /// Store read by first setting Name, so every value read follows the most recently set name.
    /// </summary>
    private SettingsProperties _signalTypeProperties;

    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SignalTypeEditor" /> class.
    /// </summary>
    public SignalTypeEditor(IApplication application, SettingsProperties signalTypeProperties)
    {
      InitializeComponent();
      _signalTypeProperties = signalTypeProperties;

      // A single column, showing each type's Name value.
      AddColumn(Strings.Signal_Type);
      EnableButtons(Strings.Add_Signal_Type, Strings.Remove_Signal_Type);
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
      get { return Strings.SignalTypes; }
    }

    /// <summary>
    /// Gets the image.
    /// </summary>
    /// <value>The image.</value>
    /// <value>The image.</value>
    public override Image Image
    {
      get { return Images.Line_Graph_32; }
    }

    #endregion Public Properties

    #region Protected Methods

    /// <summary>
    /// Gets the group.
    /// </summary>
    /// <returns></returns>
    protected override IEnumerable<ListViewGroup> GetGroups()
    {
      // Sorted names mean groups appear in the order of their first member. The Any check skips a
      // group already added in this pass.
      List<ListViewGroup> groups = new List<ListViewGroup>();
      string[] names = _signalTypeProperties.GetNames();
      System.Array.Sort(names);
      foreach (var name in names)
      {
        var type = SignalType.Parse(name);
        var groupName = GetTypeGroup(type.MainType);
        if (!groups.Any(g => g.Tag.Equals(groupName)))
        {
          ListViewGroup group = CreateGroup(type.MainType);
          if (group != null)
          {
            groups.Add(group);
          }
        }
      }
      return groups;
    }

    /// <summary>
    /// Gets the list items.
    /// </summary>
    /// <returns></returns>
    protected override IEnumerable<ListViewItem> GetListItemsByGroup(ListViewGroup group)
    {
      // Called once per group, so the full name list is parsed again for each group. Only names
      // whose prefix equals the group's Tag are kept.
      List<ListViewItem> list = new List<ListViewItem>();
      string[] names = _signalTypeProperties.GetNames();
      System.Array.Sort(names);
      foreach (var name in names)
      {
        var type = SignalType.Parse(name);
        var groupName = GetTypeGroup(type.MainType);
        if (groupName == group.Tag.ToString())
        {
          ListViewItem item = CreateItem(name, group);
          if (item != null)
          {
            list.Add(item);
          }
        }
      }
      return list;
    }

    /// <summary>
    /// Returns null when FindItemByTag already finds this name. The row text falls back to the type
    /// name when no Name value is stored.
    /// </summary>
    private ListViewItem CreateItem(string typeName, ListViewGroup group)
    {
      if (FindItemByTag(typeName) != null)
        return null;

      _signalTypeProperties.Name = typeName;
      return new ListViewItem(_signalTypeProperties.GetStringValue("Name", typeName))
      {
        Group = group,
        Tag = typeName
      };
    }

    /// <summary>
    /// Reuses a group that FindGroupByTag finds in the list view. Otherwise it creates a group
    /// whose header and Tag are both the prefix; the Tag is what items are matched against.
    /// </summary>
    private ListViewGroup CreateGroup(string mainType)
    {
      string groupName = GetTypeGroup(mainType);
      ListViewGroup group = FindGroupByTag(groupName);
      if (group != null)
        return group;

      group = new ListViewGroup(groupName);
      group.Tag = groupName;
      return group;
    }

    /// <summary>
    /// Takes the text before the first dot, so "Vitals.HR" gives "Vitals". A name without a dot, or
    /// one starting with a dot such as ".x" (index 0), is returned whole.
    /// </summary>
    private string GetTypeGroup(string mainType)
    {
      string result = mainType;
      int index = mainType.IndexOf(".");
      if (index > 0)
      {
        result = mainType.Substring(0, index);
      }
      return result;
    }

    /// <summary>
    /// Updates the controls.
    /// </summary>
    protected override void UpdateControls()
    {
      // Only the delete button is managed here, since this page has no edit button.
      bool enabled = SelectedItems.Count > 0;
      DeleteBtn.Enabled = enabled;
      if (enabled)
      {
        UpdateRemoveOptionText();
      }
    }

    /// <summary>
    /// Toggles Enabled rather than the button text: types that have default values cannot be
    /// removed from this page.
    /// </summary>
    private void UpdateRemoveOptionText()
    {
      if (SelectedItems.Count == 0)
        return;

      var typeName = SelectedItems[0].Tag as string;

      if (string.IsNullOrEmpty(typeName))
        return;

      if (_signalTypeProperties.NameHasDefaultValues(typeName))
      {
        DeleteBtn.Enabled = false;
        return;
      }

      DeleteBtn.Enabled = true;
    }
    /// <summary>
    /// Called when [remove].
    /// </summary>
    protected override void OnDelete()
    {
      if (SelectedItems.Count > 0)
      {
        var typeName = SelectedItems[0].Tag as string;

        if (!string.IsNullOrEmpty(typeName))
        {
          _signalTypeProperties.RemoveName(typeName);
          PopulateListView();
        }
      }
    }

    /// <summary>
    /// Called when [add].
    /// </summary>
    protected override void OnAdd()
    {
      // The dialog receives a fresh "SignalType" store created with Constants.Settings.UserName,
      // along with the existing type store. On OK, both groups and items are rebuilt.
      using (SignalTypeDialog dlg
        = new SignalTypeDialog(new SettingsProperties("SignalType", Constants.Settings.UserName),_signalTypeProperties))
      {
        if (dlg.ShowDialog(this) == DialogResult.OK)
        {
          _signalTypeProperties.ApplyCache(dlg.Properties);
          PopulateListView();
        }
      }
    }

    #endregion Protected Methods
  }
}
