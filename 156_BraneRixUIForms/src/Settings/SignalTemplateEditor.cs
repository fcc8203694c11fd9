/*
 * A settings page that lists signal templates with their label, main signal type, unit and axis
 * limits. These are read from a template store whose Name is set before each group of reads. Add
 * opens SignalTemplateDialog on a new store and passes the main types parsed from the signal-type
 * store plus the existing template names. Edit opens the dialog on a cached copy of the selected
 * template without those lists. On OK, both paths apply the dialog's properties back and rebuild
 * the list. Delete removes the selected template, and the delete button reads Reset to default for
 * templates that have default values.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Dialogs;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.UI.Forms.Settings
{
  public partial class SignalTemplateEditor : BaseListViewSettingsPage
  {
    #region Private Fields

    private readonly IApplication _application;
    /// <summary>
    /// Read only by GetMainTypes, to offer main types when a template is added.
    /// </summary>
    private readonly SettingsProperties _signalTypeProperties;
    private readonly SettingsProperties _signalTemplateProperties;

    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SignalTemplateEditor" /> class.
    /// </summary>
    /// <param name="application">The model view.</param>
    public SignalTemplateEditor(IApplication application, SettingsProperties signalTypeProperties, SettingsProperties signalTemplateProperties)
    {
      InitializeComponent();

      _application = application;
      _signalTypeProperties = signalTypeProperties;
      _signalTemplateProperties = signalTemplateProperties;

      AddColumn(Strings.Label, 207);
      AddColumn(Strings.Signal_Type__Main_, 200);
      AddColumn(Strings.Unit, 100);
      AddColumn(Strings.Axis_Low, 100);
      AddColumn(Strings.Axis_High, 100);
      EnableButtons(Strings.Add___, Strings.Edit___, Strings.Remove);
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
      get { return Strings.SignalTemplate; }
    }

    /// <summary>
    /// Gets the image.
    /// </summary>
    /// <value>The image.</value>
    /// <value>The image.</value>
    public override Image Image
    {
      get { return Images.View_Details_32; }
    }

    #endregion Public Properties

    #region Protected Methods

    /// <summary>
    /// Gets the list items.
    /// </summary>
    /// <returns></returns>
    protected override IEnumerable<ListViewItem> GetListItems()
    {
      List<ListViewItem> list = new List<ListViewItem>();
      // Rows follow sorted template names, which are the tags, not the displayed labels.
      string[] signalTemplates = _signalTemplateProperties.GetNames();
      System.Array.Sort(signalTemplates);
      foreach (var templateName in signalTemplates)
      {
        ListViewItem item = CreateItem(templateName);
        if (item != null)
        {
          list.Add(item);
        }
      }
      return list;
    }

    /// <summary>
    /// Returns null when FindItemByTag already finds this name. Label and Type both fall back to
    /// the template name, and Unit falls back to empty. NaN is the default for the axis limits, so
    /// a missing limit shows as a blank cell. A stored limit is formatted with the current culture,
    /// so 0.5 may appear as "0,5".
    /// </summary>
    private ListViewItem CreateItem(string templateName)
    {
      if (FindItemByTag(templateName) != null)
        return null;

      _signalTemplateProperties.Name = templateName;

      var label = _signalTemplateProperties.GetStringValue("Label", templateName);
      var type = _signalTemplateProperties.GetStringValue("Type", templateName);
      var unit = _signalTemplateProperties.GetStringValue("Unit", string.Empty);
      var axisLow = _signalTemplateProperties.GetDoubleValue("AxisLow", double.NaN);
      var axisHigh = _signalTemplateProperties.GetDoubleValue("AxisHigh", double.NaN);

      return new ListViewItem(label)
      {
        SubItems =
        {
                    type,
                    unit,
                    double.IsNaN(axisLow) ? string.Empty:axisLow.ToString(),
                    double.IsNaN(axisHigh) ? string.Empty:axisHigh.ToString()
                },
        Tag = templateName
      };
    }

    /// <summary>
    /// Updates the controls.
    /// </summary>
    protected override void UpdateControls()
    {
      // Edit and delete need a selection. Only the first selected item is acted on.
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
    /// The text is set on every call because it persists between selections. Templates with default
    /// values show Reset to default; the others show Remove.
    /// </summary>
    private void UpdateRemoveOptionText()
    {
      if (SelectedItems.Count == 0)
        return;

      var templateName = SelectedItems[0].Tag as string;

      if (string.IsNullOrEmpty(templateName))
        return;

      if (_signalTemplateProperties.NameHasDefaultValues(templateName))
      {
        DeleteBtn.Text = Strings.ResetToDefault;
        return;
      }

      DeleteBtn.Text = Strings.Remove;
    }

    /// <summary>
    /// Called when [delete].
    /// </summary>
    protected override void OnDelete()
    {
      if (SelectedItems.Count <= 0)
        return;

      var templateName = SelectedItems[0].Tag as string;

      if (string.IsNullOrEmpty(templateName))
        return;

      // The same call serves both button wordings. The list is rebuilt afterwards so it reflects
      // the store.
      _signalTemplateProperties.RemoveName(templateName);
      PopulateListView();
    }

    /// <summary>
    /// Called when [add].
    /// </summary>
    protected override void OnAdd()
    {
      // New templates start from a fresh "SignalTemplate" store created with
      // Constants.Settings.UserName. The main-type and template-name lists are passed only here;
      // editing passes null for both.
      using (var dlg = new SignalTemplateDialog(new SettingsProperties("SignalTemplate", Constants.Settings.UserName),
          string.Empty, isNew: true, mainTypes: GetMainTypes(), templateNames: _signalTemplateProperties.GetNames()))
      {
        if (dlg.ShowDialog(this) != DialogResult.OK)
          return;

        _signalTemplateProperties.ApplyCache(dlg.Properties);
        PopulateListView();
      }
    }

    /// <summary>
    /// Parses each signal-type name, drops names for which Parse returns null, and keeps the main
    /// type of the rest. Repeats are kept, so two types sharing a main type both contribute it.
    /// </summary>
    private string[] GetMainTypes()
    {
      return _signalTypeProperties.GetNames().Select(fullType => Lorvitor.ComponentModel.SignalType.Parse(fullType)).Where(t => t != null).Select(t => t.MainType).ToArray();
    }

    /// <summary>
    /// Called when [edit].
    /// </summary>
    protected override void OnEdit()
    {
      if (SelectedItems.Count == 0)
        return;

      var templateName = SelectedItems[0].Tag as string;

      if (string.IsNullOrEmpty(templateName))
        return;

      // Name must be set before GetCache, so that the dialog edits the selected template's values.
      _signalTemplateProperties.Name = templateName;

      using (var dlg = new SignalTemplateDialog(_signalTemplateProperties.GetCache(), templateName, isNew: false, mainTypes: null, templateNames: null))
      {
        if (dlg.ShowDialog(this) != DialogResult.OK)
          return;

        _signalTemplateProperties.ApplyCache(dlg.Properties);
        PopulateListView();
      }
    }

    #endregion Protected Methods
  }
}
