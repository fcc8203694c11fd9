/*
 * Binds the HL7 interface settings object to a tabbed options page: Initialize loads the stored
 * settings and pushes them into the controls, and Apply pulls the controls back into the settings
 * and saves them. The controls are never the source of truth for everything: checked parameters
 * live in a separate list keyed by parameter definition, and mappings live in a DataTable bound to
 * the grid. Initialize must run before any handler that touches the application's parameters,
 * because the application reference is captured only there. Test connection and export also copy
 * the GUI into the settings first, but only Apply writes them to the application store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.CommonStrings;

namespace BraneRix.VLINKInterface
{
    [DesignTimeVisible(false)]
    public partial class VLinkOptionsControl : UserControl, IApplicationStorable
    {
        /// <summary>
        /// Definitions of the parameters checked for export; it is kept apart from the list view so
        /// a selection survives the list being rebuilt or filtered by the search box.
        /// </summary>
        private List<string> _selectedParameters = new List<string>();
        /// <summary>
        /// Captured by Initialize; the mappings grid, the parameter list, the search timer and
        /// import/export all read it, so they need Initialize to have run with a non-null
        /// application.
        /// </summary>
        private IApplication _application;
        /// <summary>
        /// Store that Initialize loads the settings from and Apply saves them to.
        /// </summary>
        private SettingsProperties _applicationSettingsProperties;

        public VLinkOptionsControl(SettingsProperties applicationSettingsProperties)
        {
            // Designer layout runs first so the localized texts below replace the designer's
            // default texts rather than being overwritten by them.
            InitializeComponent();

            _applicationSettingsProperties = applicationSettingsProperties;

            _connectionTabPage.Text = Strings.VLink_Connection;
            _fieldMappingsTabPage.Text = Strings.VLink_FieldMapping;
            _parametersTabPage.Text = Strings.Parameters;
            _importExportTabPage.Text = Strings.Tools;
            _fileNamesTabPage.Text = Strings.VLink_FileNames;

            _incomingDataGroupBox.Text = Strings.VLink_IncomingData;
            _connectionTypeLabel.Text = Strings.VLink_ConnectionType;
            _selectTableLabel.Text = Strings.VLink_SelectTable;
            _outgoingDataGroupBax.Text = Strings.VLink_OutgoingData;
            _folderLocationLabel.Text = Strings.VLink_FolderLocation;

            _allowStartingRecordingCheckBox.Text = Strings.VLink_AllowStartingRecording;
            _checkAtStartupCheckBox.Text = Strings.VLink_CheckForNewMessages;
            _publishWhenClosing.Text = Strings.VLink_PublishWhenRecordingClosed;

            _vlinkFieldMapLabel.Text = Strings.VLink_FieldMap;
            _manageFieldsLinkLabel.Text = Strings.VLink_ManageFields;
            _importFieldsLinkLabel.Text = Strings.VLink_ImportFields;

            _selectParametersToExportLabel.Text = Strings.GDT_SelectParametersToExport;

            _importVLinkConfigurationButton.Text = Strings.VLink_ImportVLinkConfiguration;
            _exportVLinkConfigurationButton.Text = Strings.VLink_ExportVLinkConfiguration;
            _reportLocationLabel.Text = Strings.VLink_ReportLocation;
            _availableFieldsLabel.Text = Strings.VLink_AvailableFields;
            _reportsFileNameLabel.Text = Strings.VLink_ReportsFileName;
            _parameterFileNameLabel.Text = Strings.VLink_ParametersFileName;

            // Fixed list shown on the File Names tab under the Available Fields heading; unlike
            // the other captions it is not taken from the string resources.
            _availableFieldsDEscriptionLabel.Text =
                "[<any custom field>], [ReportTitle], [ReportID], [CurrentDateTime]," +
                " [UserName], [UserInitials], [UserEmail], [CompanyAddress], [CompanyEmail]," +
                " [CompanyLogo], [CompanyName], [CompanyWebSite], [SubjectID], [SubjectSocialSecurity]," +
                " [SubjectName], [SubjectNameUS], [SubjectFirstName], [SubjectMiddleName], [SubjectLastName]," +
                " [SubjectGender], [SubjectDOB], [SubjectHeight], [SubjectWeight], [SubjectBMI], [SubjectAge]," +
                " [SubjectAddress], [SubjectState], [SubjectCity], [SubjectEmail], [SubjectPhone], [SubjectPostalCode]," +
                " [RecordingDuration], [RecordingStartTime], [RecordingStartDate], [RecordingStopTime], [RecordingStopDate]," +
                " [RecordingStatus], [RecordingTags], [RecordingID], [TechnicianName]";

            _clearIntermediateDatabaseButton.Text = Strings.VLink_ClearIntermediateDatabase;

            columnHeader1.Text = Strings.Name;
            columnHeader2.Text = Strings.Description;

            // Add the Connection Types
            _ConnectionTypeComboBox.Items.Add(Strings.VLink_DBaseConnection);
            // Item order must match the VLinkSettings.ConnectionType enum, because the selected
            // index is cast straight to that enum in InternalApply and back in InternalInitialize.
            _ConnectionTypeComboBox.Items.Add(Strings.VLink_ODBCConnection);
            // Changes the index from -1 to 0, which fires the SelectedIndexChanged handler
            // attached in InitializeComponent and sets the location label's text.
            _ConnectionTypeComboBox.SelectedIndex = 0;
        }

        #region IApplicationOptionsControl Implementation...

        /// <summary>
        /// Called when the user accepts the options; it copies the GUI into the settings and then
        /// persists them to the application's settings store.
        /// </summary>
        public void Apply(IApplication application)
        {
            // With no application there is nothing to save to, so the GUI state is neither copied
            // nor persisted.
            if (application == null)
            {
                return;
            }

            InternalApply();

            // Save the settings to the application.
            _settings.Save(_applicationSettingsProperties);
        }

        /// <summary>
        /// Copies every control into the settings object without persisting it, so the
        /// test-connection and export handlers can reuse it to work on unsaved edits.
        /// </summary>
        private void InternalApply()
        {
            // Save the GUI state to the settings store.
            _settings.Connection = (VLinkSettings.ConnectionType)_ConnectionTypeComboBox.SelectedIndex;
            _settings.DatabaseLocation = _databaseLocationTextBox.Text;
            _settings.DatabaseName = _selectTableComboBox.Text;
            // Inverted: a checked "allow starting a recording" box means strict data exchange is
            // off.
            _settings.StrictDataExchange = !_allowStartingRecordingCheckBox.Checked;
            _settings.CheckAtStartup = _checkAtStartupCheckBox.Checked;
            _settings.OutputFolder = _outgoingFolderTextBox.Text;
            _settings.PublishWhenClosing = _publishWhenClosing.Checked;
            _settings.ReportsFileName = _reportFileNameTextBox.Text;
            _settings.ParametersFileName = _parametersFileNameTExtBox.Text;
            _settings.ReportLocation = _reportLocationTextBox.Text;

            // Parameters and mappings are rebuilt from scratch in the settings, so removals in the
            // GUI also disappear from the store.
            StoreParameters();
            StoreMappings();
        }

        /// <summary>
        /// Called when the options page is shown; it remembers the application, loads saved
        /// settings, then mirrors them into the controls.
        /// </summary>
        public void Initialize(IApplication application)
        {
            if (application == null)
            {
                return;
            }

            _application = application;

            // Load the application state into the settings store.
            _settings.Load(_applicationSettingsProperties);

            // Reflect the settings store in the GUI.
            InternalInitialize();
        }

        /// <summary>
        /// Pushes the settings into the controls; also used after importing a configuration to
        /// resynchronize the GUI.
        /// </summary>
        private void InternalInitialize()
        {
            _ConnectionTypeComboBox.SelectedIndex = (int)_settings.Connection;
            // Setting this text fires TextChanged, which repopulates the table list and may
            // auto-select its first table; assigning the table name on the next line afterwards
            // lets the saved name take precedence over that auto-selection.
            _databaseLocationTextBox.Text = _settings.DatabaseLocation;
            _selectTableComboBox.Text = _settings.DatabaseName;
            // Inverse of the mapping in InternalApply, so a round trip leaves StrictDataExchange
            // unchanged.
            _allowStartingRecordingCheckBox.Checked = !_settings.StrictDataExchange;
            _outgoingFolderTextBox.Text = _settings.OutputFolder;
            _checkAtStartupCheckBox.Checked = _settings.CheckAtStartup;
            _publishWhenClosing.Checked = _settings.PublishWhenClosing;
            _reportFileNameTextBox.Text = _settings.ReportsFileName;
            _parametersFileNameTExtBox.Text = _settings.ParametersFileName;
            _reportLocationTextBox.Text = _settings.ReportLocation;

            // The settings' parameter list replaces any earlier selection so a reload or import
            // does not merge with stale checks.
            _selectedParameters.Clear();
            _selectedParameters.AddRange(_settings.Parameters);

            // Combo choices are filled before the table is bound so stored values can match an
            // entry in each combo column.
            InitializeMappingsGrid();
            UpdateMappingsTable();

            PopulateParameters( _application );
        }

        /// <summary>
        /// Rebuilds the parameter list, keeping only parameters whose label contains the search
        /// text, compared case-insensitively; for example the filter "rate" keeps a label "Heart
        /// Rate". An empty filter keeps every parameter.
        /// </summary>
        private void PopulateParameters( IApplication application )
        {
            var filter = _searchTextBox.Text;

            // BeginUpdate/EndUpdate suspend repainting while the list is cleared and refilled.
            _parametersListView.BeginUpdate();
            _parametersListView.Items.Clear();
            foreach( var param in application.Parameters )
            {
                if( string.IsNullOrEmpty( filter ) || param.Label.ToLower().Contains( filter.ToLower() ) )
                {
                    // Each item is placed in a group named after its parameter's category, created
                    // on first use.
                    var Group = FindOrCreateGroup( param.Category );

                    ListViewItem listViewItem = new ListViewItem( param.Label );
                    listViewItem.SubItems.Add( param.Description );
                    listViewItem.Group = Group;
                    // The parameter is stored on the item so the ItemChecked handler can read its
                    // definition back.
                    listViewItem.Tag = param;

                    // Check state is restored from the definition list, not from the previous
                    // items, so parameters hidden by an earlier filter keep their checks when
                    // shown again.
                    if( _selectedParameters.Contains( param.Definition ) )
                    {
                        listViewItem.Checked = true;
                    }
                    _parametersListView.Items.Add( listViewItem );
                }
            }
            _parametersListView.EndUpdate();
        }

        /// <summary>
        /// Replaces the settings' parameter list with the current selection, in the order it was
        /// checked.
        /// </summary>
        private void StoreParameters()
        {
            _settings.ClearParameters();
            foreach (string param in _selectedParameters)
            {
                _settings.AddParameter(param);
            }
        }

        /// <summary>
        /// Converts the grid's rows back into mapping objects in the settings; converter labels
        /// shown in the grid are turned back into converter IDs.
        /// </summary>
        private void StoreMappings()
        {
            // Grab the mapping datatable from DataGridView.
            DataTable table = _mappingsGridView.DataSource as DataTable;

            // Clear the current settings in the store.
            _settings.ClearMappings();

            // The grid has no DataTable before UpdateMappingsTable has bound one, in which case
            // the store is left with no mappings.
            if (table == null)
            {
                // There's nothing to store.
                return;
            }

            foreach (DataRow row in table.Rows)
            {
                // Create the mapping object from the data...
                VLinkMapping mapping = new VLinkMapping();
                mapping.Field = row[VLinkOptionsControl.Schema.Column_Field] as string;
                mapping.MapsTo = row[VLinkOptionsControl.Schema.Column_MapsTo] as string;
                // Inverse of LabelFromID in UpdateMappingsTable; the grid holds labels while the
                // settings hold IDs.
                mapping.Converter = VLinkDataConverterUtilities.IDFromLabel(row[VLinkOptionsControl.Schema.Column_Converter] as string);
                mapping.Description = row[VLinkOptionsControl.Schema.Column_Description] as string;

                // Rows without a source field, such as an untouched new row, are dropped rather
                // than saved as empty mappings.
                if (!string.IsNullOrEmpty(mapping.Field))
                {
                    _settings.AddMapping(mapping);
                }
            }
        }

        #endregion

        #region Parameters Support...

        /// <summary>
        /// Looks up a list view group by its key, which is the category string, and adds it with
        /// the same key and header when it is absent, so each category gets one group.
        /// </summary>
        private ListViewGroup FindOrCreateGroup( string category )
        {
            var ret = _parametersListView.Groups[category];
            if( ret == null )
            {
                ret = _parametersListView.Groups.Add( category, category );
            }
            return ret;
        }

        #endregion
        #region Connection Support...

        /// <summary>
        /// Lets the user pick the database folder; a confirmed choice is written to the text box,
        /// whose TextChanged handler then refreshes the table list.
        /// </summary>
        private void _databaseLocationBrowseButton_Click(object sender, EventArgs e)
        {
            FolderSelectDialog selectFolderDlg = new BraneRix.UI.Forms.Dialogs.FolderSelectDialog();
            selectFolderDlg.Title = Strings.VLink_LocateDatabaseFolder;
            selectFolderDlg.InitialDirectory = _databaseLocationTextBox.Text;

            if (selectFolderDlg.ShowDialog(Handle))
            {
                _databaseLocationTextBox.Text = selectFolderDlg.FileName;
            }
        }

        /// <summary>
        /// Runs on every edit, including each keystroke and programmatic assignment, so the table
        /// list follows the current path text.
        /// </summary>
        private void _databaseLocationTextBox_TextChanged(object sender, EventArgs e)
        {
            PopulateDatabases();
            UpdateTestButton();
        }

        /// <summary>
        /// Testing needs both a location and a table name; either being empty disables the button.
        /// </summary>
        private void UpdateTestButton()
        {
            _testConnectionButton.Enabled =
                !string.IsNullOrEmpty(_databaseLocationTextBox.Text) &&
                !string.IsNullOrEmpty(_selectTableComboBox.Text);
        }

        /// <summary>
        /// Fills the table combo with the tables found at the typed path; a path that is not an
        /// existing directory, such as a half-typed one, empties both the list and the text.
        /// </summary>
        private void PopulateDatabases()
        {
            // See if we have a valid database path to work with...
            if (!Directory.Exists(_databaseLocationTextBox.Text))
            {
                _selectTableComboBox.Items.Clear();
                _selectTableComboBox.Text = string.Empty;
                return;
            }

            // Query the database for tables...
            VLinkdBaseConnection con = new VLinkdBaseConnection(_databaseLocationTextBox.Text);
            // The query uses the dBase connection class whatever connection type is selected.
            string[] names = con.GetTables();

            _selectTableComboBox.Items.Clear();
            foreach (string name in names)
            {
                _selectTableComboBox.Items.Add(name);
            }

            // With at least one table the first is selected; with none the text is cleared, which
            // also leaves the test button disabled.
            if (_selectTableComboBox.Items.Count > 0)
            {
                _selectTableComboBox.SelectedIndex = 0;
            }
            else
            {
                _selectTableComboBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Tests the connection built from the current, unsaved GUI values and reports the result
        /// in a message box.
        /// </summary>
        private void _testConnectionButton_Click(object sender, EventArgs e)
        {
            // In order to test the connection, we need to apply the changes made by the user!
            InternalApply();

            // Ask the connections to test itself and report back.
            var connection = VLinkConnection.CreateConnection(_settings);

            // The table name is passed explicitly from the combo, which also accepts free text
            // since its style is not DropDownList.
            if (connection.TestConnection(_selectTableComboBox.Text))
            {
                MessageBoxEx.Show(this, Strings.VLink_ConnectionWasSuccessful, Strings.VLink_ConnectionTest, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBoxEx.Show(this, Strings.VLink_ConnectionWasUnsuccessful, Strings.VLink_ConnectionTest, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same folder-picker pattern as the database location, writing the outgoing folder text
        /// box only when the dialog is confirmed.
        /// </summary>
        private void _outgoingFolderBrowseButton_Click(object sender, EventArgs e)
        {
            FolderSelectDialog selectFolderDlg = new BraneRix.UI.Forms.Dialogs.FolderSelectDialog();
            selectFolderDlg.Title = Strings.VLink_LocateOutgoingFolder;
            selectFolderDlg.InitialDirectory = _outgoingFolderTextBox.Text;

            if (selectFolderDlg.ShowDialog(Handle))
            {
                _outgoingFolderTextBox.Text = selectFolderDlg.FileName;
            }
        }

        /// <summary>
        /// Keeps the test button's enabled state in step with table-name edits, mirroring the
        /// location handler.
        /// </summary>
        private void _selectTableComboBox_TextChanged(object sender, EventArgs e)
        {
            UpdateTestButton();
        }

        #endregion

        #region Mapping Support...

        /// <summary>
        /// Opens the field editor seeded with the current settings; on OK the settings' field list
        /// is replaced by the dialog's fields and the Field column's choices are rebuilt. The
        /// mapping rows themselves are not rebound here.
        /// </summary>
        private void _manageFieldsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (VLinkAddFieldDialog dlg = new VLinkAddFieldDialog(_settings))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _settings.ClearFields();
                    foreach (string field in dlg.Fields)
                    {
                        _settings.AddField(field);
                    }

                    InitializeMappingsGrid();
                }
            }
        }

        /// <summary>
        /// Imports fields and mappings from a comma-separated file chosen by the user, then
        /// rebuilds the grid's choices and rows from the settings.
        /// </summary>
        private void _importFieldsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Strings.VLink_OpenFieldMappingFile;
                dlg.Filter = Strings.VLink_FieldMappingFilter;
                dlg.Multiselect = false;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Confirm overwriting of existing fields and mappings.
                    bool cancel = _settings.Mappings.Length != 0 && MessageBoxEx.Show(this, Strings.VLink_OverwriteExisingMappings, Strings.VLink_OverwriteMappings, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                    if (cancel)
                    {
                        return;
                    }

                    ProcessLMIFile(dlg.FileName);

                    // Reinitialize the UI with the new settings...
                    InitializeMappingsGrid();
                    UpdateMappingsTable();
                }
            }
        }

        /// <summary>
        /// Builds a fresh DataTable from the settings' mappings and binds it; the column names must
        /// equal the designer columns' DataPropertyName values so the designer's combo columns bind
        /// to them.
        /// </summary>
        private void UpdateMappingsTable()
        {
            // Create a datatable from the settings.
            DataTable table = new DataTable();
            table.Columns.Add(VLinkOptionsControl.Schema.Column_Field);
            table.Columns.Add(VLinkOptionsControl.Schema.Column_MapsTo);
            table.Columns.Add(VLinkOptionsControl.Schema.Column_Converter);
            table.Columns.Add(VLinkOptionsControl.Schema.Column_Description);

            foreach (VLinkMapping mapping in _settings.Mappings)
            {
                DataRow row = table.NewRow();
                row[VLinkOptionsControl.Schema.Column_Field] = mapping.Field;
                row[VLinkOptionsControl.Schema.Column_MapsTo] = mapping.MapsTo;
                // Converter IDs are shown by label so they match the entries
                // InitializeMappingsGrid adds to the Converter combo.
                row[VLinkOptionsControl.Schema.Column_Converter] = VLinkDataConverterUtilities.LabelFromID(mapping.Converter);
                row[VLinkOptionsControl.Schema.Column_Description] = mapping.Description;
                table.Rows.Add(row);
            }

            _mappingsGridView.DataSource = table;
            // Header texts are localized after binding, since the columns are looked up by the
            // same Schema names.
            _mappingsGridView.Columns[VLinkOptionsControl.Schema.Column_Field].HeaderText = Strings.Field;
            _mappingsGridView.Columns[VLinkOptionsControl.Schema.Column_MapsTo].HeaderText = Strings.VLink_MapsTo;
            _mappingsGridView.Columns[VLinkOptionsControl.Schema.Column_Converter].HeaderText = Strings.VLink_ConvertsTo;
            _mappingsGridView.Columns[VLinkOptionsControl.Schema.Column_Description].HeaderText = Strings.Description;
        }

        /// <summary>
        /// Fills the three combo columns' choices: field names from the settings, writable
        /// application parameters as targets, and the labels of the available converters.
        /// </summary>
        private void InitializeMappingsGrid()
        {
            // Initialize the source field list...
            DataGridViewComboBoxColumn fieldCombo = _mappingsGridView.Columns[VLinkOptionsControl.Schema.Column_Field] as DataGridViewComboBoxColumn;
            fieldCombo.Items.Clear();
            foreach (string field in _settings.Fields)
            {
                fieldCombo.Items.Add(field);
            }

            // Initialize the maps to list...
            DataGridViewComboBoxColumn toCombo = _mappingsGridView.Columns[VLinkOptionsControl.Schema.Column_MapsTo] as DataGridViewComboBoxColumn;
            toCombo.Items.Clear();

            // Reads the captured application, so this needs Initialize to have run first.
            foreach (var param in _application.Parameters)
            {
                // Only parameters implementing one of the three writable interfaces are offered as
                // targets; read-only parameters never appear in the Maps to list.
                if (param is IWritableWorkspaceParameter || param is IWriteableSubjectInfoParameter || param is IWriteableSubjectInfoSettingsParameter)
                {
                    toCombo.Items.Add(param.Definition);
                }
            }

            // Initialize the converters...
            DataGridViewComboBoxColumn converterCombo = _mappingsGridView.Columns[VLinkOptionsControl.Schema.Column_Converter] as DataGridViewComboBoxColumn;
            converterCombo.Items.Clear();
            foreach (VLinkDataConverter converter in VLinkDataConverterUtilities.GetConverters())
            {
                converterCombo.Items.Add(converter.Label);
            }
        }

        /// <summary>
        /// Each line is split on every comma, with no quote handling: token 0 is the field, token 1
        /// the description and token 2 the target, each trimmed of surrounding double quotes. For
        /// example "Weight","Body weight","W1" yields Field Weight, Description Body weight, MapsTo
        /// W1.
        /// </summary>
        private void ProcessLMIFile(string filename)
        {
            try
            {
                string[] lines = File.ReadAllLines(filename);

                foreach (string line in lines)
                {
                    string[] tokens = line.Split(',');
                    string field = string.Empty;
                    string description = string.Empty;
                    string hl7Code = string.Empty;

                    if (tokens.Length > 0)
                    {
                        field = tokens[0].Trim(new char[] { '"' });
                    }

                    if (tokens.Length > 1)
                    {
                        description = tokens[1].Trim(new char[] { '"' });
                    }

                    if (tokens.Length > 2)
                    {
                        hl7Code = tokens[2].Trim(new char[] { '"' });
                    }

                    // Lines whose first token is empty, such as blank lines, add neither a field
                    // nor a mapping.
                    if (!string.IsNullOrEmpty(field))
                    {
                        VLinkMapping map = new VLinkMapping();
                        map.Field = field;
                        map.Description = description;
                        map.MapsTo = hl7Code;
                        // Each accepted line adds both a field name and a mapping to the settings.
                        _settings.AddField(field);
                        _settings.AddMapping(map);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Suppresses the grid's default error reporting, for example when a cell value is missing
        /// from its combo column's items, so such rows show without an exception.
        /// </summary>
        private void _mappingsGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        #endregion

        #region Import/Export Support...

        /// <summary>
        /// Imports a configuration file into the settings after the user confirms the overwrite,
        /// then refreshes every control from the imported settings.
        /// </summary>
        private void _importVLinkConfigurationButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Strings.VLink_ImportVLinkConfiguration;
                dlg.Filter = Strings.VLink_ImportVLinkFilter;
                dlg.DefaultExt = ".xml";
                dlg.Multiselect = false;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The try also covers the confirmation and InternalInitialize, so a failure
                    // anywhere after the file is chosen ends in the same failure message.
                    try
                    {
                        // Confirm overwriting of existing fields and mappings.
                        if (MessageBoxEx.Show(this, Strings.GDT_OverwriteExistingConfiguration, Strings.GDT_OverwriteWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }

                        // Import the settings into the store...
                        _settings.ImportFrom(dlg.FileName, _application.RecordingIndexer.CustomFields);

                        // Synchronize the GUI...
                        InternalInitialize();

                        // Dislplay success!
                        MessageBoxEx.Show(this, Strings.VLink_ImportingVLinkConfigurationSuccessful, Strings.Importing, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, Strings.VLink_ImportingVLinkConfigurationUnsuccessful, Strings.Importing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Exports the current GUI state: InternalApply runs first, so unsaved edits are included
        /// in the written file even though they are not yet saved to the application.
        /// </summary>
        private void _exportVLinkConfigurationButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = Strings.VLink_ExportVLinkConfiguration;
                dlg.Filter = Strings.VLink_ExportVLinkFilter;
                dlg.DefaultExt = ".xml";
                // Suggested file name; the dialog's DefaultExt adds .xml when the user types no
                // extension.
                dlg.FileName = "VLinkConfiguration";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        InternalApply();

                        _settings.ExportTo(dlg.FileName, _application.RecordingIndexer.CustomFields);

                        MessageBoxEx.Show(this, Strings.VLink_ExportingVLinkSuccessful, Strings.Exporting, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, Strings.VLink_ExportingVLinkUnsuccessful, Strings.Exporting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Only the location label changes: for an ODBC connection the same text box is labelled as
        /// a connection string, for any other type as a database location.
        /// </summary>
        private void _ConnectionTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ConnectionTypeComboBox.SelectedIndex == (int)VLinkSettings.ConnectionType.ODBC_Connection)
            {
                _connectionLabel.Text = Strings.VLink_ConnectionString;
            }
            else
            {
                _connectionLabel.Text = Strings.VLink_DatabaseLocation;
            }
        }

        /// <summary>
        /// Same folder-picker pattern as the other browse buttons, filling the report location box.
        /// </summary>
        private void _reportLocationButton_Click(object sender, EventArgs e)
        {
            FolderSelectDialog selectFolderDlg = new BraneRix.UI.Forms.Dialogs.FolderSelectDialog();
            selectFolderDlg.Title = Strings.VLink_LocateReportFolder;
            selectFolderDlg.InitialDirectory = _reportLocationTextBox.Text;

            if (selectFolderDlg.ShowDialog(Handle))
            {
                _reportLocationTextBox.Text = selectFolderDlg.FileName;
            }
        }

        #endregion

        #region Parameters Support...

        /// <summary>
        /// Fires once after typing pauses; stopping first makes it a one-shot, so the list is
        /// rebuilt once per pause.
        /// </summary>
        private void _searchTimer_Tick(object sender, EventArgs e)
        {
            _searchTimer.Stop();
            PopulateParameters( _application );
        }

        /// <summary>
        /// Each edit restarts the 1000 ms timer, so filtering happens one second after the last
        /// keystroke rather than on every key.
        /// </summary>
        private void searchBox1_TextChanged(object sender, EventArgs e)
        {
            _searchTimer.Stop();
            _searchTimer.Start();
        }
        /// <summary>
        /// Keeps the definition list in step with user checks; items whose Tag is not a parameter
        /// are ignored.
        /// </summary>
        private void _parametersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            IParameter param = e.Item.Tag as IParameter;
            if (param == null)
            {
                return;
            }

            if (e.Item.Checked)
            {
                // The Contains test keeps each definition in the list at most once.
                if (!_selectedParameters.Contains(param.Definition))
                {
                    _selectedParameters.Add(param.Definition);
                }
            }
            else
            {
                if (_selectedParameters.Contains(param.Definition))
                {
                    _selectedParameters.Remove(param.Definition);
                }
            }
        }

        #endregion

        #region Intermediate Database Support...

        /// <summary>
        /// After a Yes confirmation, empties the schedules store at the path from GetVLinkDBPath
        /// and saves it; any exception is swallowed and no result is shown to the user.
        /// </summary>
        private void _clearIntermediateDatabaseButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxEx.Show(this, Strings.VLink_ThisActionWill, Strings.VLink_ClearDatabaseQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                try
                {
                    // Clear all schedules and save the empty store.
                    VLinkSchedules schedules = new VLinkSchedules(VLinkConstants.GetVLinkDBPath());
                    schedules.Clear();
                    schedules.Save();
                }
                catch
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// Column names shared by the DataTable, the grid lookups and the designer's column Name
        /// and DataPropertyName values; they must stay identical for binding and lookups to find
        /// the columns.
        /// </summary>
        internal static class Schema
        {
            internal const string Column_Field = "Field";
            internal const string Column_MapsTo = "MapsTo";
            internal const string Column_Converter = "Converter";
            internal const string Column_Description = "Description";
        }
    }
}
