/*
 * Read-only page that lists every loaded plugin in a details ListView grouped by plugin type. The
 * columns show name, supplier, version, licensing and status. PopulatePugins rebuilds the rows
 * from the workspace's plugin collection, keeping only names that contain the lower-cased search
 * text in _filter. The search box's TextChanged handler updates _filter and triggers that rebuild,
 * and InitializeSettings runs it once. Each row's Tag holds its plugin, which lets the Properties
 * button or a double-click open PluginPropertyDialog on the selected row. OnApply saves nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using SearchTextBox = BraneRix.UI.Forms.SearchBox;
using BraneRix.CommonStrings;
using BraneRix.UI.Core;
namespace BraneRix.UI.Forms.Settings
{
  public class PluginsOverviewPage : SettingsPage
  {
    #region Class Variables
    //Store the workspace
    private IWorkspace _workspace;

    private System.ComponentModel.IContainer components;
    private ListView _pluginsListView;
    private ColumnHeader _nameHeader;
    private ColumnHeader _versionHeader;
    private Button _propertiesButton;
    private ImageList _listViewImages;
    private SearchTextBox _searchTextBox;
    private ColumnHeader _statusHeader;
    private ColumnHeader _supplierHeader;
    private ColumnHeader _licensedHeader;

    /// <summary>
    /// Stores the filter key used for populating the plugins list
    /// </summary>
    private string _filter = string.Empty;
    #endregion

    /// <summary>
    /// Initializes a new instance of the class
    /// </summary>
    public PluginsOverviewPage(IWorkspace workspace)
    {
      InitializeComponent();

      //Set the workspace reference
      _workspace = workspace;
    }

    #region SettingsPage Overrides
    public override string Heading
    {
      get { return Strings.Plugins; }
    }

    public override Image Image
    {
      get { return Properties.Resources.View_Details_32_n_p; }
    }

    /// <summary>
    /// Nothing on this page is editable, so there is nothing to write back.
    /// </summary>
    public override async Task OnApply()
    {
    } 
    #endregion

    private void PopulatePugins()
    {
      // BeginUpdate and EndUpdate suppress repainting while every row is cleared and re-added.
      // Groups are not cleared, so groups created earlier stay in the Groups collection.
      _pluginsListView.BeginUpdate();
      _pluginsListView.Items.Clear();

      foreach (IPlugin plugin in _workspace.Application.Plugins.Items)
      {
        // An exception while building a row skips that plugin. Because Items.Add runs before the
        // cells are filled, a row added before the failure stays with only the cells filled so
        // far.
        try
        {
          if (!string.IsNullOrEmpty(_filter))
          {
            // The filter is already lower-case, so matching ignores case: search "EEG" gives
            // filter "eeg", which matches the name "Raw EEG Export" via "raw eeg export".
            if (!plugin.Name.ToLower().Contains(_filter))
              continue;
          }

          ListViewGroup typeGroup = FindOrCreateGroup(plugin.Type);
          ListViewItem item = _pluginsListView.Items.Add(plugin.Name);
          item.Group = typeGroup;

          // The supplier comes only from the BraneRix plugin interface; plugins that do not
          // implement it get an empty cell.
          item.SubItems.Add((plugin as BraneRix.ComponentModel.IPlugin)?.Supplier ?? string.Empty);
          // Cells are added in column order (supplier, version, licensed, status) after the name
          // cell set by Items.Add.
          item.SubItems.Add(plugin.Version.ToString());

          string licensedText = string.Empty;

          // NoneRequired (once NotAvailable) shows "Yes", the same as HasValidLicense (once Licensed). Only
          // LicenseIsInvalid (once Unlicensed) rows are greyed. Any
          // other value leaves the cell empty.
          switch (plugin.Licensing)
          {
            case LicensingStatus.NoneRequired:
              licensedText = Strings.Yes;
              break;
            case LicensingStatus.LicenseIsInvalid:
              licensedText = Strings.No;
              item.ForeColor = Color.Gray;
              break;
            case LicensingStatus.HasValidLicense:
              licensedText = Strings.Yes;
              break;
          }

          item.SubItems.Add(licensedText);

          item.SubItems.Add(GetStatusText(plugin.Status));

          item.ToolTipText = plugin.Description;

          item.Tag = plugin;
          // Image index 0 is the green check, 1 the red delete and 2 the warning image, as keyed
          // in InitializeComponent. The state image mirrors it.
          item.ImageIndex = GetStatusImageIndex(plugin.Status);
          item.StateImageIndex = item.ImageIndex;
        }
        catch
        {
          //If anything goes wrong, assume that something is incorrectly
          //attempting to access an object that does not implement it
          //so will just skip the item
        }
      }

      _pluginsListView.EndUpdate();
    }

    /// <summary>
    /// Groups are keyed by the enum name, so PluginType.Detector uses key "Detector". The group is
    /// created on first use with its display text and reused for every later plugin of that type.
    /// </summary>
    private ListViewGroup FindOrCreateGroup(PluginType pluginType)
    {
      string pluginTypeInternalName = pluginType.ToString();
      ListViewGroup typeGroup = _pluginsListView.Groups[pluginTypeInternalName];

      if (typeGroup == null)
      {
        typeGroup = _pluginsListView.Groups.Add(pluginTypeInternalName, GetGroupText(pluginType));
      }

      return typeGroup;
    }

    private string GetGroupText(PluginType pluginType)
    {
      // Any type not named in the switch falls back to the miscellaneous heading.
      string result = Strings.PluginTypeMisc;

      switch (pluginType)
      {
        case PluginType.FileFormat:
          result = Strings.PluginTypeFileFormat;
          break;
        case PluginType.Detector:
          result = Strings.PluginTypeDetector;
          break;
        case PluginType.Sheet:
          result = Strings.PluginTypeSheets;
          break;
        case PluginType.Report:
          result = Strings.PluginTypeReports;
          break;
        case PluginType.ReportPart:
          result = Strings.PluginTypeReportPart;
          break;
        case PluginType.ToolView:
          result = Strings.PluginTypeToolView;
          break;
        case PluginType.TaskWindow:
          result = Strings.PluginTypeTaskWindow;
          break;
        // (PropertyEditor: Lorvitor.ComponentModel.PluginType has no such type; the older enum's)
        case PluginType.DerivedSignal:
          result = Strings.PluginTypeDerivedSignal;
          break;
        case PluginType.Device:
          result = Strings.PluginTypeDevice;
          break;
        case PluginType.RecordingExport:
          result = Strings.PluginTypeRecordingExport;
          break;
        case PluginType.WorkflowTask:
          result = Strings.PluginTypeWorkflowTask;
          break;
        case PluginType.Tool:
          result = Strings.PluginTypeTool;
          break;
        case PluginType.DataExchange:
          result = Strings.DataExchange;
          break;
        case PluginType.Options:
          result = Strings.OptionsGroup;
          break;
        case PluginType.Parameters:
          result = BraneRix.CommonStrings.Strings.Parameters;
          break;
      }

      return result;
    }

    private void _searchTextBox_TextChanged(object sender, EventArgs e)
    {
      // Lower-casing here lets PopulatePugins compare against lower-cased names. Without a
      // workspace, only the filter is stored.
      _filter = _searchTextBox.Text.ToLower();
      if (_workspace != null)
        PopulatePugins();
    }

    private void _searchTextBox_ArrowKeyDownPressed(object sender, EventArgs e)
    {
      // Down arrow in the search box moves focus to the list, and selects the first row when none
      // is selected, so keyboard navigation can continue there.
      if(_pluginsListView.Items.Count > 0)
      {
        if(_pluginsListView.SelectedItems.Count > 0)
        {
          _pluginsListView.Focus();
        }
        else
        {
          _pluginsListView.Items[0].Selected = true;
          _pluginsListView.Focus();
        }
      }
    }

    private void _propertiesButton_Click(object sender, EventArgs e)
    {
      if(_pluginsListView.SelectedItems.Count > 0)
      {
        ShowPropertyDialog();
      }
    }

    private void ShowPropertyDialog()
    {
      // The list is single-select, so the first selected item is the only one. Both callers check
      // that a row is selected before calling.
      using (PluginPropertyDialog dlg = new PluginPropertyDialog(_pluginsListView.SelectedItems[0].Tag as IPlugin))
      {
        dlg.ShowDialog(this);
      }
    }

    private void _pluginsListView_DoubleClick(object sender, EventArgs e)
    {
      if (_pluginsListView.SelectedItems.Count > 0)
      {
        ShowPropertyDialog();
      }
    }

    /// <summary>
    /// Only LicenseFailed, LoadFailed and VersionIncompatibility get their own text; every other
    /// status reads as OK.
    /// </summary>
    internal static string GetStatusText(PluginStatus pluginStatus)
    {
      string statusMessage = Strings.PluginStatusOK;

      switch(pluginStatus)
      {
        case PluginStatus.LicenseFailed:
          statusMessage = Strings.PluginStatusNoLicense;
          break;
        case PluginStatus.LoadFailed:
          statusMessage = Strings.PluginStatusLoadFailed;
          break;
        case PluginStatus.VersionIncompatibility:
          statusMessage = Strings.PluginStatusVersionIncompatibility;
          break;
      }

      return statusMessage;
    }

    /// <summary>
    /// LicenseFailed and VersionIncompatibility share warning image 2, LoadFailed gets image 1, and
    /// every other status gets image 0.
    /// </summary>
    private static int GetStatusImageIndex(PluginStatus status)
    {
      int result = 0;

      switch (status)
      {
        case PluginStatus.LicenseFailed:
          result = 2;
          break;
        case PluginStatus.LoadFailed:
          result = 1;
          break;
        case PluginStatus.VersionIncompatibility:
          result = 2;
          break;
        default://assume it is ok
          result = 0;
          break;
      }
      return result;
    }

    public override int HelpID
    {
      get
      {
        return 1036;
      }
    }

    private void _pluginsListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Properties is enabled only while a row is selected, matching the check in its click
      // handler.
      _propertiesButton.Enabled = _pluginsListView.SelectedItems.Count > 0;
    }

    private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
    {
      // Cancelling the opening suppresses the menu when no row is selected.
      if (_pluginsListView.SelectedItems.Count <= 0)
        e.Cancel = true;
    }

    #region SettingsPage Overrides
    protected override async Task InitializeSettings()
    {
      //Get the application object from the workspace
      if (_workspace != null)
      {
        PopulatePugins();
      }
    }
    #endregion

    #region Disposal
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginsOverviewPage));
      this._pluginsListView = new System.Windows.Forms.ListView();
      this._nameHeader = new System.Windows.Forms.ColumnHeader();
      this._supplierHeader = new System.Windows.Forms.ColumnHeader();
      this._versionHeader = new System.Windows.Forms.ColumnHeader();
      this._licensedHeader = new System.Windows.Forms.ColumnHeader();
      this._statusHeader = new System.Windows.Forms.ColumnHeader();
      this._listViewImages = new System.Windows.Forms.ImageList(this.components);
      this._searchTextBox = new SearchTextBox();
      this._propertiesButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // _pluginsListView
      // 
      resources.ApplyResources(this._pluginsListView, "_pluginsListView");
      this._pluginsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameHeader,
            this._supplierHeader,
            this._versionHeader,
            this._licensedHeader,
            this._statusHeader});
      this._pluginsListView.FullRowSelect = true;
      this._pluginsListView.MultiSelect = false;
      this._pluginsListView.Name = "_pluginsListView";
      this._pluginsListView.ShowItemToolTips = true;
      this._pluginsListView.SmallImageList = this._listViewImages;
      this._pluginsListView.UseCompatibleStateImageBehavior = false;
      this._pluginsListView.View = System.Windows.Forms.View.Details;
      this._pluginsListView.SelectedIndexChanged += new System.EventHandler(this._pluginsListView_SelectedIndexChanged);
      this._pluginsListView.DoubleClick += new System.EventHandler(this._pluginsListView_DoubleClick);
      // 
      // _nameHeader
      // 
      resources.ApplyResources(this._nameHeader, "_nameHeader");
      // 
      // _supplierHeader
      // 
      resources.ApplyResources(this._supplierHeader, "_supplierHeader");
      // 
      // _versionHeader
      // 
      resources.ApplyResources(this._versionHeader, "_versionHeader");
      // 
      // _licensedHeader
      // 
      resources.ApplyResources(this._licensedHeader, "_licensedHeader");
      // 
      // _statusHeader
      // 
      resources.ApplyResources(this._statusHeader, "_statusHeader");
      // 
      // _listViewImages
      // 
      this._listViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_listViewImages.ImageStream")));
      this._listViewImages.TransparentColor = System.Drawing.Color.Transparent;
      this._listViewImages.Images.SetKeyName(0, "Green Checkmark 16 n p.png");
      this._listViewImages.Images.SetKeyName(1, "Red Delete 16 n p.png");
      this._listViewImages.Images.SetKeyName(2, "Alert or Warning 1 16 n p.png");
      // 
      // _searchTextBox
      // 
      resources.ApplyResources(this._searchTextBox, "_searchTextBox");
      this._searchTextBox.BackColor = System.Drawing.Color.Transparent;
      this._searchTextBox.Name = "_searchTextBox";
      this._searchTextBox.SearchTerm = "";
      this._searchTextBox.ArrowKeyDownPressed += new System.EventHandler(this._searchTextBox_ArrowKeyDownPressed);
      this._searchTextBox.TextChanged += new System.EventHandler(this._searchTextBox_TextChanged);
      // 
      // _propertiesButton
      // 
      resources.ApplyResources(this._propertiesButton, "_propertiesButton");
      this._propertiesButton.Image = global::BraneRix.UI.Forms.Properties.Resources.Properties_16_n_p;
      this._propertiesButton.Name = "_propertiesButton";
      this._propertiesButton.UseVisualStyleBackColor = true;
      this._propertiesButton.Click += new System.EventHandler(this._propertiesButton_Click);
      // 
      // PluginsOverviewPage
      // 
      this.Controls.Add(this._pluginsListView);
      this.Controls.Add(this._searchTextBox);
      this.Controls.Add(this._propertiesButton);
      this.Name = "PluginsOverviewPage";
      resources.ApplyResources(this, "$this");
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
