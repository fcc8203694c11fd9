/*
 * Lets the user pick a derived-signal plugin and set up the derived signals held by a shared
 * CustomDerivedSignalBridge. Load fills a grouped list of plugins. Each selection change stores
 * the plugin in _bridge.Plugin, loads that plugin's saved XML properties and the bridge's epoch
 * settings into _bridge.CustomDerivedSignals, and then rebuilds two tabs: the plugin's own edit
 * control and a property grid. OnApply checks the selection and inputs, commits the editor,
 * attaches the input signals, initializes each signal and saves the first signal's properties
 * under the plugin ID, which the selection handler reads back later.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.UI.Forms.Resources;
using Lorvitor.SystemUI;

namespace BraneRix.UI.Forms.Settings
{
  public class CustomDerivedSignalPage : WizardPage
  {
    /// <summary>
    /// Keyed by plugin name, so the list is filled in alphabetical order by name.
    /// </summary>
    SortedList<string, ICustomDerivedSignalPlugin> _plugins;
    CustomDerivedSignalBridge _bridge;
    /// <summary>
    /// True only while a list item is selected; the selection handler sets it and IsValid reports
    /// it.
    /// </summary>
    bool _isValid;
    /// <summary>
    /// Holds one XML property string per plugin, keyed by plugin ID, and supplies Powerbands to
    /// each plugin's edit control.
    /// </summary>
    IAppSettings _settings;

    public CustomDerivedSignalPage(IAppSettings settings, ICustomDerivedSignalsManager derivedSignalsManager, CustomDerivedSignalBridge bridge)
    {
      InitializeComponent();

      _bridge = bridge;
      _settings = settings;
      Title = Lorvitor.CommonStrings.Strings.DerivedType;
      Description = Lorvitor.CommonStrings.Strings.DerivedTypeDescription;
      _synchronizeToScoringEpochsCheckBox.Checked = bridge.SynchronizeToScoringEpochs;
      // Synchronizing with scoring epochs can't be changed while the bridge fixes the epoch size;
      // the box still shows the bridge's value.
      _synchronizeToScoringEpochsCheckBox.Enabled = !bridge.FixedEpochSize;

      _plugins = new SortedList<string, ICustomDerivedSignalPlugin>();
      foreach (ICustomDerivedSignalPlugin plugin in derivedSignalsManager.CustomDerivedSignals)
      {
        try
        {
          // Add throws on a duplicate name, and the bare catch swallows that, so the first plugin
          // registered under a name wins and later ones never appear.
          _plugins.Add(plugin.Name, plugin);
        }
        catch
        {
          //Ignore duplicates
        }
      }
    }

    public override bool CanRestoreDefaults
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// With restoreAll, a confirmed prompt resets the bridge and deletes the saved XML of every
    /// plugin. Otherwise only the current plugin is reset, and with no plugin selected nothing
    /// happens and no prompt is shown.
    /// </summary>
    public override void RestoreDefaults(bool restoreAll)
    {
      if (restoreAll)
      {
        if (MessageBoxEx.Show(this, Strings.RevertAllToDefault, Strings.RevertSettings, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
        {
          _bridge.RestoreAll();
          foreach (var plugin in _plugins.Values)
          {
            _settings.RemoveValue(plugin.ID);
          }
          // Rerunning the handler rebuilds the editor and grid; because the saved XML was just
          // removed, no old properties are reapplied.
          _availableDerivedSignalListBox_SelectedIndexChanged(this, EventArgs.Empty);
        }
      }
      else if(_bridge.Plugin != null && MessageBoxEx.Show(this, Strings.RevertToDefault, Strings.RevertSettings, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
      {
        _bridge.Restore(_bridge.Plugin.ID);
        _settings.RemoveValue(_bridge.Plugin.ID);
        _availableDerivedSignalListBox_SelectedIndexChanged(this, EventArgs.Empty);
      }
    }

    public override bool IsValid
    {
      get
      {
        return _isValid;
      }
    }

    public override string Text
    {
      get
      {
        return this.Title;
      }
    }

    /// <summary>
    /// The order matters: validation, then editor commit, then for each signal its epoch settings,
    /// its input and Initialize. Signal i is paired with InputSignals[i], so for source signals
    /// there must be at least as many inputs as derived signals.
    /// </summary>
    public override void OnApply()
    {
      if (_bridge.Plugin == null)
      {
        throw new Exception(Exceptions.SelectDerivedSignal);
      }

      if (_bridge.InputSignals.Length == 0)
      {
        throw new Exception(Exceptions.SelectInputSignal);
      }

      if (_bridge.CustomDerivedSignals.Length > 0)
      {
        ApplyControl();
        int i = 0;
        foreach(ISignal signal in _bridge.CustomDerivedSignals)
        {
          var sourceSignal = signal as ISourceSignal;
          if (_bridge.EpochSize.TotalSeconds > 0)
          {
            var epochSignal = signal as IEpochSignal;
            // Epoch duration is forced onto signals here only when the size is positive and fixed.
            if (epochSignal != null && _bridge.FixedEpochSize)
            {
              epochSignal.EpochDuration = _bridge.EpochSize;
              epochSignal.SynchronizeToScoring = _bridge.SynchronizeToScoringEpochs;
            }
          }

          if (sourceSignal != null)
          {
            sourceSignal.Add(_bridge.InputSignals[i]);            
          }

          var customDerivedSignal = signal as ICustomDerivedSignal;
          if (customDerivedSignal != null)
          {
            try
            {
              // A false result throws a SettingsException, which the catch below then rewraps. On
              // any failure only the current signal's inputs are cleared; signals handled earlier
              // in the loop keep theirs.
              if (!customDerivedSignal.Initialize())
                throw new SettingsException(Exceptions.DerivedSignalInitializationFailed,this,null);
            }
            catch (Exception e)
            {
              if (sourceSignal != null)
              {
                sourceSignal.Clear();
              }
              throw new SettingsException(e.Message,this,e);
            }
          }
          i++;
        }
      }


      // Only the first signal's properties are saved; the selection handler later applies this XML
      // to every signal.
      if ((_bridge.Plugin != null) && (_bridge.CustomDerivedSignals.Length>0) && _bridge.CustomDerivedSignals[0] is ICustomDerivedSignal)
      {
        PropertyBag properties = ((ICustomDerivedSignal)_bridge.CustomDerivedSignals[0]).Properties;
        _settings.SetStringValue(_bridge.Plugin.ID, properties.ToXml());
      }
    }

    public override void OnCancel()
    {
    }

    /// <summary>
    /// Forces the first item to be selected when nothing is, then runs the handler explicitly so
    /// the bridge and tabs match the selection even if it didn't change.
    /// </summary>
    public override void OnSetActive()
    {
      if (_availabeDerivedSignalListBox.Items.Count > 0 && _availabeDerivedSignalListBox.SelectedIndices.Count < 1)
      {
        _availabeDerivedSignalListBox.Items[0].Selected = true;
      }
      _availableDerivedSignalListBox_SelectedIndexChanged(this, EventArgs.Empty);
    }

    private void DerivedSignalPage_Load(object sender, EventArgs e)
    {
      PopulateDerivedSignalPlugins();
    }


    /// <summary>
    /// Lists only plugins whose DerivedType the bridge accepts. It preselects the plugin with ID
    /// "BraneRix.MeanSignal" if it is shown, otherwise the first item, and scrolls the selection
    /// into view.
    /// </summary>
    private void PopulateDerivedSignalPlugins()
    {
      _availabeDerivedSignalListBox.Items.Clear();
      _availabeDerivedSignalListBox.Groups.Clear();
      CreateGroups();

      ListViewItem meanSignalListViewItem = null;

      foreach (KeyValuePair<string, ICustomDerivedSignalPlugin> item in _plugins)
      {
        if (_bridge.HasDerivedType(item.Value.DerivedType))
        {
          // The groups were already created from every plugin's category, so this usually finds
          // one; categories of filtered-out plugins remain as empty groups.
          ListViewGroup listViewGroup = FindOrCreateGroup(item.Value.Category);
          ListViewItem listViewItem = _availabeDerivedSignalListBox.Items.Add(item.Key);
          listViewItem.Tag = item.Value;
          listViewItem.Group = listViewGroup;
          if (item.Value.ID == "BraneRix.MeanSignal")
          {
            meanSignalListViewItem = listViewItem;
          }
        }
      }

      if (meanSignalListViewItem != null)
      {
        meanSignalListViewItem.Selected = true;
      }
      else
      {
        if (_availabeDerivedSignalListBox.Items.Count > 0)
        {
          _availabeDerivedSignalListBox.Items[0].Selected = true;
        }
      }

      if (_availabeDerivedSignalListBox.SelectedIndices.Count > 0)
      {
        _availabeDerivedSignalListBox.EnsureVisible(_availabeDerivedSignalListBox.SelectedIndices[0]);
      }
    }

    /// <summary>
    /// Gathers each distinct category once and adds the groups in sorted order, with the category
    /// used as both key and header.
    /// </summary>
    private void CreateGroups()
    {
      List<string> groupNames = new List<string>();
      foreach (KeyValuePair<string, ICustomDerivedSignalPlugin> item in _plugins)
      {
        string category = item.Value.Category;
        if (!groupNames.Contains(category))
        {
          groupNames.Add(category);
        }
      }
      groupNames.Sort();
      foreach (string groupName in groupNames)
      {
        _availabeDerivedSignalListBox.Groups.Add(new ListViewGroup(groupName, groupName));
      }
    }

    private ListViewGroup FindOrCreateGroup(string groupName)
    {
      // The string indexer looks up by key and returns null when no group matches, which triggers
      // the add below.
      ListViewGroup listViewGroup = _availabeDerivedSignalListBox.Groups[groupName];
      if (listViewGroup == null)
      {
        listViewGroup = _availabeDerivedSignalListBox.Groups.Add(groupName, groupName);
      }
      return listViewGroup;
    }

    /// <summary>
    /// Drives the page: it ties the selection to _bridge.Plugin and to IsValid, loads saved and
    /// epoch settings into the signals, and shows or hides the two tabs to suit the plugin.
    /// </summary>
    private void _availableDerivedSignalListBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_availabeDerivedSignalListBox.SelectedItems.Count > 0)
      {
        ICustomDerivedSignalPlugin plugin = _availabeDerivedSignalListBox.SelectedItems[0].Tag as ICustomDerivedSignalPlugin;
        _bridge.Plugin = plugin;
        _isValid = true;

        if (_bridge.Plugin != null)
        {
          //saved properties are applied here
          string pluginSavedProperties = _settings.GetStringValue(_bridge.Plugin.ID, string.Empty);
          if (!string.IsNullOrEmpty(pluginSavedProperties))
          {
            try
            {
              PropertyBag properties = new PropertyBag();
              properties.ReadXml(pluginSavedProperties);
              foreach (var ds in _bridge.CustomDerivedSignals)
              {
                var customDerivedSignal = ds as ICustomDerivedSignal;
                // One PropertyBag instance is assigned to every derived signal. This is skipped
                // when the bridge reports a cached ID for the plugin, and XML errors are ignored.
                if ((customDerivedSignal != null) && (!_bridge.HasCachedID(_bridge.Plugin.ID)))
                  customDerivedSignal.Properties = properties;
              }
            }
            catch
            {
              // Should not break the program if there was a problem reading back the stored properties
            }
          }            
        }

        //place the epoch params from bridge inside the signal
        if (_bridge.EpochSize.TotalSeconds > 0)
        {
          // Unlike OnApply, this copies the epoch settings whenever the size is positive, even
          // when it isn't fixed.
          foreach (var derivedSignal in _bridge.CustomDerivedSignals)
          {
            var epochSignal = derivedSignal as IEpochSignal;
            if (epochSignal != null)
            {
              epochSignal.EpochDuration = _bridge.EpochSize;
              epochSignal.SynchronizeToScoring = _bridge.SynchronizeToScoringEpochs;
            }
          }            
        }
        // A new edit control is created on each selection.
        Control plugInControl = _bridge.Plugin.CreateEditControl(_settings.Powerbands);

        if (plugInControl != null && plugInControl is IDerivedSignalEditor)
        {
          IDerivedSignalEditor derivedSignalEditor = (IDerivedSignalEditor)plugInControl;
          derivedSignalEditor.DerivedSignals = _bridge.CustomDerivedSignals;
          derivedSignalEditor.InputSignals = _bridge.InputSignals;
          derivedSignalEditor.EpochDuration = _bridge.EpochSize;
          derivedSignalEditor.IsFixedEpochDuration = _bridge.FixedEpochSize;

          plugInControl.Dock = DockStyle.Fill;

          // Only the first Fill-docked control is disposed and removed, so the new editor replaces
          // the previous one.
          Control existing = null;
          foreach (Control control in _propertiesPage.Controls)
          {
            if (control.Dock == DockStyle.Fill && control != null)
            {
              control.Dispose();
              existing = control;
              break;
            }
          }
          if (existing != null)
          {
            _propertiesPage.Controls.Remove(existing);
          }
          _propertiesPage.Controls.Add(plugInControl);

          // A tab removed for an earlier plugin without an editor is reinserted first and then
          // selected.
          if (!_tabConrol.TabPages.Contains(_propertiesPage))
          {
            _tabConrol.TabPages.Insert(0, _propertiesPage);
          }
          _tabConrol.SelectedIndex = 0;
          _tabConrol.Focus();
        }
        else
        {
          _tabConrol.TabPages.Remove(_propertiesPage);
        }

        // The grid receives all derived signals at once, so an edit applies to each of them.
        if (_bridge.Plugin.HasAdvancedProperties)
        {
          if (!_tabConrol.Contains(_advancedPage))
          {
            _tabConrol.TabPages.Add(_advancedPage);
          }
          List<object> selectedObjects = new List<object>();
          foreach(var derivedSignal in _bridge.CustomDerivedSignals)
          {
            selectedObjects.Add(derivedSignal);
          }
          _derivedSignalProperties.SelectedObjects = selectedObjects.ToArray();
        }
        else
        {
          _tabConrol.TabPages.Remove(_advancedPage);
        }
      }
      else
      {
        // With nothing selected the page becomes invalid and the grid is cleared, but the tabs are
        // left as they were.
        _bridge.Plugin = null;
        _isValid = false;
        _derivedSignalProperties.SelectedObject = null;
      }

      RaiseStatusChanged();
    }

    private void _derivedSignalProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // While the epoch size is fixed, an EpochDuration typed into the grid is overwritten with
      // the bridge's value; Refresh then shows the restored value.
      if (_bridge.FixedEpochSize && e.ChangedItem.PropertyDescriptor.Name == "EpochDuration")
      {
        foreach(var derivedSignal in _bridge.CustomDerivedSignals)
        {
          var ds = derivedSignal as IEpochSignal;
          if (ds != null)
          {
            ds.EpochDuration = _bridge.EpochSize;
            ds.SynchronizeToScoring = _synchronizeToScoringEpochsCheckBox.Checked;
          }
        }
      }

      _derivedSignalProperties.Refresh();
    }

    /// <summary>
    /// The editor is reinitialized each time its tab is selected, so it picks up changes made on
    /// the other tab.
    /// </summary>
    private void _tabConrol_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_tabConrol.SelectedTab == _propertiesPage)
      {
        foreach (Control control in _propertiesPage.Controls)
        {
          if (control is IDerivedSignalEditor)
          {
            IDerivedSignalEditor derivedSignalEditor = (IDerivedSignalEditor)control;
            derivedSignalEditor.Initialize();
          }
        }
      }
    }
    /// <summary>
    /// Edits are committed only when the properties tab is the selected tab during OnApply; with
    /// the advanced tab showing, the editor's edits are not applied.
    /// </summary>
    private void ApplyControl()
    {
      if (_tabConrol.SelectedTab == _propertiesPage)
      {
        foreach (Control control in _propertiesPage.Controls)
        {
          if (control is IDerivedSignalEditor)
          {
            IDerivedSignalEditor derivedSignalEditor = (IDerivedSignalEditor)control;
            derivedSignalEditor.Apply();
          }
        }
      }
    }

    /// <summary>
    /// Keeps the bridge and every epoch signal in step with the checkbox.
    /// </summary>
    private void _synchronizeToScoringEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      //set the synchronize property on our bridge object
      _bridge.SynchronizeToScoringEpochs = _synchronizeToScoringEpochsCheckBox.Checked;
      //set the synchronize property of the derived signals
      foreach (var derivedSignal in _bridge.CustomDerivedSignals)
      {
        var epochSignal = derivedSignal as IEpochSignal;
        if (epochSignal != null)
        {
          epochSignal.SynchronizeToScoring = _synchronizeToScoringEpochsCheckBox.Checked;
        }
      }
    }

    #region Designer Code
    
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Besides the layout, this wires the Load, list selection, grid edit, tab change and checkbox
    /// handlers that drive the page.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomDerivedSignalPage));
            this._availabeDerivedSignalListBox = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._derivedSignalProperties = new System.Windows.Forms.PropertyGrid();
            this._tabConrol = new System.Windows.Forms.TabControl();
            this._propertiesPage = new System.Windows.Forms.TabPage();
            this._advancedPage = new System.Windows.Forms.TabPage();
            this._synchronizeToScoringEpochsCheckBox = new System.Windows.Forms.CheckBox();
            this._tabConrol.SuspendLayout();
            this._advancedPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // _availabeDerivedSignalListBox
            // 
            resources.ApplyResources(this._availabeDerivedSignalListBox, "_availabeDerivedSignalListBox");
            this._availabeDerivedSignalListBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._availabeDerivedSignalListBox.FullRowSelect = true;
            this._availabeDerivedSignalListBox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._availabeDerivedSignalListBox.HideSelection = false;
            this._availabeDerivedSignalListBox.MultiSelect = false;
            this._availabeDerivedSignalListBox.Name = "_availabeDerivedSignalListBox";
            this._availabeDerivedSignalListBox.UseCompatibleStateImageBehavior = false;
            this._availabeDerivedSignalListBox.View = System.Windows.Forms.View.Details;
            this._availabeDerivedSignalListBox.SelectedIndexChanged += new System.EventHandler(this._availableDerivedSignalListBox_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // _derivedSignalProperties
            // 
            resources.ApplyResources(this._derivedSignalProperties, "_derivedSignalProperties");
            this._derivedSignalProperties.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._derivedSignalProperties.HelpBackColor = System.Drawing.SystemColors.ControlLightLight;
            this._derivedSignalProperties.Name = "_derivedSignalProperties";
            this._derivedSignalProperties.ToolbarVisible = false;
            this._derivedSignalProperties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this._derivedSignalProperties_PropertyValueChanged);
            // 
            // _tabConrol
            // 
            resources.ApplyResources(this._tabConrol, "_tabConrol");
            this._tabConrol.Controls.Add(this._propertiesPage);
            this._tabConrol.Controls.Add(this._advancedPage);
            this._tabConrol.Name = "_tabConrol";
            this._tabConrol.SelectedIndex = 0;
            this._tabConrol.SelectedIndexChanged += new System.EventHandler(this._tabConrol_SelectedIndexChanged);
            // 
            // _propertiesPage
            // 
            resources.ApplyResources(this._propertiesPage, "_propertiesPage");
            this._propertiesPage.Name = "_propertiesPage";
            this._propertiesPage.UseVisualStyleBackColor = true;
            // 
            // _advancedPage
            // 
            this._advancedPage.Controls.Add(this._derivedSignalProperties);
            resources.ApplyResources(this._advancedPage, "_advancedPage");
            this._advancedPage.Name = "_advancedPage";
            this._advancedPage.UseVisualStyleBackColor = true;
            // 
            // _synchronizeToScoringEpochsCheckBox
            // 
            resources.ApplyResources(this._synchronizeToScoringEpochsCheckBox, "_synchronizeToScoringEpochsCheckBox");
            this._synchronizeToScoringEpochsCheckBox.Name = "_synchronizeToScoringEpochsCheckBox";
            this._synchronizeToScoringEpochsCheckBox.UseVisualStyleBackColor = true;
            this._synchronizeToScoringEpochsCheckBox.CheckedChanged += new System.EventHandler(this._synchronizeToScoringEpochsCheckBox_CheckedChanged);
            // 
            // CustomDerivedSignalPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._synchronizeToScoringEpochsCheckBox);
            this.Controls.Add(this._tabConrol);
            this.Controls.Add(this._availabeDerivedSignalListBox);
            this.Name = "CustomDerivedSignalPage";
            this.Load += new System.EventHandler(this.DerivedSignalPage_Load);
            this._tabConrol.ResumeLayout(false);
            this._advancedPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private System.ComponentModel.IContainer components;
    private ListView _availabeDerivedSignalListBox;
    private ColumnHeader columnHeader1;
    private PropertyGrid _derivedSignalProperties;
    private TabControl _tabConrol;
    private TabPage _propertiesPage;
    private TabPage _advancedPage;
    private CheckBox _synchronizeToScoringEpochsCheckBox;
  }
}
