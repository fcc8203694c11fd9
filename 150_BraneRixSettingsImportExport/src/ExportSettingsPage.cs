/*
 * Builds a checklist of settings that can be exported, gathered from each plugin of the
 * ImportExportSettings type, and writes the checked ones to a new database file.
 * InitializeSettings fills _nodes with one root SettingsExportNode per plugin and adds a filter
 * menu entry for each. PopulateExportableObjects then rebuilds the list from _nodes, grouped by
 * plugin, keeping only what passes both the filter menu and the search text. Check state is held
 * twice, on the ListViewItems and on each node's Checked, and the handlers copy it between them.
 * The _inUpdate flag stops handlers from reacting to check changes that the code itself makes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.Data.Sqlite;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Settings;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.SettingsImportExport
{
	public class ExportSettingsPage : SettingsPage
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(ExportSettingsPage));
		/// <summary>
		/// Root node per plugin, keyed by plugin ID; Dictionary.Add throws ArgumentException if two
		/// plugins report the same ID.
		/// </summary>
		private Dictionary<string, SettingsExportNode> _nodes = new Dictionary<string, SettingsExportNode>();
		private IApplication _application;
		/// <summary>
		/// Set while the code changes check states or rebuilds the list, so the CheckedChanged and
		/// ItemChecked handlers return early instead of recursing.
		/// </summary>
		private bool _inUpdate;

		private System.ComponentModel.IContainer components;
		private Label label1;
		private ListView _exportableItemsListView;
		private Button _exportButton;
		private CheckBox _selectAllCheckBox;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private FlowLayoutPanel flowLayoutPanel1;
		private ContextMenuStrip _filterContextMenu;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem resetToolStripMenuItem;
		private SearchBox _searchBox;
		private Timer _searchTimer;

		public override string Heading => SettingsImportExport.Resources.Strings.Export;
		public override Image Image => Properties.Resources.Export_from_Database_48_n_p;

		public ExportSettingsPage(IApplication application)
		{
			InitializeComponent();
			_application = application;
			label1.Text = Utilities.FixTranslationText(label1.Text, string.Empty);
		}

		private void InitializeExportableItems()
		{
			foreach (var plugin in _application.Plugins.FindByType(PluginType.ImportExportSettings).OfType<IImportExportSettingsPlugin>())
			{
				var node = plugin.GetExportableItems(_application);
				if (node == null)
					continue;
				_nodes.Add(plugin.ID, node);
				var menu = new ToolStripMenuItem(node.Label)
				{
					Tag = node,
					CheckOnClick = true
				};
				menu.CheckedChanged += menuEntry_CheckedChanged;

				// The separator and the Reset item are always the last two entries, so inserting
				// at Count-2 puts each plugin above them in plugin order: with only those two, the
				// first plugin goes to index 0 and the next (Count 3) to index 1.
				_filterContextMenu.Items.Insert(_filterContextMenu.Items.Count-2, menu);
			}
		}

		private void menuEntry_CheckedChanged(object sender, EventArgs e)
		{
			if (_inUpdate)
				return;

			var item = sender as ToolStripMenuItem;
			if (item == null)
				return;

			_inUpdate = true;
			((SettingsExportNode)item.Tag).Checked = item.Checked;
			PopulateExportableObjects();
			_inUpdate = false;
		}

		private void PopulateExportableObjects()
		{
			_inUpdate = true;
			_exportableItemsListView.BeginUpdate();
			_exportableItemsListView.Items.Clear();
			_exportableItemsListView.Groups.Clear();
			foreach (var entry in _nodes)
			{
				// Plugins filtered out get no group, so ExportCheckedItems never sees them and
				// they are not exported.
				if (!IsValisNode(entry.Value))
					continue;

				var group = _exportableItemsListView.Groups.Add(entry.Key, entry.Value.Label);
				// Only groups whose ID resolves to an import/export plugin get a Tag and items; a
				// group without a Tag is skipped on export.
				if (_application.Plugins.Find(entry.Key) is IImportExportSettingsPlugin plugin)
				{
					group.Tag = new Tuple<IImportExportSettingsPlugin, SettingsExportNode>(plugin, entry.Value);
					// A search match on the plugin's own label shows all of its children, whatever
					// their labels.
					var parentSearch = IsSearched(entry.Value);
					foreach (var node in entry.Value.Children)
					{
						if (IsSearched(node) || parentSearch)
						{
							var item = _exportableItemsListView.Items.Add(node.Label);
							item.SubItems.Add(node.Comments);
							item.Group = group;
							item.Tag = node;
							// Restores the check from the node, so checks survive a rebuild caused
							// by a filter or search change.
							item.Checked = node.Checked;
						}
					}
				}
			}
			_exportableItemsListView.EndUpdate();
			_inUpdate = false;
		}

		private bool IsSearched(SettingsExportNode value)
		{
			if (string.IsNullOrEmpty(_searchBox.Text))
				return true;
			// Case-insensitive substring match; an empty search box matches every node.
			return value.Label.ToLower().Contains(_searchBox.Text.ToLower());
		}

		private bool IsValisNode(SettingsExportNode value)
		{
			// With no filter entry checked, every plugin is shown.
			if (!_filterContextMenu.Items.OfType<ToolStripMenuItem>().Any(x => x.Checked))
				return true;

			var menu = _filterContextMenu.Items.OfType<ToolStripMenuItem>().FirstOrDefault(x => x.Tag == value);
			// Entries are matched to nodes by reference through Tag; if only plugin A's entry is
			// checked, B's lookup finds its own unchecked entry and B is hidden.
			return menu != null && menu.Checked;
		}

		private void _exportButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (var saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.Filter = string.Format(Resources.Strings.DataBaseFilter, "ndb",
						Constants.Application.BareApplicationName);
					saveFileDialog.AddExtension = true;
					saveFileDialog.CheckPathExists = true;
					saveFileDialog.DefaultExt = ".ndb";
					if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
					{
						ExportCheckedItems(saveFileDialog.FileName);
						MessageBoxEx.Show(this, Resources.Strings.ExportSuccess,
							Resources.Strings.ExportSuccessCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}
			catch (Exception exception)
			{
				MessageBoxEx.Show(this, Resources.Strings.ExportFailure,
					Resources.Strings.ExportFailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				_logger.Error("Failed to export settings", exception);
			}
		}

		private void ExportCheckedItems(string filename)
		{
			// Nodes hidden by the search keep the Checked value they last had, and each plugin
			// receives its whole root node when exporting.
			UpdateCheckStatusForAllItems();

			// The data file is disposed when all plugins have finished exporting or when one of
			// them throws.
			using (var data = DefaultData.Create(filename))
			{
				foreach (var item in _exportableItemsListView.Groups.OfType<ListViewGroup>())
				{
					var tuple = item.Tag as Tuple<IImportExportSettingsPlugin, SettingsExportNode>;
					tuple?.Item1.Export(_application, tuple.Item2, data);
				}
			}
		}

		private void UpdateCheckStatusForAllItems()
		{
			foreach (var item in _exportableItemsListView.Items.OfType<ListViewItem>())
			{
				((SettingsExportNode)item.Tag).Checked = item.Checked;
			}
		}
		
		/// <summary>
		/// Applies the box's state only to items now listed; UpdateSelectAll then resets the box to
		/// match the items.
		/// </summary>
		private void _selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_inUpdate)
				return;
			_inUpdate = true;
			_exportableItemsListView.BeginUpdate();
			foreach (ListViewItem item in _exportableItemsListView.Items)
			{
				item.Checked = _selectAllCheckBox.Checked;
				((SettingsExportNode)item.Tag).Checked = item.Checked;
			}
			_exportableItemsListView.EndUpdate();
			_inUpdate = false;
			UpdateSelectAll();
		}
		
		/// <summary>
		/// Also fires when Checked is set from code; _inUpdate suppresses it during rebuilds.
		/// </summary>
		private void _exportableItemsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (_inUpdate)
				return;
			if (e.Item != null)
			{
				((SettingsExportNode)e.Item.Tag).Checked = e.Item.Checked;
			}
			UpdateSelectAll();
		}

		/// <summary>
		/// Three-state summary: 3 of 5 checked gives Indeterminate, 5 of 5 Checked, 0 Unchecked,
		/// and Export is enabled only when at least one item is checked. _inUpdate keeps the
		/// CheckState change from re-entering the select-all handler.
		/// </summary>
		private void UpdateSelectAll()
		{
			_inUpdate = true;
			if (_exportableItemsListView.CheckedItems.Count > 0)
			{
				if (_exportableItemsListView.CheckedItems.Count == _exportableItemsListView.Items.Count)
				{
					_selectAllCheckBox.CheckState = CheckState.Checked;
				}
				else
				{
					_selectAllCheckBox.CheckState = CheckState.Indeterminate;
				}
			}
			else
			{
				_selectAllCheckBox.CheckState = CheckState.Unchecked;
			}
			_exportButton.Enabled = _exportableItemsListView.CheckedItems.Count > 0;
			_inUpdate = false;
		}
		
		/// <summary>
		/// Nodes and filter entries must exist before the list can be filled.
		/// </summary>
		protected override Task InitializeSettings()
		{
			InitializeExportableItems();
			PopulateExportableObjects();
			return Task.CompletedTask;
		}
		
		/// <summary>
		/// Unchecks every plugin entry and its node; tagless items such as Reset itself are
		/// skipped, and the list is rebuilt unfiltered.
		/// </summary>
		private void resetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_inUpdate)
				return;
			_inUpdate = true;
			foreach (var menu in _filterContextMenu.Items.OfType<ToolStripMenuItem>())
			{
				if (menu.Tag == null)
					continue;
				menu.Checked = false;
				((SettingsExportNode)menu.Tag).Checked = false;
			}
			PopulateExportableObjects();
			_inUpdate = false;
		}

		/// <summary>
		/// Each keystroke restarts the 1000 ms timer, so typing "abc" quickly triggers one rebuild
		/// a second after the last key.
		/// </summary>
		private void _searchBox_TextChanged(object sender, EventArgs e)
		{
			_searchTimer.Stop();
			_searchTimer.Start();
		}

		private void _searchTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each burst of typing rebuild only once.
			_searchTimer.Stop();
			PopulateExportableObjects();
		}

		protected override void Dispose(bool disposing)
		{
			// The container owns the context menu and the timer, which were created with it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the filter menu with only the separator and Reset, which the Count-2 insertion
		/// relies on.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new ComponentResourceManager(typeof(ExportSettingsPage));
			label1 = new Label();
			_exportableItemsListView = new ListView();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			_filterContextMenu = new ContextMenuStrip(components);
			toolStripSeparator1 = new ToolStripSeparator();
			resetToolStripMenuItem = new ToolStripMenuItem();
			_exportButton = new Button();
			_selectAllCheckBox = new CheckBox();
			flowLayoutPanel1 = new FlowLayoutPanel();
			_searchBox = new SearchBox();
			_searchTimer = new Timer(components);
			_filterContextMenu.SuspendLayout();
			flowLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// _exportableItemsListView
			// 
			resources.ApplyResources(_exportableItemsListView, "_exportableItemsListView");
			_exportableItemsListView.CheckBoxes = true;
			_exportableItemsListView.Columns.AddRange(new[] { columnHeader1, columnHeader2 });
			_exportableItemsListView.ContextMenuStrip = _filterContextMenu;
			_exportableItemsListView.HeaderStyle = ColumnHeaderStyle.None;
			_exportableItemsListView.HideSelection = false;
			_exportableItemsListView.MultiSelect = false;
			_exportableItemsListView.Name = "_exportableItemsListView";
			_exportableItemsListView.UseCompatibleStateImageBehavior = false;
			_exportableItemsListView.View = View.Details;
			_exportableItemsListView.ItemChecked += _exportableItemsListView_ItemChecked;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(columnHeader2, "columnHeader2");
			// 
			// _filterContextMenu
			// 
			_filterContextMenu.Items.AddRange(new ToolStripItem[] { toolStripSeparator1, resetToolStripMenuItem });
			_filterContextMenu.Name = "_filterContextMenu";
			resources.ApplyResources(_filterContextMenu, "_filterContextMenu");
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
			// 
			// resetToolStripMenuItem
			// 
			resetToolStripMenuItem.Name = "resetToolStripMenuItem";
			resources.ApplyResources(resetToolStripMenuItem, "resetToolStripMenuItem");
			resetToolStripMenuItem.Click += resetToolStripMenuItem_Click;
			// 
			// _exportButton
			// 
			resources.ApplyResources(_exportButton, "_exportButton");
			_exportButton.Name = "_exportButton";
			_exportButton.UseVisualStyleBackColor = true;
			_exportButton.Click += _exportButton_Click;
			// 
			// _selectAllCheckBox
			// 
			resources.ApplyResources(_selectAllCheckBox, "_selectAllCheckBox");
			_selectAllCheckBox.Name = "_selectAllCheckBox";
			_selectAllCheckBox.UseVisualStyleBackColor = true;
			_selectAllCheckBox.CheckedChanged += _selectAllCheckBox_CheckedChanged;
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
			flowLayoutPanel1.Controls.Add(_selectAllCheckBox);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// _searchBox
			// 
			resources.ApplyResources(_searchBox, "_searchBox");
			_searchBox.BackColor = Color.Transparent;
			_searchBox.Name = "_searchBox";
			_searchBox.SearchActive = false;
			_searchBox.SearchTerm = "";
			_searchBox.TextChanged += _searchBox_TextChanged;
			// 
			// _searchTimer
			// 
			_searchTimer.Interval = 1000;
			_searchTimer.Tick += _searchTimer_Tick;
			// 
			// ExportSettingsPage
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_searchBox);
			Controls.Add(flowLayoutPanel1);
			Controls.Add(_exportButton);
			Controls.Add(_exportableItemsListView);
			Controls.Add(label1);
			Name = "ExportSettingsPage";
			_filterContextMenu.ResumeLayout(false);
			flowLayoutPanel1.ResumeLayout(false);
			flowLayoutPanel1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
