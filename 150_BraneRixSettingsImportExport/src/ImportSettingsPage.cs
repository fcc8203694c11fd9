/*
 * Lets the user open a database file, lists the settings each ImportExportSettings plugin finds in
 * it as checkable items grouped by plugin, and imports the checked ones into the running
 * application. Loading sets _data, which stays open for Import until OnApply or OnCancel disposes
 * it. Before importing, the item checks are copied onto their SettingsExportNode objects, and each
 * group's plugin then receives its whole root node together with the open data. As on the export
 * page, _inUpdate keeps the select-all checkbox and the item checks from triggering each other.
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
using BraneRix.UI.Forms.Settings;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.SettingsImportExport
{
	public class ImportSettingsPage : SettingsPage
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(ImportSettingsPage));

		private IApplication _application;
		private bool _inUpdate;
		/// <summary>
		/// Set by loading a file, read by Import, and disposed when the dialog is applied or
		/// cancelled.
		/// </summary>
		private IData _data;

		private System.ComponentModel.IContainer components;
		private CheckBox _selectAllCheckBox;
		private Button _importButton;
		private ListView _importableItemsListView;
		private ColumnHeader columnHeader1;
		private Label label1;
		private Button _loadDatabaseButton;
		private Label _pathLabel;

		public override string Heading => SettingsImportExport.Resources.Strings.Import;
		public override Image Image => Properties.Resources.Import_to_Database_48_n_p;
		
		public ImportSettingsPage(IApplication application)
		{
			InitializeComponent();
			_application = application;
			label1.Text = Utilities.FixTranslationText(label1.Text, string.Empty);

		}

		/// <summary>
		/// Releases the loaded database whichever way the dialog closes.
		/// </summary>
		public override void OnCancel()
		{
			CloseDatabase();
		}

		public override Task OnApply()
		{
			CloseDatabase();
			return Task.CompletedTask;
		}

		private void CloseDatabase()
		{
			_data?.Dispose();
		}

		private void _loadDatabaseButton_Click(object sender, EventArgs e)
		{
			using (var openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Filter = string.Format(Resources.Strings.DataBaseFilter, "ndb",
					Constants.Application.BareApplicationName);
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						// If the user cancels the dialog, the previous list and path stay as they
						// were.
						_data = DefaultData.Create(openFileDialog.FileName);
						var plugins = _application.Plugins.FindByType(PluginType.ImportExportSettings);

						_inUpdate = true;
						_importableItemsListView.BeginUpdate();
						try
						{
							_importableItemsListView.Items.Clear();
							_importableItemsListView.Groups.Clear();

							foreach (var plugin in plugins.OfType<IImportExportSettingsPlugin>())
							{
								var node = plugin.GetImportableItems(_data);
								// Groups are keyed by plugin ID and tagged with the plugin and its
								// root node for use by Import.
								var group = _importableItemsListView.Groups.Add(plugin.ID, node.Label);
								group.Tag = new Tuple<IImportExportSettingsPlugin, SettingsExportNode>(plugin, node);
								foreach (var childNode in node.Children)
								{
									// Items start unchecked, and nothing restores an earlier check
									// state.
									var item = _importableItemsListView.Items.Add(childNode.Label);
									item.Tag = childNode;
									item.Group = group;
								}
							}
						}
						finally
						{
							// EndUpdate and clearing _inUpdate run even when a step above throws.
							_importableItemsListView.EndUpdate();
							_inUpdate = false;
						}
						// The path is shown only after the list has been rebuilt without error.
						_pathLabel.Text = openFileDialog.FileName;
					}
					catch (Exception exception)
					{
						// Any failure to open the file or read a plugin's items is shown to the
						// user and logged.
						MessageBoxEx.Show(this, Resources.Strings.DatabaseLoadError,
							Resources.Strings.DatabaseLoadErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						_logger.Error("Fialed to load import database", exception);
					}
				}
			}
		}

		private void _selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_inUpdate)
				return;
			_inUpdate = true;
			_importableItemsListView.BeginUpdate();
			foreach (ListViewItem item in _importableItemsListView.Items)
			{
				item.Checked = _selectAllCheckBox.Checked;
			}
			_importableItemsListView.EndUpdate();
			_inUpdate = false;
			UpdateSelectAll();
		}

		private void _importableItemsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (_inUpdate)
				return;
			UpdateSelectAll();
		}

		private void UpdateSelectAll()
		{
			_inUpdate = true;
			if (_importableItemsListView.CheckedItems.Count > 0)
			{
				if (_importableItemsListView.CheckedItems.Count == _importableItemsListView.Items.Count)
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
			_importButton.Enabled = _importableItemsListView.CheckedItems.Count > 0;
			_inUpdate = false;
		}

		private void _importButton_Click(object sender, EventArgs e)
		{
			// Nothing happens until a database has been loaded.
			if (_data == null)
				return;

			try
			{
				// The plugins read the checks from the nodes, so the list's checks must be copied
				// onto them first.
				UpdateCheckState();
				foreach (var item in _importableItemsListView.Groups.OfType<ListViewGroup>())
				{
					var tuple = item.Tag as Tuple<IImportExportSettingsPlugin, SettingsExportNode>;
					if (tuple != null)
					{
						tuple.Item1.Import(_application, tuple.Item2, _data);
					}
				}

				MessageBoxEx.Show(this, Resources.Strings.ImportSuccess,
					Resources.Strings.ImportSuccessCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception exception)
			{
				MessageBoxEx.Show(this, Resources.Strings.ImportFailed,
					Resources.Strings.ImportFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				_logger.Error("Error when importing settings", exception);
			}
		}

		private void UpdateCheckState()
		{
			foreach (var item in _importableItemsListView.Items.OfType<ListViewItem>())
			{
				((SettingsExportNode)item.Tag).Checked = item.Checked;
			}
		}
		
		/// <summary>
		/// The list stays empty until the user loads a file.
		/// </summary>
		protected override Task InitializeSettings()
		{
			return Task.CompletedTask;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// No components container is created here, so components stays null and Dispose skips it.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(ImportSettingsPage));
			_selectAllCheckBox = new CheckBox();
			_importButton = new Button();
			_importableItemsListView = new ListView();
			columnHeader1 = new ColumnHeader();
			label1 = new Label();
			_loadDatabaseButton = new Button();
			_pathLabel = new Label();
			SuspendLayout();
			// 
			// _selectAllCheckBox
			// 
			resources.ApplyResources(_selectAllCheckBox, "_selectAllCheckBox");
			_selectAllCheckBox.Name = "_selectAllCheckBox";
			_selectAllCheckBox.UseVisualStyleBackColor = true;
			_selectAllCheckBox.CheckedChanged += _selectAllCheckBox_CheckedChanged;
			// 
			// _importButton
			// 
			resources.ApplyResources(_importButton, "_importButton");
			_importButton.Name = "_importButton";
			_importButton.UseVisualStyleBackColor = true;
			_importButton.Click += _importButton_Click;
			// 
			// _importableItemsListView
			// 
			resources.ApplyResources(_importableItemsListView, "_importableItemsListView");
			_importableItemsListView.CheckBoxes = true;
			_importableItemsListView.Columns.AddRange(new[] { columnHeader1 });
			_importableItemsListView.HeaderStyle = ColumnHeaderStyle.None;
			_importableItemsListView.HideSelection = false;
			_importableItemsListView.MultiSelect = false;
			_importableItemsListView.Name = "_importableItemsListView";
			_importableItemsListView.UseCompatibleStateImageBehavior = false;
			_importableItemsListView.View = View.Details;
			_importableItemsListView.ItemChecked += _importableItemsListView_ItemChecked;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(columnHeader1, "columnHeader1");
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// _loadDatabaseButton
			// 
			resources.ApplyResources(_loadDatabaseButton, "_loadDatabaseButton");
			_loadDatabaseButton.Name = "_loadDatabaseButton";
			_loadDatabaseButton.UseVisualStyleBackColor = true;
			_loadDatabaseButton.Click += _loadDatabaseButton_Click;
			// 
			// _pathLabel
			// 
			resources.ApplyResources(_pathLabel, "_pathLabel");
			_pathLabel.AutoEllipsis = true;
			_pathLabel.Name = "_pathLabel";
			// 
			// ImportSettingsPage
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_pathLabel);
			Controls.Add(_loadDatabaseButton);
			Controls.Add(_selectAllCheckBox);
			Controls.Add(_importButton);
			Controls.Add(_importableItemsListView);
			Controls.Add(label1);
			Name = "ImportSettingsPage";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
