namespace BraneRix.VLINKInterface
{
    partial class VLinkOptionsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this._connectionTabPage = new System.Windows.Forms.TabPage();
            this._publishWhenClosing = new System.Windows.Forms.CheckBox();
            this._incomingDataGroupBox = new System.Windows.Forms.GroupBox();
            this._ConnectionTypeComboBox = new System.Windows.Forms.ComboBox();
            this._connectionTypeLabel = new System.Windows.Forms.Label();
            this._connectionLabel = new System.Windows.Forms.Label();
            this._databaseLocationTextBox = new System.Windows.Forms.TextBox();
            this._databaseLocationBrowseButton = new System.Windows.Forms.Button();
            this._selectTableLabel = new System.Windows.Forms.Label();
            this._testConnectionButton = new System.Windows.Forms.Button();
            this._selectTableComboBox = new System.Windows.Forms.ComboBox();
            this._checkAtStartupCheckBox = new System.Windows.Forms.CheckBox();
            this._allowStartingRecordingCheckBox = new System.Windows.Forms.CheckBox();
            this._outgoingDataGroupBax = new System.Windows.Forms.GroupBox();
            this._reportLocationLabel = new System.Windows.Forms.Label();
            this._reportLocationButton = new System.Windows.Forms.Button();
            this._reportLocationTextBox = new System.Windows.Forms.TextBox();
            this._folderLocationLabel = new System.Windows.Forms.Label();
            this._outgoingFolderBrowseButton = new System.Windows.Forms.Button();
            this._outgoingFolderTextBox = new System.Windows.Forms.TextBox();
            this._fieldMappingsTabPage = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._manageFieldsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._importFieldsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._mappingsGridView = new System.Windows.Forms.DataGridView();
            this.Field = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MapsTo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Converter = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._vlinkFieldMapLabel = new System.Windows.Forms.Label();
            this._parametersTabPage = new System.Windows.Forms.TabPage();
            this._searchTextBox = new BraneRix.UI.Forms.SearchBox();
            this._parametersListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._selectParametersToExportLabel = new System.Windows.Forms.Label();
            this._fileNamesTabPage = new System.Windows.Forms.TabPage();
            this._availableFieldsDEscriptionLabel = new System.Windows.Forms.Label();
            this._availableFieldsLabel = new System.Windows.Forms.Label();
            this._reportFileNameTextBox = new System.Windows.Forms.TextBox();
            this._reportsFileNameLabel = new System.Windows.Forms.Label();
            this._parametersFileNameTExtBox = new System.Windows.Forms.TextBox();
            this._parameterFileNameLabel = new System.Windows.Forms.Label();
            this._importExportTabPage = new System.Windows.Forms.TabPage();
            this._clearIntermediateDatabaseButton = new System.Windows.Forms.Button();
            this._importVLinkConfigurationButton = new System.Windows.Forms.Button();
            this._exportVLinkConfigurationButton = new System.Windows.Forms.Button();
            this._searchTimer = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this._connectionTabPage.SuspendLayout();
            this._incomingDataGroupBox.SuspendLayout();
            this._outgoingDataGroupBax.SuspendLayout();
            this._fieldMappingsTabPage.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._mappingsGridView)).BeginInit();
            this._parametersTabPage.SuspendLayout();
            this._fileNamesTabPage.SuspendLayout();
            this._importExportTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this._connectionTabPage);
            this.tabControl1.Controls.Add(this._fieldMappingsTabPage);
            this.tabControl1.Controls.Add(this._parametersTabPage);
            this.tabControl1.Controls.Add(this._fileNamesTabPage);
            this.tabControl1.Controls.Add(this._importExportTabPage);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(468, 577);
            this.tabControl1.TabIndex = 0;
            // 
            // _connectionTabPage
            // 
            this._connectionTabPage.AutoScroll = true;
            this._connectionTabPage.Controls.Add(this._publishWhenClosing);
            this._connectionTabPage.Controls.Add(this._incomingDataGroupBox);
            this._connectionTabPage.Controls.Add(this._checkAtStartupCheckBox);
            this._connectionTabPage.Controls.Add(this._allowStartingRecordingCheckBox);
            this._connectionTabPage.Controls.Add(this._outgoingDataGroupBax);
            this._connectionTabPage.Location = new System.Drawing.Point(4, 22);
            this._connectionTabPage.Name = "_connectionTabPage";
            this._connectionTabPage.Padding = new System.Windows.Forms.Padding(3);
            this._connectionTabPage.Size = new System.Drawing.Size(460, 551);
            this._connectionTabPage.TabIndex = 0;
            this._connectionTabPage.Text = "Connection";
            this._connectionTabPage.UseVisualStyleBackColor = true;
            // 
            // _publishWhenClosing
            // 
            this._publishWhenClosing.AutoSize = true;
            this._publishWhenClosing.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._publishWhenClosing.Location = new System.Drawing.Point(18, 344);
            this._publishWhenClosing.Name = "_publishWhenClosing";
            this._publishWhenClosing.Size = new System.Drawing.Size(180, 17);
            this._publishWhenClosing.TabIndex = 8;
            this._publishWhenClosing.Text = "Publish when recording is closed";
            this._publishWhenClosing.UseVisualStyleBackColor = true;
            // 
            // _incomingDataGroupBox
            // 
            this._incomingDataGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._incomingDataGroupBox.Controls.Add(this._ConnectionTypeComboBox);
            this._incomingDataGroupBox.Controls.Add(this._connectionTypeLabel);
            this._incomingDataGroupBox.Controls.Add(this._connectionLabel);
            this._incomingDataGroupBox.Controls.Add(this._databaseLocationTextBox);
            this._incomingDataGroupBox.Controls.Add(this._databaseLocationBrowseButton);
            this._incomingDataGroupBox.Controls.Add(this._selectTableLabel);
            this._incomingDataGroupBox.Controls.Add(this._testConnectionButton);
            this._incomingDataGroupBox.Controls.Add(this._selectTableComboBox);
            this._incomingDataGroupBox.Location = new System.Drawing.Point(6, 6);
            this._incomingDataGroupBox.Name = "_incomingDataGroupBox";
            this._incomingDataGroupBox.Size = new System.Drawing.Size(448, 163);
            this._incomingDataGroupBox.TabIndex = 0;
            this._incomingDataGroupBox.TabStop = false;
            this._incomingDataGroupBox.Text = "Incoming Data";
            // 
            // _ConnectionTypeComboBox
            // 
            this._ConnectionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ConnectionTypeComboBox.FormattingEnabled = true;
            this._ConnectionTypeComboBox.Location = new System.Drawing.Point(12, 42);
            this._ConnectionTypeComboBox.Name = "_ConnectionTypeComboBox";
            this._ConnectionTypeComboBox.Size = new System.Drawing.Size(218, 21);
            this._ConnectionTypeComboBox.TabIndex = 1;
            this._ConnectionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._ConnectionTypeComboBox_SelectedIndexChanged);
            // 
            // _connectionTypeLabel
            // 
            this._connectionTypeLabel.AutoSize = true;
            this._connectionTypeLabel.Location = new System.Drawing.Point(9, 25);
            this._connectionTypeLabel.Name = "_connectionTypeLabel";
            this._connectionTypeLabel.Size = new System.Drawing.Size(91, 13);
            this._connectionTypeLabel.TabIndex = 0;
            this._connectionTypeLabel.Text = "Connection Type:";
            // 
            // _connectionLabel
            // 
            this._connectionLabel.AutoSize = true;
            this._connectionLabel.Location = new System.Drawing.Point(9, 69);
            this._connectionLabel.Name = "_connectionLabel";
            this._connectionLabel.Size = new System.Drawing.Size(100, 13);
            this._connectionLabel.TabIndex = 2;
            this._connectionLabel.Text = "Database Location:";
            // 
            // _databaseLocationTextBox
            // 
            this._databaseLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._databaseLocationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._databaseLocationTextBox.Location = new System.Drawing.Point(12, 86);
            this._databaseLocationTextBox.Name = "_databaseLocationTextBox";
            this._databaseLocationTextBox.Size = new System.Drawing.Size(396, 20);
            this._databaseLocationTextBox.TabIndex = 3;
            this._databaseLocationTextBox.TextChanged += new System.EventHandler(this._databaseLocationTextBox_TextChanged);
            // 
            // _databaseLocationBrowseButton
            // 
            this._databaseLocationBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._databaseLocationBrowseButton.Location = new System.Drawing.Point(414, 84);
            this._databaseLocationBrowseButton.Name = "_databaseLocationBrowseButton";
            this._databaseLocationBrowseButton.Size = new System.Drawing.Size(28, 23);
            this._databaseLocationBrowseButton.TabIndex = 4;
            this._databaseLocationBrowseButton.Text = "...";
            this._databaseLocationBrowseButton.UseVisualStyleBackColor = true;
            this._databaseLocationBrowseButton.Click += new System.EventHandler(this._databaseLocationBrowseButton_Click);
            // 
            // _selectTableLabel
            // 
            this._selectTableLabel.AutoSize = true;
            this._selectTableLabel.Location = new System.Drawing.Point(9, 112);
            this._selectTableLabel.Name = "_selectTableLabel";
            this._selectTableLabel.Size = new System.Drawing.Size(70, 13);
            this._selectTableLabel.TabIndex = 5;
            this._selectTableLabel.Text = "Select Table:";
            // 
            // _testConnectionButton
            // 
            this._testConnectionButton.AutoSize = true;
            this._testConnectionButton.Enabled = false;
            this._testConnectionButton.Location = new System.Drawing.Point(236, 126);
            this._testConnectionButton.Name = "_testConnectionButton";
            this._testConnectionButton.Size = new System.Drawing.Size(95, 23);
            this._testConnectionButton.TabIndex = 7;
            this._testConnectionButton.Text = "Test Connection";
            this._testConnectionButton.UseVisualStyleBackColor = true;
            this._testConnectionButton.Click += new System.EventHandler(this._testConnectionButton_Click);
            // 
            // _selectTableComboBox
            // 
            this._selectTableComboBox.FormattingEnabled = true;
            this._selectTableComboBox.Location = new System.Drawing.Point(12, 128);
            this._selectTableComboBox.Name = "_selectTableComboBox";
            this._selectTableComboBox.Size = new System.Drawing.Size(218, 21);
            this._selectTableComboBox.TabIndex = 6;
            this._selectTableComboBox.TextChanged += new System.EventHandler(this._selectTableComboBox_TextChanged);
            // 
            // _checkAtStartupCheckBox
            // 
            this._checkAtStartupCheckBox.AutoSize = true;
            this._checkAtStartupCheckBox.Location = new System.Drawing.Point(18, 321);
            this._checkAtStartupCheckBox.Name = "_checkAtStartupCheckBox";
            this._checkAtStartupCheckBox.Size = new System.Drawing.Size(274, 17);
            this._checkAtStartupCheckBox.TabIndex = 2;
            this._checkAtStartupCheckBox.Text = "Check for new messages when the application starts";
            this._checkAtStartupCheckBox.UseVisualStyleBackColor = true;
            // 
            // _allowStartingRecordingCheckBox
            // 
            this._allowStartingRecordingCheckBox.AutoSize = true;
            this._allowStartingRecordingCheckBox.Location = new System.Drawing.Point(18, 298);
            this._allowStartingRecordingCheckBox.Name = "_allowStartingRecordingCheckBox";
            this._allowStartingRecordingCheckBox.Size = new System.Drawing.Size(249, 17);
            this._allowStartingRecordingCheckBox.TabIndex = 2;
            this._allowStartingRecordingCheckBox.Text = "Allow starting a recording without HL7 Interface";
            this._allowStartingRecordingCheckBox.UseVisualStyleBackColor = true;
            // 
            // _outgoingDataGroupBax
            // 
            this._outgoingDataGroupBax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._outgoingDataGroupBax.Controls.Add(this._reportLocationLabel);
            this._outgoingDataGroupBax.Controls.Add(this._reportLocationButton);
            this._outgoingDataGroupBax.Controls.Add(this._reportLocationTextBox);
            this._outgoingDataGroupBax.Controls.Add(this._folderLocationLabel);
            this._outgoingDataGroupBax.Controls.Add(this._outgoingFolderBrowseButton);
            this._outgoingDataGroupBax.Controls.Add(this._outgoingFolderTextBox);
            this._outgoingDataGroupBax.Location = new System.Drawing.Point(6, 175);
            this._outgoingDataGroupBax.Name = "_outgoingDataGroupBax";
            this._outgoingDataGroupBax.Size = new System.Drawing.Size(448, 113);
            this._outgoingDataGroupBax.TabIndex = 1;
            this._outgoingDataGroupBax.TabStop = false;
            this._outgoingDataGroupBax.Text = "Outgoing Data";
            // 
            // _reportLocationLabel
            // 
            this._reportLocationLabel.AutoSize = true;
            this._reportLocationLabel.Location = new System.Drawing.Point(9, 67);
            this._reportLocationLabel.Name = "_reportLocationLabel";
            this._reportLocationLabel.Size = new System.Drawing.Size(86, 13);
            this._reportLocationLabel.TabIndex = 3;
            this._reportLocationLabel.Text = "Report Location:";
            // 
            // _reportLocationButton
            // 
            this._reportLocationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._reportLocationButton.Location = new System.Drawing.Point(414, 82);
            this._reportLocationButton.Name = "_reportLocationButton";
            this._reportLocationButton.Size = new System.Drawing.Size(28, 23);
            this._reportLocationButton.TabIndex = 5;
            this._reportLocationButton.Text = "...";
            this._reportLocationButton.UseVisualStyleBackColor = true;
            this._reportLocationButton.Click += new System.EventHandler(this._reportLocationButton_Click);
            // 
            // _reportLocationTextBox
            // 
            this._reportLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._reportLocationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._reportLocationTextBox.Location = new System.Drawing.Point(12, 84);
            this._reportLocationTextBox.Name = "_reportLocationTextBox";
            this._reportLocationTextBox.Size = new System.Drawing.Size(396, 20);
            this._reportLocationTextBox.TabIndex = 4;
            // 
            // _folderLocationLabel
            // 
            this._folderLocationLabel.AutoSize = true;
            this._folderLocationLabel.Location = new System.Drawing.Point(9, 25);
            this._folderLocationLabel.Name = "_folderLocationLabel";
            this._folderLocationLabel.Size = new System.Drawing.Size(83, 13);
            this._folderLocationLabel.TabIndex = 0;
            this._folderLocationLabel.Text = "Folder Location:";
            // 
            // _outgoingFolderBrowseButton
            // 
            this._outgoingFolderBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._outgoingFolderBrowseButton.Location = new System.Drawing.Point(414, 40);
            this._outgoingFolderBrowseButton.Name = "_outgoingFolderBrowseButton";
            this._outgoingFolderBrowseButton.Size = new System.Drawing.Size(28, 23);
            this._outgoingFolderBrowseButton.TabIndex = 2;
            this._outgoingFolderBrowseButton.Text = "...";
            this._outgoingFolderBrowseButton.UseVisualStyleBackColor = true;
            this._outgoingFolderBrowseButton.Click += new System.EventHandler(this._outgoingFolderBrowseButton_Click);
            // 
            // _outgoingFolderTextBox
            // 
            this._outgoingFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._outgoingFolderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._outgoingFolderTextBox.Location = new System.Drawing.Point(12, 42);
            this._outgoingFolderTextBox.Name = "_outgoingFolderTextBox";
            this._outgoingFolderTextBox.Size = new System.Drawing.Size(396, 20);
            this._outgoingFolderTextBox.TabIndex = 1;
            // 
            // _fieldMappingsTabPage
            // 
            this._fieldMappingsTabPage.Controls.Add(this.flowLayoutPanel1);
            this._fieldMappingsTabPage.Controls.Add(this._mappingsGridView);
            this._fieldMappingsTabPage.Controls.Add(this._vlinkFieldMapLabel);
            this._fieldMappingsTabPage.Location = new System.Drawing.Point(4, 22);
            this._fieldMappingsTabPage.Name = "_fieldMappingsTabPage";
            this._fieldMappingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this._fieldMappingsTabPage.Size = new System.Drawing.Size(460, 551);
            this._fieldMappingsTabPage.TabIndex = 2;
            this._fieldMappingsTabPage.Text = "Field Mappings";
            this._fieldMappingsTabPage.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._manageFieldsLinkLabel);
            this.flowLayoutPanel1.Controls.Add(this._importFieldsLinkLabel);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 528);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(448, 20);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // _manageFieldsLinkLabel
            // 
            this._manageFieldsLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._manageFieldsLinkLabel.AutoSize = true;
            this._manageFieldsLinkLabel.Location = new System.Drawing.Point(3, 0);
            this._manageFieldsLinkLabel.Name = "_manageFieldsLinkLabel";
            this._manageFieldsLinkLabel.Size = new System.Drawing.Size(76, 13);
            this._manageFieldsLinkLabel.TabIndex = 0;
            this._manageFieldsLinkLabel.TabStop = true;
            this._manageFieldsLinkLabel.Text = "Manage Fields";
            this._manageFieldsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._manageFieldsLinkLabel_LinkClicked);
            // 
            // _importFieldsLinkLabel
            // 
            this._importFieldsLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._importFieldsLinkLabel.AutoSize = true;
            this._importFieldsLinkLabel.Location = new System.Drawing.Point(85, 0);
            this._importFieldsLinkLabel.Name = "_importFieldsLinkLabel";
            this._importFieldsLinkLabel.Size = new System.Drawing.Size(66, 13);
            this._importFieldsLinkLabel.TabIndex = 1;
            this._importFieldsLinkLabel.TabStop = true;
            this._importFieldsLinkLabel.Text = "Import Fields";
            this._importFieldsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._importFieldsLinkLabel_LinkClicked);
            // 
            // _mappingsGridView
            // 
            this._mappingsGridView.AllowUserToResizeRows = false;
            this._mappingsGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._mappingsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._mappingsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Field,
            this.MapsTo,
            this.Converter,
            this.Description});
            this._mappingsGridView.Location = new System.Drawing.Point(6, 27);
            this._mappingsGridView.Name = "_mappingsGridView";
            this._mappingsGridView.Size = new System.Drawing.Size(448, 498);
            this._mappingsGridView.TabIndex = 2;
            this._mappingsGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._mappingsGridView_DataError);
            // 
            // Field
            // 
            this.Field.DataPropertyName = "Field";
            this.Field.FillWeight = 0.2645316F;
            this.Field.HeaderText = "Field";
            this.Field.Items.AddRange(new object[] {
            "Field 1",
            "Field 2"});
            this.Field.Name = "Field";
            this.Field.Width = 80;
            // 
            // MapsTo
            // 
            this.MapsTo.DataPropertyName = "MapsTo";
            this.MapsTo.FillWeight = 14.96389F;
            this.MapsTo.HeaderText = "Maps to...";
            this.MapsTo.Items.AddRange(new object[] {
            "Maps to 1",
            "Maps to 2"});
            this.MapsTo.Name = "MapsTo";
            this.MapsTo.Width = 180;
            // 
            // Converter
            // 
            this.Converter.DataPropertyName = "Converter";
            this.Converter.HeaderText = "Converts to...";
            this.Converter.Name = "Converter";
            this.Converter.Width = 80;
            // 
            // Description
            // 
            this.Description.DataPropertyName = "Description";
            this.Description.FillWeight = 284.7716F;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.Width = 400;
            // 
            // _vlinkFieldMapLabel
            // 
            this._vlinkFieldMapLabel.AutoSize = true;
            this._vlinkFieldMapLabel.Location = new System.Drawing.Point(7, 11);
            this._vlinkFieldMapLabel.Name = "_vlinkFieldMapLabel";
            this._vlinkFieldMapLabel.Size = new System.Drawing.Size(120, 13);
            this._vlinkFieldMapLabel.TabIndex = 0;
            this._vlinkFieldMapLabel.Text = "HL7 Interface field map:";
            // 
            // _parametersTabPage
            // 
            this._parametersTabPage.Controls.Add(this._searchTextBox);
            this._parametersTabPage.Controls.Add(this._parametersListView);
            this._parametersTabPage.Controls.Add(this._selectParametersToExportLabel);
            this._parametersTabPage.Location = new System.Drawing.Point(4, 22);
            this._parametersTabPage.Name = "_parametersTabPage";
            this._parametersTabPage.Size = new System.Drawing.Size(460, 551);
            this._parametersTabPage.TabIndex = 4;
            this._parametersTabPage.Text = "Fields";
            this._parametersTabPage.UseVisualStyleBackColor = true;
            // 
            // _searchTextBox
            // 
            this._searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._searchTextBox.BackColor = System.Drawing.Color.Transparent;
            this._searchTextBox.Location = new System.Drawing.Point(298, 8);
            this._searchTextBox.Name = "_searchTextBox";
            this._searchTextBox.SearchActive = false;
            this._searchTextBox.SearchTerm = "";
            this._searchTextBox.Size = new System.Drawing.Size(159, 20);
            this._searchTextBox.TabIndex = 1;
            this._searchTextBox.TextChanged += new System.EventHandler(this.searchBox1_TextChanged);
            // 
            // _parametersListView
            // 
            this._parametersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._parametersListView.CheckBoxes = true;
            this._parametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this._parametersListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._parametersListView.HideSelection = false;
            this._parametersListView.Location = new System.Drawing.Point(6, 31);
            this._parametersListView.Name = "_parametersListView";
            this._parametersListView.Size = new System.Drawing.Size(451, 517);
            this._parametersListView.TabIndex = 2;
            this._parametersListView.UseCompatibleStateImageBehavior = false;
            this._parametersListView.View = System.Windows.Forms.View.Details;
            this._parametersListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._parametersListView_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Parameter";
            this.columnHeader1.Width = 250;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 500;
            // 
            // _selectParametersToExportLabel
            // 
            this._selectParametersToExportLabel.AutoSize = true;
            this._selectParametersToExportLabel.Location = new System.Drawing.Point(3, 15);
            this._selectParametersToExportLabel.Name = "_selectParametersToExportLabel";
            this._selectParametersToExportLabel.Size = new System.Drawing.Size(139, 13);
            this._selectParametersToExportLabel.TabIndex = 0;
            this._selectParametersToExportLabel.Text = "Select parameters to export:";
            // 
            // _fileNamesTabPage
            // 
            this._fileNamesTabPage.AutoScroll = true;
            this._fileNamesTabPage.Controls.Add(this._availableFieldsDEscriptionLabel);
            this._fileNamesTabPage.Controls.Add(this._availableFieldsLabel);
            this._fileNamesTabPage.Controls.Add(this._reportFileNameTextBox);
            this._fileNamesTabPage.Controls.Add(this._reportsFileNameLabel);
            this._fileNamesTabPage.Controls.Add(this._parametersFileNameTExtBox);
            this._fileNamesTabPage.Controls.Add(this._parameterFileNameLabel);
            this._fileNamesTabPage.Location = new System.Drawing.Point(4, 22);
            this._fileNamesTabPage.Name = "_fileNamesTabPage";
            this._fileNamesTabPage.Size = new System.Drawing.Size(460, 551);
            this._fileNamesTabPage.TabIndex = 5;
            this._fileNamesTabPage.Text = "File Names";
            this._fileNamesTabPage.UseVisualStyleBackColor = true;
            // 
            // _availableFieldsDEscriptionLabel
            // 
            this._availableFieldsDEscriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._availableFieldsDEscriptionLabel.Location = new System.Drawing.Point(20, 148);
            this._availableFieldsDEscriptionLabel.Name = "_availableFieldsDEscriptionLabel";
            this._availableFieldsDEscriptionLabel.Size = new System.Drawing.Size(425, 179);
            this._availableFieldsDEscriptionLabel.TabIndex = 4;
            // 
            // _availableFieldsLabel
            // 
            this._availableFieldsLabel.AutoSize = true;
            this._availableFieldsLabel.Location = new System.Drawing.Point(20, 129);
            this._availableFieldsLabel.Name = "_availableFieldsLabel";
            this._availableFieldsLabel.Size = new System.Drawing.Size(83, 13);
            this._availableFieldsLabel.TabIndex = 4;
            this._availableFieldsLabel.Text = "Available Fields:";
            // 
            // _reportFileNameTextBox
            // 
            this._reportFileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._reportFileNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._reportFileNameTextBox.Location = new System.Drawing.Point(20, 86);
            this._reportFileNameTextBox.Name = "_reportFileNameTextBox";
            this._reportFileNameTextBox.Size = new System.Drawing.Size(425, 20);
            this._reportFileNameTextBox.TabIndex = 3;
            // 
            // _reportsFileNameLabel
            // 
            this._reportsFileNameLabel.AutoSize = true;
            this._reportsFileNameLabel.Location = new System.Drawing.Point(17, 70);
            this._reportsFileNameLabel.Name = "_reportsFileNameLabel";
            this._reportsFileNameLabel.Size = new System.Drawing.Size(97, 13);
            this._reportsFileNameLabel.TabIndex = 2;
            this._reportsFileNameLabel.Text = "Reports File Name:";
            // 
            // _parametersFileNameTExtBox
            // 
            this._parametersFileNameTExtBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._parametersFileNameTExtBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._parametersFileNameTExtBox.Location = new System.Drawing.Point(20, 34);
            this._parametersFileNameTExtBox.Name = "_parametersFileNameTExtBox";
            this._parametersFileNameTExtBox.Size = new System.Drawing.Size(425, 20);
            this._parametersFileNameTExtBox.TabIndex = 1;
            // 
            // _parameterFileNameLabel
            // 
            this._parameterFileNameLabel.AutoSize = true;
            this._parameterFileNameLabel.Location = new System.Drawing.Point(17, 18);
            this._parameterFileNameLabel.Name = "_parameterFileNameLabel";
            this._parameterFileNameLabel.Size = new System.Drawing.Size(113, 13);
            this._parameterFileNameLabel.TabIndex = 0;
            this._parameterFileNameLabel.Text = "Parameters File Name:";
            // 
            // _importExportTabPage
            // 
            this._importExportTabPage.Controls.Add(this._clearIntermediateDatabaseButton);
            this._importExportTabPage.Controls.Add(this._importVLinkConfigurationButton);
            this._importExportTabPage.Controls.Add(this._exportVLinkConfigurationButton);
            this._importExportTabPage.Location = new System.Drawing.Point(4, 22);
            this._importExportTabPage.Name = "_importExportTabPage";
            this._importExportTabPage.Size = new System.Drawing.Size(460, 551);
            this._importExportTabPage.TabIndex = 3;
            this._importExportTabPage.Text = "Tools";
            this._importExportTabPage.UseVisualStyleBackColor = true;
            // 
            // _clearIntermediateDatabaseButton
            // 
            this._clearIntermediateDatabaseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._clearIntermediateDatabaseButton.Location = new System.Drawing.Point(66, 117);
            this._clearIntermediateDatabaseButton.Name = "_clearIntermediateDatabaseButton";
            this._clearIntermediateDatabaseButton.Size = new System.Drawing.Size(324, 23);
            this._clearIntermediateDatabaseButton.TabIndex = 2;
            this._clearIntermediateDatabaseButton.Text = "Clear Intermediate Database";
            this._clearIntermediateDatabaseButton.UseVisualStyleBackColor = true;
            this._clearIntermediateDatabaseButton.Click += new System.EventHandler(this._clearIntermediateDatabaseButton_Click);
            // 
            // _importVLinkConfigurationButton
            // 
            this._importVLinkConfigurationButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._importVLinkConfigurationButton.Location = new System.Drawing.Point(66, 40);
            this._importVLinkConfigurationButton.Name = "_importVLinkConfigurationButton";
            this._importVLinkConfigurationButton.Size = new System.Drawing.Size(324, 23);
            this._importVLinkConfigurationButton.TabIndex = 0;
            this._importVLinkConfigurationButton.Text = "Import HL7 Interface Configuration";
            this._importVLinkConfigurationButton.UseVisualStyleBackColor = true;
            this._importVLinkConfigurationButton.Click += new System.EventHandler(this._importVLinkConfigurationButton_Click);
            // 
            // _exportVLinkConfigurationButton
            // 
            this._exportVLinkConfigurationButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._exportVLinkConfigurationButton.Location = new System.Drawing.Point(66, 69);
            this._exportVLinkConfigurationButton.Name = "_exportVLinkConfigurationButton";
            this._exportVLinkConfigurationButton.Size = new System.Drawing.Size(324, 23);
            this._exportVLinkConfigurationButton.TabIndex = 1;
            this._exportVLinkConfigurationButton.Text = "Export HL7 Interface Configuration";
            this._exportVLinkConfigurationButton.UseVisualStyleBackColor = true;
            this._exportVLinkConfigurationButton.Click += new System.EventHandler(this._exportVLinkConfigurationButton_Click);
            // 
            // _searchTimer
            // 
            this._searchTimer.Interval = 1000;
            this._searchTimer.Tick += new System.EventHandler(this._searchTimer_Tick);
            // 
            // VLinkOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "VLinkOptionsControl";
            this.Size = new System.Drawing.Size(474, 583);
            this.tabControl1.ResumeLayout(false);
            this._connectionTabPage.ResumeLayout(false);
            this._connectionTabPage.PerformLayout();
            this._incomingDataGroupBox.ResumeLayout(false);
            this._incomingDataGroupBox.PerformLayout();
            this._outgoingDataGroupBax.ResumeLayout(false);
            this._outgoingDataGroupBax.PerformLayout();
            this._fieldMappingsTabPage.ResumeLayout(false);
            this._fieldMappingsTabPage.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._mappingsGridView)).EndInit();
            this._parametersTabPage.ResumeLayout(false);
            this._parametersTabPage.PerformLayout();
            this._fileNamesTabPage.ResumeLayout(false);
            this._fileNamesTabPage.PerformLayout();
            this._importExportTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage _connectionTabPage;
        private System.Windows.Forms.Label _selectTableLabel;
        private System.Windows.Forms.CheckBox _allowStartingRecordingCheckBox;
        private System.Windows.Forms.TextBox _databaseLocationTextBox;
        private System.Windows.Forms.Label _connectionLabel;
        private System.Windows.Forms.Button _databaseLocationBrowseButton;
        private System.Windows.Forms.Button _testConnectionButton;
        private System.Windows.Forms.ComboBox _selectTableComboBox;
        private System.Windows.Forms.TabPage _fieldMappingsTabPage;
        private System.Windows.Forms.Label _vlinkFieldMapLabel;
        private System.Windows.Forms.DataGridView _mappingsGridView;
        private System.Windows.Forms.TabPage _importExportTabPage;
        private System.Windows.Forms.Button _importVLinkConfigurationButton;
        private System.Windows.Forms.Button _exportVLinkConfigurationButton;
        private System.Windows.Forms.GroupBox _incomingDataGroupBox;
        private System.Windows.Forms.TextBox _outgoingFolderTextBox;
        private System.Windows.Forms.Label _folderLocationLabel;
        private System.Windows.Forms.Button _outgoingFolderBrowseButton;
        private System.Windows.Forms.GroupBox _outgoingDataGroupBax;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel _manageFieldsLinkLabel;
        private System.Windows.Forms.LinkLabel _importFieldsLinkLabel;
        private System.Windows.Forms.TabPage _parametersTabPage;
        private System.Windows.Forms.Label _selectParametersToExportLabel;
        private System.Windows.Forms.ListView _parametersListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ComboBox _ConnectionTypeComboBox;
        private System.Windows.Forms.Label _connectionTypeLabel;
        private System.Windows.Forms.CheckBox _checkAtStartupCheckBox;
        private System.Windows.Forms.DataGridViewComboBoxColumn Field;
        private System.Windows.Forms.DataGridViewComboBoxColumn MapsTo;
        private System.Windows.Forms.DataGridViewComboBoxColumn Converter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.CheckBox _publishWhenClosing;
        private System.Windows.Forms.Label _reportLocationLabel;
        private System.Windows.Forms.Button _reportLocationButton;
        private System.Windows.Forms.TextBox _reportLocationTextBox;
        private System.Windows.Forms.TabPage _fileNamesTabPage;
        private System.Windows.Forms.TextBox _reportFileNameTextBox;
        private System.Windows.Forms.Label _reportsFileNameLabel;
        private System.Windows.Forms.TextBox _parametersFileNameTExtBox;
        private System.Windows.Forms.Label _parameterFileNameLabel;
        private System.Windows.Forms.Label _availableFieldsLabel;
        private System.Windows.Forms.Label _availableFieldsDEscriptionLabel;
        private VLinkSettings _settings = new VLinkSettings();
        private System.Windows.Forms.Timer _searchTimer;
        private UI.Forms.SearchBox _searchTextBox;
        private System.Windows.Forms.Button _clearIntermediateDatabaseButton;
    }
}
