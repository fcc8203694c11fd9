/*
 * Provides the WinForms options page for the GDT settings, implementing IApplicationStorable so
 * the host can load and store it. Initialize loads a GDTSettings object from the supplied settings
 * properties and pushes every value into the controls through InternalInitialize. Apply runs the
 * reverse path: InternalApply copies the controls back into the same settings object, then saves
 * it. The export parameter and table element selections live in two string lists edited through
 * dialogs and stored as newline-separated text, while field mappings travel through a DataTable
 * bound to the grid. Import and export of the whole configuration to a file reuse the same
 * settings object and the same two internal methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.GDTInterface
{
    /// <summary>
    /// Hidden from the designer toolbox; the control is created in code, with the application and
    /// settings storage passed to its constructor.
    /// </summary>
    [DesignTimeVisible(false)]
    public class GDTOptionsControl : UserControl, IApplicationStorable
    {
        // member variables
        private IApplication _application;
        /// <summary>
        /// Working copy of the selected parameter names. It is filled from settings, replaced by
        /// the parameter dialog, and turned back into newline-separated text when applied.
        /// </summary>
        private readonly List<string> _exportParameters = new List<string>();
        /// <summary>
        /// Working copy of the selected table element names, handled the same way as the parameter
        /// list but resolved against GDTTableElement for display.
        /// </summary>
        private readonly List<string> _tableElements = new List<string>();
        /// <summary>
        /// Single settings instance shared by both directions: Initialize loads into it, Apply and
        /// the export button write the controls into it, and the import button overwrites it from a
        /// file.
        /// </summary>
        private readonly GDTSettings _settings = new GDTSettings();
        /// <summary>
        /// True while InternalInitialize assigns control values, so change handlers can tell
        /// programmatic updates from user clicks.
        /// </summary>
        private bool _isInUpdate;
        /// <summary>
        /// Storage handed to GDTSettings.Load and Save; never replaced after construction.
        /// </summary>
        private readonly Lorvitor.ComponentModel.SettingsProperties _applicationSettingsProperties;

        #region Schema ----------------------------------------------------

        /// <summary>
        /// Column names of the mapping DataTable. They equal the DataPropertyName of the designer
        /// grid columns, which is how each table column binds to its grid column.
        /// </summary>
        internal static class Schema
        {
            internal const string GDT_ID = "GDT_ID";
            internal const string FieldName = "FieldName";
            internal const string MapsTo = "MapsTo";
        }

        #endregion ///////////////////////////////////////////////////////

        // constructors
        public GDTOptionsControl(IApplication application, Lorvitor.ComponentModel.SettingsProperties applicationSettingsProperties)
        {
            // Must run first, because every following line sets text on controls that
            // InitializeComponent creates.
            InitializeComponent();

            _applicationSettingsProperties = applicationSettingsProperties;

            // Replaces the designer's fixed English texts with localized strings.
            _gdtSettingsGroupBox.Text = Strings.GDT_Settings;
            _gdtoptionsPage.Text = Strings.GDT_GDTOPtions;
            _importFileNameLabel.Text = Strings.GDT_ImportFilename;
            _ecportFilenameLabel.Text = Strings.GDT_ExportFilename;
            _deviceAndMethodLabel.Text = Strings.GDT_DeviceAndMethod;
            _gdtVersionLabel.Text = Strings.GDT_Version;
            _characterSetLabel.Text = Strings.GDT_CharacterSet;
            _lorvitorGDTIDLAbel.Text = Strings.GDT_LorvitorGDTID;
            _pmsGDTIDLabel.Text = Strings.GDT_PmsGDTID;

            _optionsGroupBox.Text = Strings.Options;
            _allowStudyCheckBox.Text = Strings.GDT_AllowStartingANew;
            _allowPatientIDEditingCheckBox.Text = Strings.GDT_AllowEditingOfPatientID;
            _useContinuousExtensionsCheckBox.Text = Strings.GDT_UseContinuousExtensions;
            _publishWhenClosing.Text = Strings.GDT_PublishRecording;
            _allowReviewForAllCheckBox.Text = Strings.GDT_AllowReviewForAllMessages;
            _enableSenderAndReceiverIDCheckbox.Text = Strings.GDT_EnableSenderAndReceiverID;

            _removeGDTFileCheckBox.Text = Strings.GDT_RemoveGDTFilesAfterImport;

            _exportToPMsPage.Text = Strings.GDT_ExportToPMs;
            _foldersGroupBox.Text = Strings.Folders;

            _inputFolderLabel.Text = Strings.GDT_InputFolder;
            _outputFolderLabel.Text = Strings.GDT_OuputFolder;
            _reportArchiveFolderLabel.Text = Strings.GDT_ReportArchiveFolder;

            _exportTablesGroupBox.Text = Strings.GDT_ExportTables;
            _exportTablesCheckBox.Text = Strings.GDT_ExportFollowingTables;
            _exportTablesEditLinkLabel.Text = Strings.Edit___;

            _exportParametersGroupBox.Text = Strings.GDT_ExportParameters;
            _exportParametersCheckBox.Text = Strings.GDT_ExportFollowingParameters;
            _exportTablesEditLinkLabel.Text = Strings.Edit___;

            _describeReportContentLabel.Text = Strings.GDT_DescripbeReport;
            _technicianCheckBox.Text = Strings.GDT_ExportTechnicianComments;

            _exportParametersEditLinkLabel.Text = Strings.Edit___;
            _exportInterpretationNotesCheckBox.Text = Strings.GDT_ExportInterpretationNotes;

            _mappingsPage.Text = Strings.GDT_Mappings;
            // The localized text has no trailing colon, so one is appended to match the other
            // labels.
            _fieldMappingsLabel.Text = Strings.VLink_FieldMapping + ":";
            _mapOnFieldNamesCheckBox.Text = Strings.GDT_MappingOnluMade;

            _importExportPage.Text = Strings.ImportExport;
            _importGDTConfigurationButton.Text = Strings.GDT_ImportGDTConfiguration;
            _exportGDTConfigurationButton.Text = Strings.GDT_ExportGDTConfiguration;

            // Looks up grid columns by their designer Name, so renaming a designer column requires
            // changing these strings as well.
            _mappingsGridView.Columns["GDT_ID"].HeaderText = Strings.GDT_GDTID;
            _mappingsGridView.Columns["FieldName"].HeaderText = Strings.GDT_FieldName;
            _mappingsGridView.Columns["MapsTo"].HeaderText = Strings.VLink_MapsTo;

            // Stored here so the control has an application even before Initialize or Apply supply
            // one; both of those overwrite it.
            _application = application;
        }

        // event handlers
        private void _browseInputButton_Click(object sender, EventArgs e)
        {
            // The dialog opens at the folder currently typed in the box; the box changes only when
            // the user confirms a selection.
            FolderSelectDialog dialog = new FolderSelectDialog
            {
                Title = Strings.GDTInputFolder,
                InitialDirectory = _inputFolderTextBox.Text
            };

            if (dialog.ShowDialog(Handle))
            {
                _inputFolderTextBox.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Same flow as the input-folder browser, for the output folder box.
        /// </summary>
        private void _browseOutpurButton_Click(object sender, EventArgs e)
        {
            FolderSelectDialog dialog = new FolderSelectDialog
            {
                Title = Strings.GDTOutputFolder,
                InitialDirectory = _outputFolderTextBox.Text
            };

            if (dialog.ShowDialog(Handle))
            {
                _outputFolderTextBox.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Same flow as the input-folder browser, for the report archive folder box.
        /// </summary>
        private void _browseArchiveButton_Click(object sender, EventArgs e)
        {
            FolderSelectDialog dialog = new FolderSelectDialog
            {
                Title = Strings.GDTArchiveFolder,
                InitialDirectory = _archiveFolderTextBox.Text
            };

            if (dialog.ShowDialog(Handle))
            {
                _archiveFolderTextBox.Text = dialog.FileName;
            }
        }

        // IApplicationStorable implementation

        /// <summary> Applies this Object
        /// </summary>
        public void Apply(IApplication application)
        {
            // With no application, nothing is copied and nothing is saved.
            if (application == null)
            {
                return;
            }

            this._application = application;

            // Controls are copied into _settings before Save, so the saved values are the ones
            // currently shown in the UI.
            InternalApply();

            _settings.Save(_applicationSettingsProperties);
        }

        /// <summary> InternalApply this Object
        /// </summary>
        private void InternalApply()
        {
            // Without an application, _settings is left untouched.
            if (_application != null)
            {
                // Rebuilds the mapping list from the grid first; StoreMappings clears the existing
                // mappings before refilling them.
                StoreMappings();

                _settings.InputFolder = _inputFolderTextBox.Text;
                _settings.OutputFolder = _outputFolderTextBox.Text;
                _settings.ArchiveFolder = _archiveFolderTextBox.Text;

                // Stored inverted: a checked "allow starting a new recording" box means
                // StrictDataExchange is false. InternalInitialize applies the same inversion when
                // loading.
                _settings.StrictDataExchange = !_allowStudyCheckBox.Checked;
                _settings.AllowEditingOfPatientID = _allowPatientIDEditingCheckBox.Checked;
                _settings.ContinuousExtensions = _useContinuousExtensionsCheckBox.Checked;
                _settings.PublishWhenRecordingCloses = _publishWhenClosing.Checked;
                _settings.InputFilename = _importFilenameTextBox.Text;
                _settings.OutputFilename = _exportFilenameTextBox.Text;
                // Saves the position in the list, not the text, so the meaning depends on the item
                // order added in the Load handler.
                _settings.GDTVersion = _gdtVersionComboBox.SelectedIndex;
                // Saved one higher than the list position: the first item (index 0) is stored as 1
                // and the third (index 2) as 3. InternalInitialize subtracts the one again.
                _settings.CharacterSet = _characterSetComboBox.SelectedIndex + 1;
                // Uses Text rather than the selection because the combo is editable, so a value
                // the user typed is kept.
                _settings.DeviceMethod = _deviceMethodComboBox.Text;
                _settings.LorvitorGDTID = _lorvitorGDTIDTextBox.Text;
                _settings.PmsGDTID = _pmsGDTIDTextBox.Text;

                _settings.AllowReviewForAllMessages = _allowReviewForAllCheckBox.Checked;
                _settings.EnableSenderAndReceiverID = _enableSenderAndReceiverIDCheckbox.Checked;
                _settings.ExportTechnicianComments = _technicianCheckBox.Checked;
                _settings.ExportInterpretationNotes = _exportInterpretationNotesCheckBox.Checked;

                _settings.EnableExportParameters = _exportParametersCheckBox.Checked;
                // The list is flattened into one string with a line break after every name.
                _settings.ExportParameters = GetExportParameters();

                _settings.EnableExportTables = _exportTablesCheckBox.Checked;
                _settings.ExportTables = GetExportTableElements();

                _settings.ReportContentDescription = _reportContentTextBox.Text;

                _settings.MappingsMadeOnFieldNamesOnly = _mapOnFieldNamesCheckBox.Checked;

                _settings.RemoveGDTFileAfterImport = _removeGDTFileCheckBox.Checked;
            }
        }

        /// <summary> Initializes the specified Application
        /// </summary>
        public void Initialize(IApplication application)
        {
            // A null application leaves both the settings and the controls unchanged.
            if (application == null)
            {
                return;
            }

            // Must be set before InternalInitialize, which checks it and reads parameters and
            // custom fields from it.
            _application = application;

            // initialize properties to their defaults
            _settings.Load(_applicationSettingsProperties);

            // initialize the user interface
            InternalInitialize();
        }

        /// <summary> Internals the initialize
        /// </summary>
        private void InternalInitialize()
        {
            if (_application != null)
            {
                // Suppresses the patient-ID warning while the check boxes are being filled in.
                _isInUpdate = true;

                _inputFolderTextBox.Text = _settings.InputFolder;
                _outputFolderTextBox.Text = _settings.OutputFolder;
                _archiveFolderTextBox.Text = _settings.ArchiveFolder;

                _allowStudyCheckBox.Checked = !_settings.StrictDataExchange;
                _allowPatientIDEditingCheckBox.Checked = _settings.AllowEditingOfPatientID;
                _useContinuousExtensionsCheckBox.Checked = _settings.ContinuousExtensions;
                _publishWhenClosing.Checked = _settings.PublishWhenRecordingCloses;
                _importFilenameTextBox.Text = _settings.InputFilename;
                _exportFilenameTextBox.Text = _settings.OutputFilename;
                // Restores the list position saved by InternalApply; it relies on the items added
                // in the Load handler being present.
                _gdtVersionComboBox.SelectedIndex = _settings.GDTVersion;
                // Undoes the +1 offset, clamping at the first item: a stored 3 selects index 2,
                // while a stored 0 or negative value selects index 0.
                _characterSetComboBox.SelectedIndex = Math.Max(0, _settings.CharacterSet - 1);
                // Handled separately so that a stored value not among the presets can still be
                // shown.
                SelectDeviceMethod();
                _lorvitorGDTIDTextBox.Text = _settings.LorvitorGDTID;
                _pmsGDTIDTextBox.Text = _settings.PmsGDTID;

                _allowReviewForAllCheckBox.Checked = _settings.AllowReviewForAllMessages;
                _enableSenderAndReceiverIDCheckbox.Checked = _settings.EnableSenderAndReceiverID;
                _technicianCheckBox.Checked = _settings.ExportTechnicianComments;
                _exportInterpretationNotesCheckBox.Checked = _settings.ExportInterpretationNotes;

                _removeGDTFileCheckBox.Checked = _settings.RemoveGDTFileAfterImport;

                // Reverses GetExportParameters. Empty entries are dropped, so the trailing line
                // break gives no blank name: "A\r\nB\r\n" yields A and B.
                string[] parameters = _settings.ExportParameters.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                _exportParameters.Clear();
                _exportParameters.AddRange(parameters);

                string[] elements = _settings.ExportTables.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                _tableElements.Clear();
                _tableElements.AddRange(elements);

                _reportContentTextBox.Text = _settings.ReportContentDescription;

                // The summary labels are rebuilt only after both lists have been refilled.
                UpdateParameterList();
                UpdateTableList();

                // Fills the MapsTo choices before binding the table, so the bound values can be
                // matched against the combo items.
                UpdateMapsToList();
                UpdateMappings();

                // Set after the lists are ready. Each change raises its CheckedChanged handler,
                // which enables or disables the matching label and edit link.
                _exportTablesCheckBox.Checked = _settings.EnableExportTables;
                _exportParametersCheckBox.Checked = _settings.EnableExportParameters;

                _mapOnFieldNamesCheckBox.Checked = _settings.MappingsMadeOnFieldNamesOnly;

                // From here on, a change to the patient-ID box comes from the user and shows the
                // warning.
                _isInUpdate = false;
            }
        }

        /// <summary>
        /// Offers the PropertyID of every custom field template as a MapsTo choice. The column is
        /// cleared first, so repeated calls do not duplicate entries.
        /// </summary>
        private void UpdateMapsToList()
        {
            // The as-cast gives null if the column is not a combo column, in which case nothing is
            // filled.
            DataGridViewComboBoxColumn column = _mappingsGridView.Columns["MapsTo"] as DataGridViewComboBoxColumn;

            if (column != null)
            {
                column.Items.Clear();

                foreach (Lorvitor.ComponentModel.IPatientFieldTemplate template in _application.RecordingIndexer.CustomFields.AllFieldTemplates())
                {
                    column.Items.Add(template.PropertyID);
                }
            }
        }

        /// <summary> Updates the mappings
        /// </summary>
        private void UpdateMappings()
        {
            // A new table is built on each call; columns added by name alone hold strings, which
            // matches the string IDs in the GDT_ID combo list.
            DataTable table = new DataTable();

            table.Columns.Add(Schema.GDT_ID);
            table.Columns.Add(Schema.FieldName);
            table.Columns.Add(Schema.MapsTo);

            foreach (GDTFieldMapping mapping in _settings.Mappings)
            {
                DataRow row = table.NewRow();
                int gdt_id = mapping.ID;
                // Any ID outside 6330 to 6399 is shown as 6330. For example, a mapping whose ID
                // was stored as 0 appears as 6330, while 6340 is kept unchanged.
                if ((gdt_id < 6330) || (gdt_id > 6399))
                    gdt_id = 6330;
                row[Schema.GDT_ID] = gdt_id.ToString();
                row[Schema.FieldName] = mapping.FieldName;
                row[Schema.MapsTo] = mapping.MapsTo;

                table.Rows.Add(row);
            }

            // Replacing the data source discards the previous table together with any grid edits
            // not yet stored by StoreMappings.
            _mappingsGridView.DataSource = table;
        }

        /// <summary>
        /// Copies every grid row back into _settings as a GDTFieldMapping, in row order.
        /// </summary>
        private void StoreMappings()
        {
            DataTable table = _mappingsGridView.DataSource as DataTable;

            // Cleared before the null check, so if no table is bound the settings end up with zero
            // mappings.
            _settings.ClearMappings();

            if (table == null)
                return;

            foreach (DataRow row in table.Rows)
            {
                GDTFieldMapping mapping = new GDTFieldMapping();

                mapping.ID = GetGDT_ID(row[Schema.GDT_ID]);
                // An empty cell holds DBNull, which the as-cast turns into null.
                mapping.FieldName = row[Schema.FieldName] as string;
                mapping.MapsTo = row[Schema.MapsTo] as string;

                _settings.AddMapping(mapping);
            }
        }

        /// <summary>
        /// Converts a GDT_ID cell to a number, returning 0 when the cell is not a string or does
        /// not parse: "6332" gives 6332, while an empty or DBNull cell gives 0. A 0 saved this way
        /// is shown as 6330 on the next load.
        /// </summary>
        private int GetGDT_ID(object value)
        {
            int result = 0;
            int gdt_id;
            if (value is string && Int32.TryParse(value as string, out gdt_id))
                result = gdt_id;

            return result;
        }

        /// <summary> Updates the table list
        /// </summary>
        private void UpdateTableList()
        {
            // Builds the comma-separated display text from the labels of the selected table
            // elements.
            StringBuilder buffer = new StringBuilder();

            bool first = true;

            // get the full list of table elements
            List<GDTTableElement> tables = new List<GDTTableElement>();
            // Copied into a List so that Find can be used for the lookup.
            tables.AddRange(GDTTableElement.GetTableElements());

            // move through the list of names
            foreach (string element in _tableElements)
            {
                // look it up
                GDTTableElement found = tables.Find(e => String.Compare(e.Name, element, StringComparison.CurrentCultureIgnoreCase) == 0);

                if (found != null)
                {
                    // Adds the separator only between entries: A and B produce "A, B", and a
                    // single entry gets none.
                    if (!first)
                    {
                        buffer.Append(", ");
                    }
                    first = false;

                    // add its label
                    buffer.Append(found.Label);
                }
            }

            _exportTablesLabel.Text = buffer.ToString();
        }

        /// <summary> Updates the parameter list
        /// </summary>
        private void UpdateParameterList()
        {
            // Same display logic as UpdateTableList, but labels come from the application's
            // parameter list.
            StringBuilder buffer = new StringBuilder();

            bool first = true;
            foreach (string name in _exportParameters)
            {
                // A name that the application no longer knows returns null here and is skipped in
                // the label, though it stays selected and saved.
                Lorvitor.ComponentModel.IParameter parameter = _application.Parameters.Get(name);

                if (parameter != null)
                {
                    if (!first)
                    {
                        buffer.Append(", ");
                    }
                    first = false;

                    buffer.Append(parameter.Label);
                }
            }

            _exportedParametersLabel.Text = buffer.ToString();
        }

        /// <summary>
        /// Writes one name per line, each followed by a line break; an empty list gives an empty
        /// string.
        /// </summary>
        private string GetExportParameters()
        {
            StringBuilder buffer = new StringBuilder();

            foreach (string parameter in _exportParameters)
            {
                buffer.AppendLine(parameter);
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Same serialization as GetExportParameters, for the table element names.
        /// </summary>
        private string GetExportTableElements()
        {
            StringBuilder buffer = new StringBuilder();

            foreach (string element in _tableElements)
            {
                buffer.AppendLine(element);
            }

            return buffer.ToString();
        }

        /// <summary>
        /// If the stored device and method is not one of the presets, it is inserted at the top of
        /// the list, so it is displayed and can be selected again later.
        /// </summary>
        private void SelectDeviceMethod()
        {
            string deviceMethod = _settings.DeviceMethod;

            if (!_deviceMethodComboBox.Items.Contains(deviceMethod))
            {
                _deviceMethodComboBox.Items.Insert(0, deviceMethod);
            }

            _deviceMethodComboBox.Text = deviceMethod;
        }

        /// <summary>
        /// Shows the warning only when the user checks the box; unchecking it, or a value set
        /// during InternalInitialize, shows nothing.
        /// </summary>
        private void _allowPatientIDEditingCheckBox_CheckedChanged_1(object sender, EventArgs e)
        {
            if (!_isInUpdate)
            {
                if (_allowPatientIDEditingCheckBox.Checked)
                {
                    MessageBoxEx.Show(this, Strings.GDT_EnablingThisOption, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Fills the version and character set lists whose positions InternalApply and
        /// InternalInitialize store and restore. It then resets both selections to the first item
        /// and the ID box to its fixed text.
        /// </summary>
        private void GDTOptionsControl_Load(object sender, EventArgs e)
        {
            _gdtVersionComboBox.Items.Add(Strings.GDT_Version20);
            _gdtVersionComboBox.Items.Add(Strings.GDT_Version21);
            _gdtVersionComboBox.SelectedIndex = 0;

            _characterSetComboBox.Items.Add(Strings.GDT_CodePage_ASCII);
            _characterSetComboBox.Items.Add(Strings.GDT_CodePage_ASCIIIBM);
            _characterSetComboBox.Items.Add(Strings.GDT_CodePage_ANSI);
            _characterSetComboBox.SelectedIndex = 0;

            _lorvitorGDTIDTextBox.Text = "LORVITOR_T3";
        }

        /// <summary>
        /// The dialog receives every known table element plus the current selection; only OK
        /// replaces the list and refreshes the label.
        /// </summary>
        private void _exportTablesEditLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (GDTSelectTableElementsDialog dialog = new GDTSelectTableElementsDialog(GDTTableElement.GetTableElements(), _tableElements.ToArray()))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _tableElements.Clear();
                    _tableElements.AddRange(dialog.GetTableElements());

                    UpdateTableList();
                }
            }
        }

        /// <summary>
        /// Edits the parameter selection in the same way; the list and label change only on OK.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (GDTSelectParametersDialog dialog = new GDTSelectParametersDialog(_application, _exportParameters.ToArray()))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _exportParameters.Clear();
                    _exportParameters.AddRange(dialog.GetExportedParameters());

                    UpdateParameterList();
                }
            }
        }

        /// <summary>
        /// The parameter label and edit link are usable only while export of parameters is checked.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            _exportedParametersLabel.Enabled = _exportParametersCheckBox.Checked;
            _exportParametersEditLinkLabel.Enabled = _exportParametersCheckBox.Checked;
        }

        /// <summary>
        /// The table label and edit link are usable only while export of tables is checked.
        /// </summary>
        private void _exportTablesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _exportTablesEditLinkLabel.Enabled = _exportTablesCheckBox.Checked;
            _exportTablesLabel.Enabled = _exportTablesCheckBox.Checked;
        }

        /// <summary>
        /// Keeps bad cell values quiet: the exception is suppressed and the change cancelled, for
        /// example a MapsTo value that is not among the combo items.
        /// </summary>
        private void _mappingsGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            e.Cancel = true;
        }

        /// <summary>
        /// Replaces the configuration from a chosen file after a Yes/No confirmation. Choosing No
        /// returns with nothing changed.
        /// </summary>
        private void _importGDTConfigurationButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Strings.GDT_ImportGDTConfiguration;
                dialog.Filter = Strings.GDT_ImportConfigurationFilter;
                dialog.DefaultExt = ".xml";
                dialog.Multiselect = false;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        if (MessageBoxEx.Show(this, Strings.GDT_OverwriteExistingConfiguration, Strings.GDT_OverwriteWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            return;

                        // Overwrites _settings in memory only; nothing reaches the stored settings
                        // until Apply runs.
                        _settings.ImportFrom(dialog.FileName, _application.RecordingIndexer.CustomFields);

                        // Refreshes every control, the lists and the mapping grid from the
                        // imported values.
                        InternalInitialize();

                        MessageBoxEx.Show(this, Strings.GDT_ImportSuccessful, Strings.Importing, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch
                    {
                        // Any exception from the import or the refresh is reported with this one
                        // message.
                        MessageBoxEx.Show(this, Strings.GDT_ImportingUnsuccessful, Strings.Importing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current configuration to a file, defaulting to the name GDTConfiguration with
        /// an .xml extension.
        /// </summary>
        private void _exportGDTConfigurationButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Strings.GDT_ExportGDTConfiguration;
                dialog.Filter = Strings.GDT_ExportConfigurationFilter;
                dialog.DefaultExt = ".xml";
                dialog.FileName = "GDTConfiguration";

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // Copies the current, still unapplied control values into _settings first
                        // so they are included in the file. This also changes _settings in memory,
                        // though Save is not called.
                        InternalApply();

                        _settings.ExportTo(dialog.FileName, _application.RecordingIndexer.CustomFields);

                        MessageBoxEx.Show(this, Strings.GDT_ExportSuccessful, Strings.Exporting, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, Strings.GDT_ExportUnsuccessful, Strings.Exporting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox _gdtSettingsGroupBox;
        private GroupBox _optionsGroupBox;
        private CheckBox _publishWhenClosing;
        private CheckBox _useContinuousExtensionsCheckBox;
        private CheckBox _allowPatientIDEditingCheckBox;
        private CheckBox _allowStudyCheckBox;
        private PictureBox pictureBox2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _importFileNameLabel;
        private Label _ecportFilenameLabel;
        private TextBox _importFilenameTextBox;
        private TextBox _exportFilenameTextBox;
        private Label _gdtVersionLabel;
        private Label _characterSetLabel;
        private ComboBox _gdtVersionComboBox;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label6;
        private Label label7;
        private TextBox textBox3;
        private TextBox textBox4;
        private ComboBox _characterSetComboBox;
        private PictureBox pictureBox3;
        private Label _deviceAndMethodLabel;
        private Label _lorvitorGDTIDLAbel;
        private TextBox _lorvitorGDTIDTextBox;
        private Label _pmsGDTIDLabel;
        private TextBox _pmsGDTIDTextBox;
        private CheckBox _allowReviewForAllCheckBox;
        private ComboBox _deviceMethodComboBox;
        private CheckBox _enableSenderAndReceiverIDCheckbox;
        private TabControl tabControl1;
        private TabPage _gdtoptionsPage;
        private TabPage _exportToPMsPage;
        private GroupBox _exportTablesGroupBox;
        private CheckBox _exportTablesCheckBox;
        private LinkLabel _exportTablesEditLinkLabel;
        private Label _exportTablesLabel;
        private GroupBox _exportParametersGroupBox;
        private CheckBox _exportParametersCheckBox;
        private LinkLabel _exportParametersEditLinkLabel;
        private Label _exportedParametersLabel;
        private TextBox _reportContentTextBox;
        private Label _describeReportContentLabel;
        private CheckBox _technicianCheckBox;
        private GroupBox _foldersGroupBox;
        private Button _browseArchiveButton;
        private TextBox _archiveFolderTextBox;
        private Label _reportArchiveFolderLabel;
        private Button _browseOutpurButton;
        private TextBox _outputFolderTextBox;
        private Label _outputFolderLabel;
        private Button _browseInputButton;
        private TextBox _inputFolderTextBox;
        private Label _inputFolderLabel;
        private PictureBox pictureBox1;
        private TabPage _mappingsPage;
        private Label _fieldMappingsLabel;
        private DataGridView _mappingsGridView;
        /// <summary>
        /// Its choices are the fixed even IDs from 6330 to 6358 set in InitializeComponent, while
        /// UpdateMappings allows any value from 6330 to 6399.
        /// </summary>
        private DataGridViewComboBoxColumn GDT_ID;
        private DataGridViewTextBoxColumn FieldName;
        private DataGridViewComboBoxColumn MapsTo;
        private CheckBox _mapOnFieldNamesCheckBox;
        private TabPage _importExportPage;
        private Button _importGDTConfigurationButton;
        private Button _exportGDTConfigurationButton;
        private CheckBox _removeGDTFileCheckBox;
        private CheckBox _exportInterpretationNotesCheckBox;

        /// <summary> Clean up all resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._gdtSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._importFileNameLabel = new System.Windows.Forms.Label();
            this._ecportFilenameLabel = new System.Windows.Forms.Label();
            this._importFilenameTextBox = new System.Windows.Forms.TextBox();
            this._exportFilenameTextBox = new System.Windows.Forms.TextBox();
            this._gdtVersionLabel = new System.Windows.Forms.Label();
            this._characterSetLabel = new System.Windows.Forms.Label();
            this._gdtVersionComboBox = new System.Windows.Forms.ComboBox();
            this._characterSetComboBox = new System.Windows.Forms.ComboBox();
            this._deviceAndMethodLabel = new System.Windows.Forms.Label();
            this._lorvitorGDTIDLAbel = new System.Windows.Forms.Label();
            this._lorvitorGDTIDTextBox = new System.Windows.Forms.TextBox();
            this._pmsGDTIDLabel = new System.Windows.Forms.Label();
            this._pmsGDTIDTextBox = new System.Windows.Forms.TextBox();
            this._deviceMethodComboBox = new System.Windows.Forms.ComboBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this._optionsGroupBox = new System.Windows.Forms.GroupBox();
            this._removeGDTFileCheckBox = new System.Windows.Forms.CheckBox();
            this._enableSenderAndReceiverIDCheckbox = new System.Windows.Forms.CheckBox();
            this._allowReviewForAllCheckBox = new System.Windows.Forms.CheckBox();
            this._publishWhenClosing = new System.Windows.Forms.CheckBox();
            this._useContinuousExtensionsCheckBox = new System.Windows.Forms.CheckBox();
            this._allowPatientIDEditingCheckBox = new System.Windows.Forms.CheckBox();
            this._allowStudyCheckBox = new System.Windows.Forms.CheckBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this._gdtoptionsPage = new System.Windows.Forms.TabPage();
            this._exportToPMsPage = new System.Windows.Forms.TabPage();
            this._exportInterpretationNotesCheckBox = new System.Windows.Forms.CheckBox();
            this._foldersGroupBox = new System.Windows.Forms.GroupBox();
            this._browseArchiveButton = new System.Windows.Forms.Button();
            this._archiveFolderTextBox = new System.Windows.Forms.TextBox();
            this._reportArchiveFolderLabel = new System.Windows.Forms.Label();
            this._browseOutpurButton = new System.Windows.Forms.Button();
            this._outputFolderTextBox = new System.Windows.Forms.TextBox();
            this._outputFolderLabel = new System.Windows.Forms.Label();
            this._browseInputButton = new System.Windows.Forms.Button();
            this._inputFolderTextBox = new System.Windows.Forms.TextBox();
            this._inputFolderLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._reportContentTextBox = new System.Windows.Forms.TextBox();
            this._describeReportContentLabel = new System.Windows.Forms.Label();
            this._technicianCheckBox = new System.Windows.Forms.CheckBox();
            this._exportParametersGroupBox = new System.Windows.Forms.GroupBox();
            this._exportParametersCheckBox = new System.Windows.Forms.CheckBox();
            this._exportParametersEditLinkLabel = new System.Windows.Forms.LinkLabel();
            this._exportedParametersLabel = new System.Windows.Forms.Label();
            this._exportTablesGroupBox = new System.Windows.Forms.GroupBox();
            this._exportTablesCheckBox = new System.Windows.Forms.CheckBox();
            this._exportTablesEditLinkLabel = new System.Windows.Forms.LinkLabel();
            this._exportTablesLabel = new System.Windows.Forms.Label();
            this._mappingsPage = new System.Windows.Forms.TabPage();
            this._mapOnFieldNamesCheckBox = new System.Windows.Forms.CheckBox();
            this._fieldMappingsLabel = new System.Windows.Forms.Label();
            this._mappingsGridView = new System.Windows.Forms.DataGridView();
            this.GDT_ID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MapsTo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._importExportPage = new System.Windows.Forms.TabPage();
            this._importGDTConfigurationButton = new System.Windows.Forms.Button();
            this._exportGDTConfigurationButton = new System.Windows.Forms.Button();
            this._gdtSettingsGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this._optionsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this._gdtoptionsPage.SuspendLayout();
            this._exportToPMsPage.SuspendLayout();
            this._foldersGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._exportParametersGroupBox.SuspendLayout();
            this._exportTablesGroupBox.SuspendLayout();
            this._mappingsPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._mappingsGridView)).BeginInit();
            this._importExportPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gdtSettingsGroupBox
            // 
            this._gdtSettingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gdtSettingsGroupBox.Controls.Add(this.tableLayoutPanel1);
            this._gdtSettingsGroupBox.Controls.Add(this.pictureBox3);
            this._gdtSettingsGroupBox.Location = new System.Drawing.Point(6, 6);
            this._gdtSettingsGroupBox.Name = "_gdtSettingsGroupBox";
            this._gdtSettingsGroupBox.Size = new System.Drawing.Size(509, 213);
            this._gdtSettingsGroupBox.TabIndex = 0;
            this._gdtSettingsGroupBox.TabStop = false;
            this._gdtSettingsGroupBox.Text = "GDT Settings";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._importFileNameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._ecportFilenameLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._importFilenameTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._exportFilenameTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._gdtVersionLabel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._characterSetLabel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._gdtVersionComboBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._characterSetComboBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this._deviceAndMethodLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._lorvitorGDTIDLAbel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this._lorvitorGDTIDTextBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this._pmsGDTIDLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this._pmsGDTIDTextBox, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this._deviceMethodComboBox, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(60, 20);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(443, 188);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _importFileNameLabel
            // 
            this._importFileNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._importFileNameLabel.AutoSize = true;
            this._importFileNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._importFileNameLabel.Location = new System.Drawing.Point(23, 6);
            this._importFileNameLabel.Name = "_importFileNameLabel";
            this._importFileNameLabel.Size = new System.Drawing.Size(84, 13);
            this._importFileNameLabel.TabIndex = 0;
            this._importFileNameLabel.Text = "Import Filename:";
            // 
            // _ecportFilenameLabel
            // 
            this._ecportFilenameLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ecportFilenameLabel.AutoSize = true;
            this._ecportFilenameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._ecportFilenameLabel.Location = new System.Drawing.Point(22, 32);
            this._ecportFilenameLabel.Name = "_ecportFilenameLabel";
            this._ecportFilenameLabel.Size = new System.Drawing.Size(85, 13);
            this._ecportFilenameLabel.TabIndex = 2;
            this._ecportFilenameLabel.Text = "Export Filename:";
            // 
            // _importFilenameTextBox
            // 
            this._importFilenameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._importFilenameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._importFilenameTextBox.Location = new System.Drawing.Point(113, 3);
            this._importFilenameTextBox.Name = "_importFilenameTextBox";
            this._importFilenameTextBox.Size = new System.Drawing.Size(327, 20);
            this._importFilenameTextBox.TabIndex = 1;
            // 
            // _exportFilenameTextBox
            // 
            this._exportFilenameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._exportFilenameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._exportFilenameTextBox.Location = new System.Drawing.Point(113, 29);
            this._exportFilenameTextBox.Name = "_exportFilenameTextBox";
            this._exportFilenameTextBox.Size = new System.Drawing.Size(327, 20);
            this._exportFilenameTextBox.TabIndex = 3;
            // 
            // _gdtVersionLabel
            // 
            this._gdtVersionLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._gdtVersionLabel.AutoSize = true;
            this._gdtVersionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._gdtVersionLabel.Location = new System.Drawing.Point(36, 86);
            this._gdtVersionLabel.Name = "_gdtVersionLabel";
            this._gdtVersionLabel.Size = new System.Drawing.Size(71, 13);
            this._gdtVersionLabel.TabIndex = 6;
            this._gdtVersionLabel.Text = "GDT Version:";
            // 
            // _characterSetLabel
            // 
            this._characterSetLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._characterSetLabel.AutoSize = true;
            this._characterSetLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._characterSetLabel.Location = new System.Drawing.Point(32, 113);
            this._characterSetLabel.Name = "_characterSetLabel";
            this._characterSetLabel.Size = new System.Drawing.Size(75, 13);
            this._characterSetLabel.TabIndex = 8;
            this._characterSetLabel.Text = "Character Set:";
            // 
            // _gdtVersionComboBox
            // 
            this._gdtVersionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._gdtVersionComboBox.FormattingEnabled = true;
            this._gdtVersionComboBox.Location = new System.Drawing.Point(113, 82);
            this._gdtVersionComboBox.Name = "_gdtVersionComboBox";
            this._gdtVersionComboBox.Size = new System.Drawing.Size(162, 21);
            this._gdtVersionComboBox.TabIndex = 7;
            // 
            // _characterSetComboBox
            // 
            this._characterSetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._characterSetComboBox.FormattingEnabled = true;
            this._characterSetComboBox.Location = new System.Drawing.Point(113, 109);
            this._characterSetComboBox.Name = "_characterSetComboBox";
            this._characterSetComboBox.Size = new System.Drawing.Size(162, 21);
            this._characterSetComboBox.TabIndex = 9;
            // 
            // _deviceAndMethodLabel
            // 
            this._deviceAndMethodLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._deviceAndMethodLabel.AutoSize = true;
            this._deviceAndMethodLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._deviceAndMethodLabel.Location = new System.Drawing.Point(3, 59);
            this._deviceAndMethodLabel.Name = "_deviceAndMethodLabel";
            this._deviceAndMethodLabel.Size = new System.Drawing.Size(104, 13);
            this._deviceAndMethodLabel.TabIndex = 4;
            this._deviceAndMethodLabel.Text = "Device and Method:";
            // 
            // _lorvitorGDTIDLAbel
            // 
            this._lorvitorGDTIDLAbel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lorvitorGDTIDLAbel.AutoSize = true;
            this._lorvitorGDTIDLAbel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._lorvitorGDTIDLAbel.Location = new System.Drawing.Point(38, 139);
            this._lorvitorGDTIDLAbel.Name = "_lorvitorGDTIDLAbel";
            this._lorvitorGDTIDLAbel.Size = new System.Drawing.Size(69, 13);
            this._lorvitorGDTIDLAbel.TabIndex = 10;
            this._lorvitorGDTIDLAbel.Text = "Lorvitor GDT ID:";
            // 
            // _lorvitorGDTIDTextBox
            // 
            this._lorvitorGDTIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lorvitorGDTIDTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._lorvitorGDTIDTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lorvitorGDTIDTextBox.Location = new System.Drawing.Point(113, 136);
            this._lorvitorGDTIDTextBox.Name = "_lorvitorGDTIDTextBox";
            this._lorvitorGDTIDTextBox.ReadOnly = true;
            this._lorvitorGDTIDTextBox.Size = new System.Drawing.Size(327, 20);
            this._lorvitorGDTIDTextBox.TabIndex = 11;
            this._lorvitorGDTIDTextBox.Text = "LORVITOR_T3";
            // 
            // _pmsGDTIDLabel
            // 
            this._pmsGDTIDLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._pmsGDTIDLabel.AutoSize = true;
            this._pmsGDTIDLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._pmsGDTIDLabel.Location = new System.Drawing.Point(34, 165);
            this._pmsGDTIDLabel.Name = "_pmsGDTIDLabel";
            this._pmsGDTIDLabel.Size = new System.Drawing.Size(73, 13);
            this._pmsGDTIDLabel.TabIndex = 12;
            this._pmsGDTIDLabel.Text = "PMS GDT ID:";
            // 
            // _pmsGDTIDTextBox
            // 
            this._pmsGDTIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._pmsGDTIDTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pmsGDTIDTextBox.Location = new System.Drawing.Point(113, 162);
            this._pmsGDTIDTextBox.Name = "_pmsGDTIDTextBox";
            this._pmsGDTIDTextBox.Size = new System.Drawing.Size(327, 20);
            this._pmsGDTIDTextBox.TabIndex = 13;
            // 
            // _deviceMethodComboBox
            // 
            this._deviceMethodComboBox.FormattingEnabled = true;
            this._deviceMethodComboBox.Items.AddRange(new object[] {
            "APNO00",
            "APNO01",
            "APNO02",
            "EKG00",
            "EKG01",
            "EKG02",
            "EKG03",
            "EKG04",
            "NEUR00",
            "NEUR01"});
            this._deviceMethodComboBox.Location = new System.Drawing.Point(113, 55);
            this._deviceMethodComboBox.Name = "_deviceMethodComboBox";
            this._deviceMethodComboBox.Size = new System.Drawing.Size(162, 21);
            this._deviceMethodComboBox.TabIndex = 5;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::BraneRix.GDTInterface.Properties.Resources.Refresh_Record_32_n_p;
            this.pictureBox3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox3.Location = new System.Drawing.Point(12, 20);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(38, 38);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // _optionsGroupBox
            // 
            this._optionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._optionsGroupBox.Controls.Add(this._removeGDTFileCheckBox);
            this._optionsGroupBox.Controls.Add(this._enableSenderAndReceiverIDCheckbox);
            this._optionsGroupBox.Controls.Add(this._allowReviewForAllCheckBox);
            this._optionsGroupBox.Controls.Add(this._publishWhenClosing);
            this._optionsGroupBox.Controls.Add(this._useContinuousExtensionsCheckBox);
            this._optionsGroupBox.Controls.Add(this._allowPatientIDEditingCheckBox);
            this._optionsGroupBox.Controls.Add(this._allowStudyCheckBox);
            this._optionsGroupBox.Controls.Add(this.pictureBox2);
            this._optionsGroupBox.Location = new System.Drawing.Point(6, 225);
            this._optionsGroupBox.Name = "_optionsGroupBox";
            this._optionsGroupBox.Size = new System.Drawing.Size(509, 186);
            this._optionsGroupBox.TabIndex = 1;
            this._optionsGroupBox.TabStop = false;
            this._optionsGroupBox.Text = "Options";
            // 
            // _removeGDTFileCheckBox
            // 
            this._removeGDTFileCheckBox.AutoSize = true;
            this._removeGDTFileCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._removeGDTFileCheckBox.Location = new System.Drawing.Point(60, 161);
            this._removeGDTFileCheckBox.Name = "_removeGDTFileCheckBox";
            this._removeGDTFileCheckBox.Size = new System.Drawing.Size(249, 17);
            this._removeGDTFileCheckBox.TabIndex = 6;
            this._removeGDTFileCheckBox.Text = "Remove GDT files after import (6301 and 6302)";
            this._removeGDTFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // _enableSenderAndReceiverIDCheckbox
            // 
            this._enableSenderAndReceiverIDCheckbox.AutoSize = true;
            this._enableSenderAndReceiverIDCheckbox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._enableSenderAndReceiverIDCheckbox.Location = new System.Drawing.Point(60, 138);
            this._enableSenderAndReceiverIDCheckbox.Name = "_enableSenderAndReceiverIDCheckbox";
            this._enableSenderAndReceiverIDCheckbox.Size = new System.Drawing.Size(170, 17);
            this._enableSenderAndReceiverIDCheckbox.TabIndex = 5;
            this._enableSenderAndReceiverIDCheckbox.Text = "Enable sender and receiver ID";
            this._enableSenderAndReceiverIDCheckbox.UseVisualStyleBackColor = true;
            // 
            // _allowReviewForAllCheckBox
            // 
            this._allowReviewForAllCheckBox.AutoSize = true;
            this._allowReviewForAllCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._allowReviewForAllCheckBox.Location = new System.Drawing.Point(60, 115);
            this._allowReviewForAllCheckBox.Name = "_allowReviewForAllCheckBox";
            this._allowReviewForAllCheckBox.Size = new System.Drawing.Size(283, 17);
            this._allowReviewForAllCheckBox.TabIndex = 4;
            this._allowReviewForAllCheckBox.Text = "Allow review for all messages, includes 6301 and 6302";
            this._allowReviewForAllCheckBox.UseVisualStyleBackColor = true;
            // 
            // _publishWhenClosing
            // 
            this._publishWhenClosing.AutoSize = true;
            this._publishWhenClosing.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._publishWhenClosing.Location = new System.Drawing.Point(60, 92);
            this._publishWhenClosing.Name = "_publishWhenClosing";
            this._publishWhenClosing.Size = new System.Drawing.Size(180, 17);
            this._publishWhenClosing.TabIndex = 3;
            this._publishWhenClosing.Text = "Publish when recording is closed";
            this._publishWhenClosing.UseVisualStyleBackColor = true;
            // 
            // _useContinuousExtensionsCheckBox
            // 
            this._useContinuousExtensionsCheckBox.AutoSize = true;
            this._useContinuousExtensionsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._useContinuousExtensionsCheckBox.Location = new System.Drawing.Point(60, 69);
            this._useContinuousExtensionsCheckBox.Name = "_useContinuousExtensionsCheckBox";
            this._useContinuousExtensionsCheckBox.Size = new System.Drawing.Size(227, 17);
            this._useContinuousExtensionsCheckBox.TabIndex = 2;
            this._useContinuousExtensionsCheckBox.Text = "Use Continuous Extensions (001, 002 etc.)";
            this._useContinuousExtensionsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _allowPatientIDEditingCheckBox
            // 
            this._allowPatientIDEditingCheckBox.AutoSize = true;
            this._allowPatientIDEditingCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._allowPatientIDEditingCheckBox.Location = new System.Drawing.Point(60, 46);
            this._allowPatientIDEditingCheckBox.Name = "_allowPatientIDEditingCheckBox";
            this._allowPatientIDEditingCheckBox.Size = new System.Drawing.Size(146, 17);
            this._allowPatientIDEditingCheckBox.TabIndex = 1;
            this._allowPatientIDEditingCheckBox.Text = "Allow editing of patient ID";
            this._allowPatientIDEditingCheckBox.UseVisualStyleBackColor = true;
            this._allowPatientIDEditingCheckBox.CheckedChanged += new System.EventHandler(this._allowPatientIDEditingCheckBox_CheckedChanged_1);
            // 
            // _allowStudyCheckBox
            // 
            this._allowStudyCheckBox.AutoSize = true;
            this._allowStudyCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._allowStudyCheckBox.Location = new System.Drawing.Point(60, 23);
            this._allowStudyCheckBox.Name = "_allowStudyCheckBox";
            this._allowStudyCheckBox.Size = new System.Drawing.Size(258, 17);
            this._allowStudyCheckBox.TabIndex = 0;
            this._allowStudyCheckBox.Text = "Allow starting a new recording without using GDT";
            this._allowStudyCheckBox.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::BraneRix.GDTInterface.Properties.Resources.Options_1_32_n_p;
            this.pictureBox2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox2.Location = new System.Drawing.Point(12, 23);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(38, 38);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label7, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.textBox3, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 37);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(434, 14);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 20);
            this.label6.TabIndex = 0;
            this.label6.Text = "Import Filename:";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(3, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 20);
            this.label7.TabIndex = 0;
            this.label7.Text = "Export Filename:";
            // 
            // textBox3
            // 
            this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox3.Location = new System.Drawing.Point(23, 3);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(408, 20);
            this.textBox3.TabIndex = 1;
            // 
            // textBox4
            // 
            this.textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox4.Location = new System.Drawing.Point(94, 10);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(337, 20);
            this.textBox4.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this._gdtoptionsPage);
            this.tabControl1.Controls.Add(this._exportToPMsPage);
            this.tabControl1.Controls.Add(this._mappingsPage);
            this.tabControl1.Controls.Add(this._importExportPage);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(529, 567);
            this.tabControl1.TabIndex = 0;
            // 
            // _gdtoptionsPage
            // 
            this._gdtoptionsPage.AutoScroll = true;
            this._gdtoptionsPage.Controls.Add(this._optionsGroupBox);
            this._gdtoptionsPage.Controls.Add(this._gdtSettingsGroupBox);
            this._gdtoptionsPage.Location = new System.Drawing.Point(4, 22);
            this._gdtoptionsPage.Name = "_gdtoptionsPage";
            this._gdtoptionsPage.Padding = new System.Windows.Forms.Padding(3);
            this._gdtoptionsPage.Size = new System.Drawing.Size(521, 541);
            this._gdtoptionsPage.TabIndex = 0;
            this._gdtoptionsPage.Text = "GDT Options";
            this._gdtoptionsPage.UseVisualStyleBackColor = true;
            // 
            // _exportToPMsPage
            // 
            this._exportToPMsPage.AutoScroll = true;
            this._exportToPMsPage.Controls.Add(this._exportInterpretationNotesCheckBox);
            this._exportToPMsPage.Controls.Add(this._foldersGroupBox);
            this._exportToPMsPage.Controls.Add(this._reportContentTextBox);
            this._exportToPMsPage.Controls.Add(this._describeReportContentLabel);
            this._exportToPMsPage.Controls.Add(this._technicianCheckBox);
            this._exportToPMsPage.Controls.Add(this._exportParametersGroupBox);
            this._exportToPMsPage.Controls.Add(this._exportTablesGroupBox);
            this._exportToPMsPage.Location = new System.Drawing.Point(4, 22);
            this._exportToPMsPage.Name = "_exportToPMsPage";
            this._exportToPMsPage.Padding = new System.Windows.Forms.Padding(3);
            this._exportToPMsPage.Size = new System.Drawing.Size(521, 541);
            this._exportToPMsPage.TabIndex = 1;
            this._exportToPMsPage.Text = "Export to PMs";
            this._exportToPMsPage.UseVisualStyleBackColor = true;
            // 
            // _exportInterpretationNotesCheckBox
            // 
            this._exportInterpretationNotesCheckBox.AutoSize = true;
            this._exportInterpretationNotesCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._exportInterpretationNotesCheckBox.Location = new System.Drawing.Point(16, 430);
            this._exportInterpretationNotesCheckBox.Name = "_exportInterpretationNotesCheckBox";
            this._exportInterpretationNotesCheckBox.Size = new System.Drawing.Size(152, 17);
            this._exportInterpretationNotesCheckBox.TabIndex = 6;
            this._exportInterpretationNotesCheckBox.Text = "Export Interpretation Notes";
            this._exportInterpretationNotesCheckBox.UseVisualStyleBackColor = true;
            // 
            // _foldersGroupBox
            // 
            this._foldersGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._foldersGroupBox.Controls.Add(this._browseArchiveButton);
            this._foldersGroupBox.Controls.Add(this._archiveFolderTextBox);
            this._foldersGroupBox.Controls.Add(this._reportArchiveFolderLabel);
            this._foldersGroupBox.Controls.Add(this._browseOutpurButton);
            this._foldersGroupBox.Controls.Add(this._outputFolderTextBox);
            this._foldersGroupBox.Controls.Add(this._outputFolderLabel);
            this._foldersGroupBox.Controls.Add(this._browseInputButton);
            this._foldersGroupBox.Controls.Add(this._inputFolderTextBox);
            this._foldersGroupBox.Controls.Add(this._inputFolderLabel);
            this._foldersGroupBox.Controls.Add(this.pictureBox1);
            this._foldersGroupBox.Location = new System.Drawing.Point(6, 6);
            this._foldersGroupBox.Name = "_foldersGroupBox";
            this._foldersGroupBox.Size = new System.Drawing.Size(506, 156);
            this._foldersGroupBox.TabIndex = 0;
            this._foldersGroupBox.TabStop = false;
            this._foldersGroupBox.Text = "Folders";
            // 
            // _browseArchiveButton
            // 
            this._browseArchiveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseArchiveButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._browseArchiveButton.Location = new System.Drawing.Point(460, 120);
            this._browseArchiveButton.Name = "_browseArchiveButton";
            this._browseArchiveButton.Size = new System.Drawing.Size(28, 23);
            this._browseArchiveButton.TabIndex = 8;
            this._browseArchiveButton.Text = "...";
            this._browseArchiveButton.UseVisualStyleBackColor = true;
            this._browseArchiveButton.Click += new System.EventHandler(this._browseArchiveButton_Click);
            // 
            // _archiveFolderTextBox
            // 
            this._archiveFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._archiveFolderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._archiveFolderTextBox.Location = new System.Drawing.Point(60, 123);
            this._archiveFolderTextBox.Name = "_archiveFolderTextBox";
            this._archiveFolderTextBox.Size = new System.Drawing.Size(394, 20);
            this._archiveFolderTextBox.TabIndex = 7;
            // 
            // _reportArchiveFolderLabel
            // 
            this._reportArchiveFolderLabel.AutoSize = true;
            this._reportArchiveFolderLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._reportArchiveFolderLabel.Location = new System.Drawing.Point(57, 106);
            this._reportArchiveFolderLabel.Name = "_reportArchiveFolderLabel";
            this._reportArchiveFolderLabel.Size = new System.Drawing.Size(113, 13);
            this._reportArchiveFolderLabel.TabIndex = 6;
            this._reportArchiveFolderLabel.Text = "Report Archive Folder:";
            // 
            // _browseOutpurButton
            // 
            this._browseOutpurButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseOutpurButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._browseOutpurButton.Location = new System.Drawing.Point(460, 77);
            this._browseOutpurButton.Name = "_browseOutpurButton";
            this._browseOutpurButton.Size = new System.Drawing.Size(28, 23);
            this._browseOutpurButton.TabIndex = 5;
            this._browseOutpurButton.Text = "...";
            this._browseOutpurButton.UseVisualStyleBackColor = true;
            this._browseOutpurButton.Click += new System.EventHandler(this._browseOutpurButton_Click);
            // 
            // _outputFolderTextBox
            // 
            this._outputFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._outputFolderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._outputFolderTextBox.Location = new System.Drawing.Point(60, 79);
            this._outputFolderTextBox.Name = "_outputFolderTextBox";
            this._outputFolderTextBox.Size = new System.Drawing.Size(394, 20);
            this._outputFolderTextBox.TabIndex = 4;
            // 
            // _outputFolderLabel
            // 
            this._outputFolderLabel.AutoSize = true;
            this._outputFolderLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._outputFolderLabel.Location = new System.Drawing.Point(57, 63);
            this._outputFolderLabel.Name = "_outputFolderLabel";
            this._outputFolderLabel.Size = new System.Drawing.Size(74, 13);
            this._outputFolderLabel.TabIndex = 3;
            this._outputFolderLabel.Text = "Output Folder:";
            // 
            // _browseInputButton
            // 
            this._browseInputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseInputButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._browseInputButton.Location = new System.Drawing.Point(460, 34);
            this._browseInputButton.Name = "_browseInputButton";
            this._browseInputButton.Size = new System.Drawing.Size(28, 23);
            this._browseInputButton.TabIndex = 2;
            this._browseInputButton.Text = "...";
            this._browseInputButton.UseVisualStyleBackColor = true;
            this._browseInputButton.Click += new System.EventHandler(this._browseInputButton_Click);
            // 
            // _inputFolderTextBox
            // 
            this._inputFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._inputFolderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._inputFolderTextBox.Location = new System.Drawing.Point(60, 36);
            this._inputFolderTextBox.Name = "_inputFolderTextBox";
            this._inputFolderTextBox.Size = new System.Drawing.Size(394, 20);
            this._inputFolderTextBox.TabIndex = 1;
            // 
            // _inputFolderLabel
            // 
            this._inputFolderLabel.AutoSize = true;
            this._inputFolderLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._inputFolderLabel.Location = new System.Drawing.Point(57, 20);
            this._inputFolderLabel.Name = "_inputFolderLabel";
            this._inputFolderLabel.Size = new System.Drawing.Size(66, 13);
            this._inputFolderLabel.TabIndex = 0;
            this._inputFolderLabel.Text = "Input Folder:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BraneRix.GDTInterface.Properties.Resources.Up_Folder_32_n_p;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(12, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(38, 38);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // _reportContentTextBox
            // 
            this._reportContentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._reportContentTextBox.Location = new System.Drawing.Point(16, 376);
            this._reportContentTextBox.Name = "_reportContentTextBox";
            this._reportContentTextBox.Size = new System.Drawing.Size(490, 20);
            this._reportContentTextBox.TabIndex = 4;
            // 
            // _describeReportContentLabel
            // 
            this._describeReportContentLabel.AutoSize = true;
            this._describeReportContentLabel.Location = new System.Drawing.Point(13, 359);
            this._describeReportContentLabel.Name = "_describeReportContentLabel";
            this._describeReportContentLabel.Size = new System.Drawing.Size(121, 13);
            this._describeReportContentLabel.TabIndex = 3;
            this._describeReportContentLabel.Text = "Describe report content:";
            // 
            // _technicianCheckBox
            // 
            this._technicianCheckBox.AutoSize = true;
            this._technicianCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._technicianCheckBox.Location = new System.Drawing.Point(16, 407);
            this._technicianCheckBox.Name = "_technicianCheckBox";
            this._technicianCheckBox.Size = new System.Drawing.Size(164, 17);
            this._technicianCheckBox.TabIndex = 5;
            this._technicianCheckBox.Text = "Export Technician Comments";
            this._technicianCheckBox.UseVisualStyleBackColor = true;
            // 
            // _exportParametersGroupBox
            // 
            this._exportParametersGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._exportParametersGroupBox.Controls.Add(this._exportParametersCheckBox);
            this._exportParametersGroupBox.Controls.Add(this._exportParametersEditLinkLabel);
            this._exportParametersGroupBox.Controls.Add(this._exportedParametersLabel);
            this._exportParametersGroupBox.Location = new System.Drawing.Point(6, 263);
            this._exportParametersGroupBox.Name = "_exportParametersGroupBox";
            this._exportParametersGroupBox.Size = new System.Drawing.Size(506, 89);
            this._exportParametersGroupBox.TabIndex = 2;
            this._exportParametersGroupBox.TabStop = false;
            this._exportParametersGroupBox.Text = "Export Parameters";
            // 
            // _exportParametersCheckBox
            // 
            this._exportParametersCheckBox.AutoSize = true;
            this._exportParametersCheckBox.Location = new System.Drawing.Point(10, 20);
            this._exportParametersCheckBox.Name = "_exportParametersCheckBox";
            this._exportParametersCheckBox.Size = new System.Drawing.Size(176, 17);
            this._exportParametersCheckBox.TabIndex = 0;
            this._exportParametersCheckBox.Text = "Export the following parameters:";
            this._exportParametersCheckBox.UseVisualStyleBackColor = true;
            this._exportParametersCheckBox.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // _exportParametersEditLinkLabel
            // 
            this._exportParametersEditLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._exportParametersEditLinkLabel.Enabled = false;
            this._exportParametersEditLinkLabel.Location = new System.Drawing.Point(355, 70);
            this._exportParametersEditLinkLabel.Name = "_exportParametersEditLinkLabel";
            this._exportParametersEditLinkLabel.Size = new System.Drawing.Size(145, 15);
            this._exportParametersEditLinkLabel.TabIndex = 2;
            this._exportParametersEditLinkLabel.TabStop = true;
            this._exportParametersEditLinkLabel.Text = "Edit...";
            this._exportParametersEditLinkLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._exportParametersEditLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // _exportedParametersLabel
            // 
            this._exportedParametersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._exportedParametersLabel.AutoEllipsis = true;
            this._exportedParametersLabel.Enabled = false;
            this._exportedParametersLabel.Location = new System.Drawing.Point(10, 40);
            this._exportedParametersLabel.Name = "_exportedParametersLabel";
            this._exportedParametersLabel.Size = new System.Drawing.Size(485, 30);
            this._exportedParametersLabel.TabIndex = 1;
            // 
            // _exportTablesGroupBox
            // 
            this._exportTablesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._exportTablesGroupBox.Controls.Add(this._exportTablesCheckBox);
            this._exportTablesGroupBox.Controls.Add(this._exportTablesEditLinkLabel);
            this._exportTablesGroupBox.Controls.Add(this._exportTablesLabel);
            this._exportTablesGroupBox.Location = new System.Drawing.Point(6, 168);
            this._exportTablesGroupBox.Name = "_exportTablesGroupBox";
            this._exportTablesGroupBox.Size = new System.Drawing.Size(506, 89);
            this._exportTablesGroupBox.TabIndex = 1;
            this._exportTablesGroupBox.TabStop = false;
            this._exportTablesGroupBox.Text = "Export Tables";
            // 
            // _exportTablesCheckBox
            // 
            this._exportTablesCheckBox.AutoSize = true;
            this._exportTablesCheckBox.Location = new System.Drawing.Point(10, 20);
            this._exportTablesCheckBox.Name = "_exportTablesCheckBox";
            this._exportTablesCheckBox.Size = new System.Drawing.Size(192, 17);
            this._exportTablesCheckBox.TabIndex = 0;
            this._exportTablesCheckBox.Text = "Export the following table elements:";
            this._exportTablesCheckBox.UseVisualStyleBackColor = true;
            this._exportTablesCheckBox.CheckedChanged += new System.EventHandler(this._exportTablesCheckBox_CheckedChanged);
            // 
            // _exportTablesEditLinkLabel
            // 
            this._exportTablesEditLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._exportTablesEditLinkLabel.Enabled = false;
            this._exportTablesEditLinkLabel.Location = new System.Drawing.Point(358, 71);
            this._exportTablesEditLinkLabel.Name = "_exportTablesEditLinkLabel";
            this._exportTablesEditLinkLabel.Size = new System.Drawing.Size(142, 15);
            this._exportTablesEditLinkLabel.TabIndex = 2;
            this._exportTablesEditLinkLabel.TabStop = true;
            this._exportTablesEditLinkLabel.Text = "Edit...";
            this._exportTablesEditLinkLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._exportTablesEditLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._exportTablesEditLinkLabel_LinkClicked);
            // 
            // _exportTablesLabel
            // 
            this._exportTablesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._exportTablesLabel.AutoEllipsis = true;
            this._exportTablesLabel.Enabled = false;
            this._exportTablesLabel.Location = new System.Drawing.Point(10, 40);
            this._exportTablesLabel.Name = "_exportTablesLabel";
            this._exportTablesLabel.Size = new System.Drawing.Size(485, 30);
            this._exportTablesLabel.TabIndex = 1;
            // 
            // _mappingsPage
            // 
            this._mappingsPage.AutoScroll = true;
            this._mappingsPage.Controls.Add(this._mapOnFieldNamesCheckBox);
            this._mappingsPage.Controls.Add(this._fieldMappingsLabel);
            this._mappingsPage.Controls.Add(this._mappingsGridView);
            this._mappingsPage.Location = new System.Drawing.Point(4, 22);
            this._mappingsPage.Name = "_mappingsPage";
            this._mappingsPage.Size = new System.Drawing.Size(521, 541);
            this._mappingsPage.TabIndex = 2;
            this._mappingsPage.Text = "Mappings";
            this._mappingsPage.UseVisualStyleBackColor = true;
            // 
            // _mapOnFieldNamesCheckBox
            // 
            this._mapOnFieldNamesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._mapOnFieldNamesCheckBox.AutoSize = true;
            this._mapOnFieldNamesCheckBox.Location = new System.Drawing.Point(13, 433);
            this._mapOnFieldNamesCheckBox.Name = "_mapOnFieldNamesCheckBox";
            this._mapOnFieldNamesCheckBox.Size = new System.Drawing.Size(194, 17);
            this._mapOnFieldNamesCheckBox.TabIndex = 2;
            this._mapOnFieldNamesCheckBox.Text = "Mappings only made on field names";
            this._mapOnFieldNamesCheckBox.UseVisualStyleBackColor = true;
            // 
            // _fieldMappingsLabel
            // 
            this._fieldMappingsLabel.AutoSize = true;
            this._fieldMappingsLabel.Location = new System.Drawing.Point(13, 19);
            this._fieldMappingsLabel.Name = "_fieldMappingsLabel";
            this._fieldMappingsLabel.Size = new System.Drawing.Size(81, 13);
            this._fieldMappingsLabel.TabIndex = 1;
            this._fieldMappingsLabel.Text = "Field Mappings:";
            // 
            // _mappingsGridView
            // 
            this._mappingsGridView.AllowUserToResizeRows = false;
            this._mappingsGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._mappingsGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._mappingsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._mappingsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GDT_ID,
            this.FieldName,
            this.MapsTo});
            this._mappingsGridView.Location = new System.Drawing.Point(13, 35);
            this._mappingsGridView.Name = "_mappingsGridView";
            this._mappingsGridView.ShowCellErrors = false;
            this._mappingsGridView.ShowCellToolTips = false;
            this._mappingsGridView.ShowRowErrors = false;
            this._mappingsGridView.Size = new System.Drawing.Size(492, 392);
            this._mappingsGridView.TabIndex = 0;
            this._mappingsGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._mappingsGridView_DataError);
            // 
            // GDT_ID
            // 
            this.GDT_ID.DataPropertyName = "GDT_ID";
            this.GDT_ID.HeaderText = "GDT ID";
            this.GDT_ID.Items.AddRange(new object[] {
            "6330",
            "6332",
            "6334",
            "6336",
            "6338",
            "6340",
            "6342",
            "6344",
            "6346",
            "6348",
            "6350",
            "6352",
            "6354",
            "6356",
            "6358"});
            this.GDT_ID.Name = "GDT_ID";
            // 
            // FieldName
            // 
            this.FieldName.DataPropertyName = "FieldName";
            this.FieldName.FillWeight = 150F;
            this.FieldName.HeaderText = "Field Name";
            this.FieldName.Name = "FieldName";
            // 
            // MapsTo
            // 
            this.MapsTo.DataPropertyName = "MapsTo";
            this.MapsTo.FillWeight = 150F;
            this.MapsTo.HeaderText = "Maps To...";
            this.MapsTo.Name = "MapsTo";
            // 
            // _importExportPage
            // 
            this._importExportPage.AutoScroll = true;
            this._importExportPage.Controls.Add(this._importGDTConfigurationButton);
            this._importExportPage.Controls.Add(this._exportGDTConfigurationButton);
            this._importExportPage.Location = new System.Drawing.Point(4, 22);
            this._importExportPage.Name = "_importExportPage";
            this._importExportPage.Size = new System.Drawing.Size(521, 541);
            this._importExportPage.TabIndex = 3;
            this._importExportPage.Text = "Import/Export";
            this._importExportPage.UseVisualStyleBackColor = true;
            // 
            // _importGDTConfigurationButton
            // 
            this._importGDTConfigurationButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._importGDTConfigurationButton.Location = new System.Drawing.Point(68, 39);
            this._importGDTConfigurationButton.Name = "_importGDTConfigurationButton";
            this._importGDTConfigurationButton.Size = new System.Drawing.Size(382, 23);
            this._importGDTConfigurationButton.TabIndex = 2;
            this._importGDTConfigurationButton.Text = "Import GDT Configuration";
            this._importGDTConfigurationButton.UseVisualStyleBackColor = true;
            this._importGDTConfigurationButton.Click += new System.EventHandler(this._importGDTConfigurationButton_Click);
            // 
            // _exportGDTConfigurationButton
            // 
            this._exportGDTConfigurationButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._exportGDTConfigurationButton.Location = new System.Drawing.Point(68, 68);
            this._exportGDTConfigurationButton.Name = "_exportGDTConfigurationButton";
            this._exportGDTConfigurationButton.Size = new System.Drawing.Size(382, 23);
            this._exportGDTConfigurationButton.TabIndex = 3;
            this._exportGDTConfigurationButton.Text = "Export GDT Configuration";
            this._exportGDTConfigurationButton.UseVisualStyleBackColor = true;
            this._exportGDTConfigurationButton.Click += new System.EventHandler(this._exportGDTConfigurationButton_Click);
            // 
            // GDTOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl1);
            this.Name = "GDTOptionsControl";
            this.Size = new System.Drawing.Size(535, 573);
            this.Load += new System.EventHandler(this.GDTOptionsControl_Load);
            this._gdtSettingsGroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this._optionsGroupBox.ResumeLayout(false);
            this._optionsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this._gdtoptionsPage.ResumeLayout(false);
            this._exportToPMsPage.ResumeLayout(false);
            this._exportToPMsPage.PerformLayout();
            this._foldersGroupBox.ResumeLayout(false);
            this._foldersGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._exportParametersGroupBox.ResumeLayout(false);
            this._exportParametersGroupBox.PerformLayout();
            this._exportTablesGroupBox.ResumeLayout(false);
            this._exportTablesGroupBox.PerformLayout();
            this._mappingsPage.ResumeLayout(false);
            this._mappingsPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._mappingsGridView)).EndInit();
            this._importExportPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion ///////////////////////////////////////////////////////
    }
}
