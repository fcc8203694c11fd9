/*
 * Wizard page that picks a derived-signal plugin and edits the derived signals held by a
 * DerivedSignalBridge. Plugins come from the workspace and are listed by name under category
 * groups. Each selection change rebuilds the editor tabs around the chosen plugin. The bridge
 * carries the selected plugin, input and derived signals, and epoch settings, and every handler
 * reads and writes it. OnApply pushes editor values, pairs derived signals with inputs,
 * re-initialises them, and saves the first signal's properties as XML under the plugin ID; the
 * selection handler later reads that XML back as the starting properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

using BraneRix.UI.Forms.Resources;

namespace BraneRix.UI.Forms.Settings
{
	public class DerivedSignalPage : WizardPage
	{
		/// <summary>
		/// Plugins keyed and sorted by display name, so the list shows them alphabetically.
		/// </summary>
		private SortedList<string, IDerivedSignalPlugin> _plugins;
		private DerivedSignalBridge _bridge;
		private bool _isValid;
		private IWorkspace _workspace;

		public DerivedSignalPage(IWorkspace workspace, DerivedSignalBridge bridge)
		{
			InitializeComponent();
			_bridge = bridge;
			_workspace = workspace;
			Title = Strings.DerivedType;
			Description = Strings.DerivedTypeDescription;

			_synchronizeToScoringEpochsCheckBox.Checked = bridge.SynchronizeToScoringEpochs;
			// With a fixed epoch size the checkbox is read-only, but it still shows the bridge's
			// synchronisation setting.
			_synchronizeToScoringEpochsCheckBox.Enabled = !bridge.FixedEpochSize;
			_plugins = new SortedList<string, IDerivedSignalPlugin>();
			foreach (var dp in workspace.DerivedSignals.DerivedSignals)
			{
				try
				{
					// Add throws on a duplicate name and the exception is swallowed, so the first
					// plugin with a given name is kept.
					_plugins.Add(dp.Name, dp);
				}
				catch { }
			}
		}

		public override bool CanRestoreDefaults
		{
			get { return true; }
		}

		public override void RestoreDefaults(bool restoreAll)
		{
			if (restoreAll)
			{
				if (MessageBox.Show(this, Strings.RevertAllToDefault, Strings.RevertSettings, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Besides resetting the bridge, the saved XML defaults of every plugin are
					// deleted, and the selection handler is re-run so the editors show the
					// restored values.
					_bridge.RestoreAll();
					foreach (var d in _plugins.Values)
						_workspace.Application.Settings.RemoveValue(d.ID);
					_availabeDerivedSignalListBox_SelectedIndexChanged(this, EventArgs.Empty);
				}
			}
			else
			{
				// Only the selected plugin is reset; with no plugin selected, no confirmation is
				// shown.
				if (_bridge.Plugin != null &&
					MessageBox.Show(this, Strings.RevertToDefault, Strings.RevertSettings, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					_bridge.Restore(_bridge.Plugin.ID);
					_workspace.Application.Settings.RemoveValue(_bridge.Plugin.ID);
					_availabeDerivedSignalListBox_SelectedIndexChanged(this, EventArgs.Empty);
				}
			}
		}

		public override bool IsValid
		{
			get { return _isValid; }
		}

		public override string Text
		{
			get { return Title; }
		}

		public override void OnApply()
		{
			// Checks.
			if (_bridge.Plugin == null)
				throw new Exception(Exceptions.SelectDerivedSignal);

			if (_bridge.InputSignals.Length == 0)
				throw new Exception(Exceptions.SelectInputSignal);

			if (_bridge.DerivedSignals.Length > 0)
			{
				// Editor values are pushed into the signals only when the properties tab is the
				// one showing.
				ApplyControl();
				int index = 0;
				foreach (var pd in _bridge.DerivedSignals)
				{
					var derivedStore = pd as ISourceSignal;

					// Epoch settings are forced onto the signals only when both a positive epoch
					// size and a fixed epoch size apply.
					if (_bridge.EpochSize.TotalSeconds > 0)
					{
						var ep = pd as IEpochSignal;
						if (ep != null)
						{
							if (_bridge.FixedEpochSize)
							{
								ep.EpochDuration = _bridge.EpochSize;
								ep.SynchronizeToScoring = _bridge.SynchronizeToScoringEpochs;
							}
						}
					}

					// The i-th derived signal takes the i-th input signal, so InputSignals needs
					// at least as many entries as DerivedSignals.
					if (derivedStore != null)
						derivedStore.Add(_bridge.InputSignals[index]);

					// Initialize derived signal again to make sure that we have the lastest signal values.
					var ds = pd as IDerivedSignal;
					if (ds != null)
					{
						try
						{
							// A false result is turned into an exception inside the try, so both
							// failure paths clear the store and surface as a SettingsException
							// carrying the message.
							if (!ds.Initialize())
								throw new SettingsException(Exceptions.DerivedSignalInitializationFailed, this, null);
						}
						catch (Exception ex)
						{
							if (derivedStore != null)
								derivedStore.Clear();
							throw new SettingsException(ex.Message, this, ex);

						}
					}
					index++;
				}
			}

			if (_bridge.Plugin != null)
			{
				if (_bridge.DerivedSignals.Length > 0 && _bridge.DerivedSignals[0] is IDerivedSignal)
				{
					PropertyBag properties = ((IDerivedSignal)_bridge.DerivedSignals[0]).Properties;
					// Only the first derived signal's properties are stored; they become the
					// defaults the next time this plugin is selected.
					_workspace.Application.Settings.SetStringValue(_bridge.Plugin.ID, properties.ToXml());
				}
			}

		}

		public override void OnCancel()
		{
		}

		public override void OnSetActive()
		{
			// Makes sure something is selected, then runs the handler explicitly so the tabs match
			// the selection even if no selection event fires.
			if (_availabeDerivedSignalListBox.Items.Count > 0 &&
				_availabeDerivedSignalListBox.SelectedIndices.Count < 1)
			{
				_availabeDerivedSignalListBox.Items[0].Selected = true;
			}

			_availabeDerivedSignalListBox_SelectedIndexChanged(this, EventArgs.Empty);
		}

		private void DerivedSignalPage_Load(object sender, EventArgs e)
		{
			PopulateDerivedSignalPlugins();
		}

		private void PopulateDerivedSignalPlugins()
		{
			_availabeDerivedSignalListBox.Items.Clear();
			_availabeDerivedSignalListBox.Groups.Clear();
			CreateGroups();

			ListViewItem lvi = null;
			foreach (KeyValuePair<string, IDerivedSignalPlugin> item in _plugins)
			{
				// Only plugins whose derived type the bridge accepts are listed, but CreateGroups
				// makes a group for every plugin's category.
				if (_bridge.HasDerivedType(item.Value.DerivedType))
				{
					var plugin = item.Value as IDerivedSignalPlugin;
					var group = FindOrCreateGroup(plugin.Category);
					var n = _availabeDerivedSignalListBox.Items.Add(item.Key);
					n.Tag = item.Value;
					n.Group = group;
					// The plugin with this ID is preselected when listed; otherwise the first item
					// is.
					if (plugin.ID == "BraneRix.MeanSignal")
						lvi = n;
				}
			}
			if (lvi != null)
				lvi.Selected = true;
			else
				if (_availabeDerivedSignalListBox.Items.Count > 0)
					_availabeDerivedSignalListBox.Items[0].Selected = true;

			if (_availabeDerivedSignalListBox.SelectedIndices.Count > 0)
				_availabeDerivedSignalListBox.EnsureVisible(_availabeDerivedSignalListBox.SelectedIndices[0]);
		}

		private void CreateGroups()
		{
			List<string> group = new List<string>();
			foreach (KeyValuePair<string, IDerivedSignalPlugin> item in _plugins)
			{
				string category = item.Value.Category;
				if (!group.Contains(category))
					group.Add(category);
			}

			// Group headers follow the alphabetical order of category names.
			group.Sort();

			foreach (string s in group)
				_availabeDerivedSignalListBox.Groups.Add(new ListViewGroup(s, s));
		}

		private ListViewGroup FindOrCreateGroup(string groupName)
		{
			// Groups are looked up by key, which is the category name; a missing group is created
			// on demand.
			ListViewGroup group = _availabeDerivedSignalListBox.Groups[groupName];
			if (group == null)
				group = _availabeDerivedSignalListBox.Groups.Add(groupName, groupName);
			return group;
		}

		/// <summary>
		/// Rebuilds the page for the current selection: it applies saved defaults, epoch settings
		/// and the plugin's edit control, and shows or hides the properties and advanced tabs.
		/// </summary>
		private void _availabeDerivedSignalListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_availabeDerivedSignalListBox.SelectedItems.Count > 0)
			{
				_bridge.Plugin = _availabeDerivedSignalListBox.SelectedItems[0].Tag as IDerivedSignalPlugin;
				_isValid = true;

				if (_bridge.Plugin != null)
				{
					// Get default properties.
					String s = _workspace.Application.Settings.GetStringValue(_bridge.Plugin.ID, string.Empty);
					if (!String.IsNullOrEmpty(s))
					{
						try
						{
							PropertyBag p = new PropertyBag();
							p.ReadXml(s);
							foreach (ISignal i in _bridge.DerivedSignals)
							{
								var ds = i as IDerivedSignal;
								// Saved XML defaults are skipped once the bridge holds a cached
								// entry for this plugin; unreadable XML is ignored and leaves the
								// current properties in place.
								if (ds != null && !_bridge.HasCachedID(_bridge.Plugin.ID))
									ds.Properties = p;
							}
						}
						catch { }
					}
				}

				if (_bridge.EpochSize.TotalSeconds > 0)
				{
					foreach (var s in _bridge.DerivedSignals)
					{
						var ep = s as IEpochSignal;
						if (ep != null)
						{
							ep.EpochDuration = _bridge.EpochSize;
							ep.SynchronizeToScoring = _bridge.SynchronizeToScoringEpochs;
						}
					}
				}

				var ctrl = _bridge.Plugin.CreateEditControl(_workspace);
				if (ctrl != null && ctrl is IDerivedSignalEditor)
				{
					((IDerivedSignalEditor)ctrl).DerivedSignals = _bridge.DerivedSignals;
					((IDerivedSignalEditor)ctrl).InputSignals = _bridge.InputSignals;
					((IDerivedSignalEditor)ctrl).EpochDuration = _bridge.EpochSize;
					((IDerivedSignalEditor)ctrl).IsFixedEpochDuration = _bridge.FixedEpochSize;

					ctrl.Dock = DockStyle.Fill;

					Control removeControl = null;

					// The plugin editor is the page's Fill-docked child, so only the previous
					// editor is disposed and replaced.
					foreach (Control c in _propertiesPage.Controls)
					{
						if (c.Dock == DockStyle.Fill && c != null)
						{
							c.Dispose();
							removeControl = c;
							break;
						}
					}
					if (removeControl != null)
						_propertiesPage.Controls.Remove(removeControl);

					_propertiesPage.Controls.Add(ctrl);
					// The properties tab goes back to the first position and is selected, which
					// also runs the tab handler that initialises the editor.
					if (!_tabConrol.TabPages.Contains(_propertiesPage))
						_tabConrol.TabPages.Insert(0, _propertiesPage);

					_tabConrol.SelectedIndex = 0;
					_tabConrol.Focus();
				}
				else
					_tabConrol.TabPages.Remove(_propertiesPage);

				if (_bridge.Plugin.HasAdvancedProperties)
				{
					if (!_tabConrol.Contains(_advancedPage))
						_tabConrol.TabPages.Add(_advancedPage);

					List<Object> list = new List<Object>();

					foreach (ISignal item in _bridge.DerivedSignals)
						list.Add(item);

					// The grid edits all derived signals at once as a multi-selection.
					_derivedSignalProperties.SelectedObjects = list.ToArray();

				}
				else
					_tabConrol.TabPages.Remove(_advancedPage);
			}
			else
			{
				_bridge.Plugin = null;
				_isValid = false;
				_derivedSignalProperties.SelectedObject = null;
			}

			// Notifies listeners that IsValid may have changed.
			RaiseStatusChanged();
		}

		private void _derivedSignalProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (_bridge.FixedEpochSize)
			{
				var name = e.ChangedItem.PropertyDescriptor.Name;
				// With a fixed epoch size, every epoch signal is set back to the bridge's
				// EpochSize, so an EpochDuration edit in the grid does not stick.
				if (name == "EpochDuration")
				{
					// Syncronize epoch duration among the channels.
					foreach (var sig in _bridge.DerivedSignals)
					{
						var ep = sig as IEpochSignal;

						if (ep != null)
						{
							ep.EpochDuration = _bridge.EpochSize;
							ep.SynchronizeToScoring = _synchronizeToScoringEpochsCheckBox.Checked;
						}
					}
				}
			}
			// Refresh shows values that were changed here rather than by the grid itself.
			_derivedSignalProperties.Refresh();

		}

		private void _tabConrol_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_tabConrol.SelectedTab == _propertiesPage)
			{
				foreach (Control p in _propertiesPage.Controls)
				{
					// Editors are initialised each time their tab is shown, so they pick up
					// changes made on the advanced tab.
					if (p is IDerivedSignalEditor)
						((IDerivedSignalEditor)p).Initialize();
				}
			}
		}

		private void ApplyControl()
		{
			if (_tabConrol.SelectedTab == _propertiesPage)
			{
				foreach (Control p in _propertiesPage.Controls)
				{
					if (p is IDerivedSignalEditor)
						((IDerivedSignalEditor)p).Apply();
				}
			}
		}

		private void _synchronizeToScoringEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps the bridge and every epoch signal in step with the checkbox.
			_bridge.SynchronizeToScoringEpochs = _synchronizeToScoringEpochsCheckBox.Checked;
			foreach (var sig in _bridge.DerivedSignals)
			{
				var ep = sig as IEpochSignal;
				if (ep != null)
				{
					ep.SynchronizeToScoring = _synchronizeToScoringEpochsCheckBox.Checked;
				}
			}
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private ListView _availabeDerivedSignalListBox;
		private ColumnHeader columnHeader1;
		private PropertyGrid _derivedSignalProperties;
		private TabControl _tabConrol;
		private TabPage _propertiesPage;
		private TabPage _advancedPage;
		private CheckBox _synchronizeToScoringEpochsCheckBox;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DerivedSignalPage));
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
			this._availabeDerivedSignalListBox.SelectedIndexChanged += new System.EventHandler(this._availabeDerivedSignalListBox_SelectedIndexChanged);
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
			// DerivedSignalPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._synchronizeToScoringEpochsCheckBox);
			this.Controls.Add(this._tabConrol);
			this.Controls.Add(this._availabeDerivedSignalListBox);
			this.Name = "DerivedSignalPage";
			this.Load += new System.EventHandler(this.DerivedSignalPage_Load);
			this._tabConrol.ResumeLayout(false);
			this._advancedPage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
