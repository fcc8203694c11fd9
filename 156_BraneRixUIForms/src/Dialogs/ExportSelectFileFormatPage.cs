/*
 * Lets the user pick a recording export plugin and an output target, which is one file or a
 * directory depending on the plugin's SingleFile capability. On load the combo box is filled from
 * the application's export plugins, and the plugin ID last saved by OnApply is restored. Changing
 * the format shows its capabilities, clears the path and stores the plugin in the shared bridge's
 * Export, which later pages read. IsValid re-checks the path on every call, reports problems
 * through the error provider and copies a valid path into the bridge.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUI;
using Lorvitor.DataManagementFW;
using Lorvitor.CommonStrings;
using System.Collections.Generic;
using Lorvitor.CommonStyles;

namespace BraneRix.UI.Forms.Dialogs
{
	public partial class ExportSelectFileFormatPage : WizardPage
	{		
		private readonly ExportBridge _bridge;
		private readonly IWorkspace _workspace;

		public ExportSelectFileFormatPage(IWorkspace workspace,ExportBridge bridge)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			_bridge=bridge;
			_workspace=workspace;

			this.Title=Strings.ExportSelectFileFormat;
			this.Description=Strings.ExportSelectFileFormatDescription;
		}

		/// <summary>
		/// Copies the raw, untrimmed text into the bridge whenever the page is left, whether or not
		/// it passed validation.
		/// </summary>
		public override void OnKillActive()
		{
			if(_bridge!=null) _bridge.Path = _outputDirectoryTextBox.Text;
		}


		/// <summary>
		/// Valid only when TestIfpathIsValid succeeds; that call also sets or clears the error icon
		/// as a side effect.
		/// </summary>
		public override bool IsValid
		{
			get 
			{
				if(TestIfpathIsValid()==false) return false;
									
				return !string.IsNullOrEmpty(_outputDirectoryTextBox.Text);				
			}
		}

		/// <summary>
		/// Checks the trimmed path against the selected plugin. For single-file exporters the
		/// parent directory must exist and the extension must equal plugin.Extension exactly, case
		/// included, so if Extension were ".edf" a path ending in ".EDF" fails. For directory
		/// exporters the untrimmed text itself must be an existing directory.
		/// </summary>
		private bool TestIfpathIsValid()
		{
			string path = _outputDirectoryTextBox.Text.Trim();
			if (string.IsNullOrEmpty(path))
			{
				// An empty path is invalid but not flagged, so a blank box shows no error icon.
				_errorProvider.Clear();
				return false;
			}

			
			IRecordingExportPlugin plugin = _fileformatsComboBox.SelectedItem as IRecordingExportPlugin;
			if (plugin == null) return false;

			bool isfile = (plugin.Caps & RecordingExportCaps.SingleFile) == RecordingExportCaps.SingleFile;
			string directory = isfile ? (string.IsNullOrEmpty(path) ? string.Empty : System.IO.Path.GetDirectoryName(path)) : _outputDirectoryTextBox.Text;
			bool directoryValid = string.IsNullOrEmpty(directory) == false && System.IO.Directory.Exists(directory);
			string usedExtension = System.IO.Path.GetExtension(path);
			
			if (directoryValid == false)
			{
				_errorProvider.SetError(_outputDirectoryTextBox, Strings.DirectoryDoesNotExist); 
				return false;
			}

			if (isfile && !string.Equals(plugin.Extension, usedExtension))
			{
				_errorProvider.SetError(_outputDirectoryTextBox, string.Format(Strings.InvalidFileNameShouldBe, plugin.Extension));
				
				return false;
			}

			_errorProvider.Clear();	
			_bridge.Path = _outputDirectoryTextBox.Text;
			return true;
		}

		public override void OnApply()
		{
			_bridge.Path = _outputDirectoryTextBox.Text;

			// Save current selection to Application Settings
			IPlugin plugin = _fileformatsComboBox.SelectedItem as IPlugin;
			// SelectActiveExportPlugin reads this key on the next load.
			if (plugin != null) _workspace.Application.Settings.SetStringValue("SelectedExport", plugin.ID);
		}

		private void _fileformatsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_fileformatsComboBox.SelectedIndex >= 0)
			{
				IRecordingExportPlugin plugin = _fileformatsComboBox.SelectedItem as IRecordingExportPlugin;
				if (plugin != null)
				{
					_supportsMarkersLabel.Text = ((plugin.Caps  & RecordingExportCaps.Markers) == RecordingExportCaps.Markers) ? Strings.Yes : Strings.No;
					_supportsSignalsLabel.Text = ((plugin.Caps  & RecordingExportCaps.Signals) == RecordingExportCaps.Signals) ? Strings.Yes : Strings.No;
					_supportsParametersLabal.Text = ((plugin.Caps  & RecordingExportCaps.Parameters) == RecordingExportCaps.Parameters) ? Strings.Yes : Strings.No;
					// The prompt switches between file and folder wording to match the dialog the
					// browse button will open.
					_selectOutpuLabel.Text = ((plugin.Caps & RecordingExportCaps.SingleFile) == RecordingExportCaps.SingleFile) ? Strings.SelectFile + ":" : Strings.SelectOutputDirectory;
				}
				// The old path is dropped because its extension or kind may not suit the new
				// format, so the page stays invalid until a new path is chosen.
				_outputDirectoryTextBox.Text = string.Empty;
				// The signals page reads this and rebuilds its list when the exporter's ID differs
				// from the one it last saw.
				_bridge.Export = plugin;
			}
			
			RaiseStatusChanged();
		}

		private void ExportSelectFileFormatPage_Load(object sender, EventArgs e)
		{
			if (_workspace != null)
			{
                IEnumerable<IRecordingExportPlugin> exports = _workspace.Application.Exports.ExportPlugins;
                // For recordings not in Lorvitor format, only exporters whose ID contains "LORVITOR" in any
                // case are offered.
                if (!_workspace.Recording.Info.IsLorvitorFileFormat)
                {
                    exports = exports.Where(p => p.ID.ToUpper().Contains("LORVITOR"));
                }
                	
				foreach (var plugin in exports)
				{
					_fileformatsComboBox.Items.Add(plugin);
				}

				//pick first one as default
				if (_fileformatsComboBox.Items.Count > 0) _fileformatsComboBox.SelectedIndex = 0;
			}
			// Runs after the index-0 default so a remembered plugin can replace it; if the lookup
			// or assignment throws, index 0 is selected again.
			SelectActiveExportPlugin();
		}

		private void SelectActiveExportPlugin()
		{
			// Without a saved choice "BraneRix.EDFExport" is looked up; if no such plugin is
			// found, the earlier selection stays.
			string activeId = _workspace.Application.Settings.GetStringValue("SelectedExport", "BraneRix.EDFExport");
			IPlugin activePlugin = _workspace.Application.Plugins.Find(activeId);
			try
			{
				if (activePlugin != null) _fileformatsComboBox.SelectedItem = activePlugin;
			}
			catch
			{
				if (_fileformatsComboBox.Items.Count > 0) _fileformatsComboBox.SelectedIndex = 0;
			}
		}

		private void _browseButton_Click(object sender, EventArgs e)
		{
			if (_bridge.Export == null) return;

			
			// Single-file exporters get a save dialog filtered by the plugin's Filter; others get
			// a folder picker.
			if ((_bridge.Export.Caps & RecordingExportCaps.SingleFile) == RecordingExportCaps.SingleFile)
			{
				SaveFileDialog dialog = new SaveFileDialog() 
				{
					AddExtension = true,
					CheckPathExists = true,
					Filter = _bridge.Export.Filter,
					FilterIndex = 0,
					Title = Strings.SelectFile,
				};
				if (dialog.ShowDialog(this) != DialogResult.OK) return;

				_outputDirectoryTextBox.Text = dialog.FileName;
				RaiseStatusChanged();
			}
			else
			{
				FolderSelectDialog folderDialog = new FolderSelectDialog();
				folderDialog.Title = Strings.SelectFolder;
				if (folderDialog.ShowDialog(this.Handle) == false) 
					return;

				// check if directory exists
				if (System.IO.Directory.Exists(folderDialog.FileName) == false) return;
				// check if content allready exists
				if (System.IO.Directory.GetFiles(folderDialog.FileName).Length > 0)
				{
                    // A folder that already holds files needs confirmation. Yes takes the folder
                    // and sets MayOverwrite, while No keeps the old path and clears the flag.
                    DialogResult res = Lorvitor.SystemUI.MessageBoxEx.Show(this, Strings.ExportDirectoryExists, Strings.ExportWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);                    
					if (res == DialogResult.Yes)
					{
						_outputDirectoryTextBox.Text = folderDialog.FileName;
						RaiseStatusChanged();
						_bridge.MayOverwrite = true; 
					}
					else
						_bridge.MayOverwrite = false;
				}
				else
				{
					_outputDirectoryTextBox.Text = folderDialog.FileName;
					RaiseStatusChanged();
					// An empty folder needs no overwrite permission.
					_bridge.MayOverwrite = false; 
				}
				
			}
			
		}

		private void _outputDirectoryTextBox_TextChanged(object sender, EventArgs e)
		{
			// Also fires for the programmatic clears and the browse results above.
			RaiseStatusChanged();
		}
	}
}
