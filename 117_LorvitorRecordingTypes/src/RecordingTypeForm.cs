/*
 * Edits one recording type in a dialog: its name, description, workspace layout, analysis
 * protocol, report template and the list of device type controls. The constructor fills every
 * combo box and the device panel from the lists it is given and from the recording type's stored
 * values. Each later edit (name typing, a combo selection change, a device click, an add or a
 * remove) ends in RefreshUi, which recomputes the save and remove buttons and the warning icon.
 * The form never builds device controls itself: the add control raises AddDeviceType, and controls
 * come back in through AddDevice. Reading RecordingType writes the current UI values into the
 * instance passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using Constants = Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;

namespace Lorvitor.RecordingTypes
{
    internal class RecordingTypeForm : DeviceManagementBaseDialog
    {
        /// <summary>
        /// The same object passed to the constructor; the RecordingType getter mutates and returns
        /// it, so a caller holding that reference sees the edits once the getter has been read.
        /// </summary>
        private readonly RecordingType _recordingType;
        private IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _removeButton;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.TextBox _recordingTypeNameTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button _saveButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel _deviceTypesTableLayoutPanel;
        private System.Windows.Forms.Label _noDeviceTypesAddedLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox _workspaceLayoutComboBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _noDeviceTypesDetailsLabel;
        private BraneRix.UI.Forms.Controls.RoundedCornerControl roundedCornerControl1;
        private System.Windows.Forms.ComboBox _analysisComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _reportsComboBox;
        private System.Windows.Forms.Label label3;
        private AddDeviceTypeControl _addDeviceTypeControl;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox _recordingTypeDescriptionTextBox;
        private System.Windows.Forms.ErrorProvider _bodySleepErrorProvider;
        /// <summary>
        /// At most one device control is selected at a time; null means none.
        /// DeviceTypeControlOnClick toggles it, btnRemove_Click clears it, and RefreshUi enables
        /// removal only while it is non-null.
        /// </summary>
        private DeviceTypeControl _selectedDeviceTypeControl;

        /// <summary>
        /// The components container owns the error provider, so disposing it here also releases the
        /// error provider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 is not declared here and comes from the base dialog. The name box's TextChanged
        /// and all three combo boxes' SelectedIndexChanged are routed into RefreshUi. The close
        /// button is the CancelButton, so Escape closes the dialog with Cancel; the save button
        /// starts out as Cancel too and its click handler sets OK.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingTypeForm));
            label1 = new System.Windows.Forms.Label();
            _removeButton = new System.Windows.Forms.Button();
            _closeButton = new System.Windows.Forms.Button();
            _recordingTypeNameTextBox = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            _saveButton = new System.Windows.Forms.Button();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            _deviceTypesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _noDeviceTypesAddedLabel = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            _workspaceLayoutComboBox = new System.Windows.Forms.ComboBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            _noDeviceTypesDetailsLabel = new System.Windows.Forms.Label();
            roundedCornerControl1 = new BraneRix.UI.Forms.Controls.RoundedCornerControl();
            _analysisComboBox = new System.Windows.Forms.ComboBox();
            label2 = new System.Windows.Forms.Label();
            _reportsComboBox = new System.Windows.Forms.ComboBox();
            label3 = new System.Windows.Forms.Label();
            _addDeviceTypeControl = new BraneRix.UI.Forms.Controls.AddDeviceTypeControl();
            label5 = new System.Windows.Forms.Label();
            _recordingTypeDescriptionTextBox = new System.Windows.Forms.TextBox();
            _bodySleepErrorProvider = new System.Windows.Forms.ErrorProvider(components);
            panel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_bodySleepErrorProvider)).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(flowLayoutPanel1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.SetChildIndex(flowLayoutPanel1, 0);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = System.Drawing.Color.Black;
            label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            label1.Name = "label1";
            // 
            // _removeButton
            // 
            resources.ApplyResources(_removeButton, "_removeButton");
            _removeButton.Name = "_removeButton";
            _removeButton.UseVisualStyleBackColor = true;
            _removeButton.Click += new System.EventHandler(btnRemove_Click);
            // 
            // _closeButton
            // 
            resources.ApplyResources(_closeButton, "_closeButton");
            _closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _closeButton.Name = "_closeButton";
            _closeButton.UseVisualStyleBackColor = true;
            // 
            // _recordingTypeNameTextBox
            // 
            resources.ApplyResources(_recordingTypeNameTextBox, "_recordingTypeNameTextBox");
            _recordingTypeNameTextBox.Name = "_recordingTypeNameTextBox";
            _recordingTypeNameTextBox.TextChanged += new System.EventHandler(RefreshUi);
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // _saveButton
            // 
            resources.ApplyResources(_saveButton, "_saveButton");
            _saveButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _saveButton.Name = "_saveButton";
            _saveButton.UseVisualStyleBackColor = true;
            _saveButton.Click += new System.EventHandler(_saveButton_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(_closeButton);
            flowLayoutPanel1.Controls.Add(_saveButton);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _deviceTypesTableLayoutPanel
            // 
            resources.ApplyResources(_deviceTypesTableLayoutPanel, "_deviceTypesTableLayoutPanel");
            _deviceTypesTableLayoutPanel.Name = "_deviceTypesTableLayoutPanel";
            // 
            // _noDeviceTypesAddedLabel
            // 
            _noDeviceTypesAddedLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(_noDeviceTypesAddedLabel, "_noDeviceTypesAddedLabel");
            _noDeviceTypesAddedLabel.Name = "_noDeviceTypesAddedLabel";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // _workspaceLayoutComboBox
            // 
            resources.ApplyResources(_workspaceLayoutComboBox, "_workspaceLayoutComboBox");
            _workspaceLayoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _workspaceLayoutComboBox.FormattingEnabled = true;
            _workspaceLayoutComboBox.Name = "_workspaceLayoutComboBox";
            _workspaceLayoutComboBox.SelectedIndexChanged += new System.EventHandler(_comboBox_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // _noDeviceTypesDetailsLabel
            // 
            _noDeviceTypesDetailsLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(_noDeviceTypesDetailsLabel, "_noDeviceTypesDetailsLabel");
            _noDeviceTypesDetailsLabel.Name = "_noDeviceTypesDetailsLabel";
            // 
            // roundedCornerControl1
            // 
            resources.ApplyResources(roundedCornerControl1, "roundedCornerControl1");
            roundedCornerControl1.BorderColor = System.Drawing.Color.DarkGray;
            roundedCornerControl1.BorderThickness = 1;
            roundedCornerControl1.CornerRadius = 5;
            roundedCornerControl1.FillColor = System.Drawing.Color.LightGray;
            roundedCornerControl1.FillRectangle = false;
            roundedCornerControl1.Name = "roundedCornerControl1";
            roundedCornerControl1.Selected = false;
            roundedCornerControl1.SelectionBorderThickness = 3;
            roundedCornerControl1.SelectionColor = System.Drawing.Color.DeepSkyBlue;
            roundedCornerControl1.ShowBorder = true;
            // 
            // _analysisComboBox
            // 
            resources.ApplyResources(_analysisComboBox, "_analysisComboBox");
            _analysisComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _analysisComboBox.FormattingEnabled = true;
            _analysisComboBox.Name = "_analysisComboBox";
            _analysisComboBox.SelectedIndexChanged += new System.EventHandler(_comboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // _reportsComboBox
            // 
            resources.ApplyResources(_reportsComboBox, "_reportsComboBox");
            _reportsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _reportsComboBox.FormattingEnabled = true;
            _reportsComboBox.Name = "_reportsComboBox";
            _reportsComboBox.SelectedIndexChanged += new System.EventHandler(_comboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // _addDeviceTypeControl
            // 
            resources.ApplyResources(_addDeviceTypeControl, "_addDeviceTypeControl");
            _addDeviceTypeControl.BorderColor = System.Drawing.Color.DarkGray;
            _addDeviceTypeControl.BorderThickness = 1;
            _addDeviceTypeControl.CornerRadius = 10;
            _addDeviceTypeControl.FillColor = System.Drawing.Color.LightGray;
            _addDeviceTypeControl.FillRectangle = false;
            _addDeviceTypeControl.Name = "_addDeviceTypeControl";
            _addDeviceTypeControl.Selected = false;
            _addDeviceTypeControl.SelectionBorderThickness = 3;
            _addDeviceTypeControl.SelectionColor = System.Drawing.Color.DeepSkyBlue;
            _addDeviceTypeControl.ShowBorder = true;
            _addDeviceTypeControl.AddDevice += new AddDeviceTypeControl.AddDeviceHandler(_addDeviceTypeControl_AddDevice);
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // _recordingTypeDescriptionTextBox
            // 
            resources.ApplyResources(_recordingTypeDescriptionTextBox, "_recordingTypeDescriptionTextBox");
            _recordingTypeDescriptionTextBox.Name = "_recordingTypeDescriptionTextBox";
            // 
            // _bodySleepErrorProvider
            // 
            _bodySleepErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            _bodySleepErrorProvider.ContainerControl = this;
            resources.ApplyResources(_bodySleepErrorProvider, "_bodySleepErrorProvider");
            // 
            // RecordingTypeForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            CancelButton = _closeButton;
            Controls.Add(_recordingTypeDescriptionTextBox);
            Controls.Add(label5);
            Controls.Add(_addDeviceTypeControl);
            Controls.Add(_reportsComboBox);
            Controls.Add(_removeButton);
            Controls.Add(label3);
            Controls.Add(_analysisComboBox);
            Controls.Add(label2);
            Controls.Add(_workspaceLayoutComboBox);
            Controls.Add(label7);
            Controls.Add(_deviceTypesTableLayoutPanel);
            Controls.Add(_recordingTypeNameTextBox);
            Controls.Add(label4);
            Controls.Add(_noDeviceTypesAddedLabel);
            Controls.Add(_noDeviceTypesDetailsLabel);
            Controls.Add(roundedCornerControl1);
            Name = "RecordingTypeForm";
            Controls.SetChildIndex(roundedCornerControl1, 0);
            Controls.SetChildIndex(_noDeviceTypesDetailsLabel, 0);
            Controls.SetChildIndex(_noDeviceTypesAddedLabel, 0);
            Controls.SetChildIndex(label4, 0);
            Controls.SetChildIndex(_recordingTypeNameTextBox, 0);
            Controls.SetChildIndex(_deviceTypesTableLayoutPanel, 0);
            Controls.SetChildIndex(label7, 0);
            Controls.SetChildIndex(_workspaceLayoutComboBox, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(_analysisComboBox, 0);
            Controls.SetChildIndex(label3, 0);
            Controls.SetChildIndex(_removeButton, 0);
            Controls.SetChildIndex(_reportsComboBox, 0);
            Controls.SetChildIndex(_addDeviceTypeControl, 0);
            Controls.SetChildIndex(label5, 0);
            Controls.SetChildIndex(_recordingTypeDescriptionTextBox, 0);
            Controls.SetChildIndex(panel1, 0);
            panel1.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_bodySleepErrorProvider)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }


        /// <summary>
        /// Raised with the chosen device id after the T3 limit check passes. Inserting the
        /// resulting control is left to the subscriber through AddDevice.
        /// </summary>
        public delegate void AddDeviceTypeHandler(RecordingTypeForm sender, string deviceId);
        public event AddDeviceTypeHandler AddDeviceType;

        /// <summary>
        /// Decides whether the selected control may be removed from the given recording type. With
        /// no subscriber, RemovingDeviceTypeAllowed yields false; with several subscribers, the
        /// multicast call returns only the last handler's answer.
        /// </summary>
        public delegate bool AllowRemovingDeviceTypeHandler(
            DeviceTypeControl control,
            RecordingType recordingType);
        public event AllowRemovingDeviceTypeHandler AllowRemovingDeviceType;

        public RecordingTypeForm(
            RecordingType recordingType,
            List<DeviceTypeControl> initialDeviceTypeControls,
            List<Lorvitor.ApplicationModel.DeviceType> addableDeviceTypes,
            List<WorkspacePerspective> workspaceLayouts,
            IAnalysisProtocols analysisProtocols,
            List<ReportTemplateEntry> reports,
            bool allowEditName = true)
        {
            // Assigned before anything else because InitializeAnalysis reads AnalysisProtocolId
            // from it, and because setting the name text and binding the combos already fire
            // RefreshUi.
            _recordingType = recordingType;
            InitializeComponent();
            Text = Strings.RecordingType;
            _recordingTypeNameTextBox.Text = recordingType.Name;
            _recordingTypeDescriptionTextBox.Text = recordingType.Description;
            // Disabling the box leaves its text in place, so an empty stored name still keeps Save
            // disabled.
            _recordingTypeNameTextBox.Enabled = allowEditName;

            _addDeviceTypeControl.SetDeviceTypes(addableDeviceTypes);

            InitializeWorkspaces(workspaceLayouts, recordingType.WorkspaceLayoutId);
            InitializeAnalysis(analysisProtocols, recordingType.AnalysisName);
            InitializeReports(reports, recordingType.ReportName);


            // Device controls are added last, so each AddDevice call runs RefreshUi with the
            // combos already populated.
            InitializeDeviceTypeControls(initialDeviceTypeControls);

            ShowHideNoDeviceTypeAddedLabel();
        }

        /// <summary>
        /// The first entry is a blank "none" item built from a fresh ReportTemplateEntry. The
        /// stored report is found by an exact, case-sensitive Name match; if there is no match,
        /// nothing is selected, ReportName returns empty and GetSelectedReportId returns 0.
        /// </summary>
        private void InitializeReports(List<ReportTemplateEntry> reports, string selectedReportName)
        {
            //add an empty report for "none"
            _reportsComboBox.Items.Add(string.Empty);

            var sortedReports = new List<ReportTemplateEntry>();
            sortedReports.AddRange(reports);

            var allReports = reports
                .Select(report => new ValueTitlePair<ReportTemplateEntry, string>(report, report.Name)).ToList();

            allReports.Insert(0, new ValueTitlePair<ReportTemplateEntry, string>(new ReportTemplateEntry(), ""));

            _reportsComboBox.ValueMember = "Value";
            _reportsComboBox.DisplayMember = "Title";
            _reportsComboBox.DataSource = allReports;
            // Binding a DataSource selects the first item automatically; -1 undoes that, so only a
            // real match ends up selected.
            _reportsComboBox.SelectedIndex = -1;


            var selectedReport =
                sortedReports.FirstOrDefault(report => report.Name.Equals(selectedReportName));
            if (selectedReport != null)
            {
                // SelectedValue finds the list item whose Value equals this entry, which is the
                // same instance wrapped into allReports above.
                _reportsComboBox.SelectedValue = selectedReport;
            }
        }

        /// <summary>
        /// In cloud mode the stored protocol is found by the recording type's AnalysisProtocolId;
        /// otherwise it is found by name. The blank placeholder is inserted only when there are no
        /// protocols at all, so the combo always has at least one item.
        /// </summary>
        private void InitializeAnalysis(IAnalysisProtocols analysisProtocols, string selectedAnalysisName)
        {
            var allAnalyses = analysisProtocols.List()
                .Select(a => new ValueTitlePair<IAnalysisProtocol, string>(a, a.Name)).ToList();

            if (!allAnalyses.Any())
            {
                allAnalyses.Insert(0, new ValueTitlePair<IAnalysisProtocol, string>(new AnalysisProtocol(), ""));
            }

            _analysisComboBox.ValueMember = "Value";
            _analysisComboBox.DisplayMember = "Title";
            _analysisComboBox.DataSource = allAnalyses;
            _analysisComboBox.SelectedIndex = -1;

            var selectedAnalysis = (Constants.Settings.CloudMode == Mode.CloudMode.Cloud)
                    ? analysisProtocols.List().FirstOrDefault(protocol=> protocol.Id == _recordingType.AnalysisProtocolId)
                    : analysisProtocols.List().FirstOrDefault(protocol => protocol.Name == selectedAnalysisName);

            if (selectedAnalysis != null)
            {
                _analysisComboBox.SelectedValue = selectedAnalysis;
            }
        }

        /// <summary>
        /// Selects the layout whose ID matches; with duplicate IDs the last match wins, because
        /// each match overwrites SelectedItem. If nothing matches, the first layout is selected;
        /// with an empty list nothing is selected and WorkspaceLayoutId returns Guid.Empty.
        /// </summary>
        private void InitializeWorkspaces(List<WorkspacePerspective> workspaceLayouts, Guid selectedWorkspaceLayout)
        {
            foreach (var workspace in workspaceLayouts)
            {
                _workspaceLayoutComboBox.Items.Add(workspace);
                if (workspace.ID == selectedWorkspaceLayout)
                {
                    _workspaceLayoutComboBox.SelectedItem = workspace;
                }
            }
            if (_workspaceLayoutComboBox.SelectedItem == null && _workspaceLayoutComboBox.Items.Count > 0)
            {
                _workspaceLayoutComboBox.SelectedItem = _workspaceLayoutComboBox.Items[0];
            }
        }

        /// <summary>
        /// With at least one control, the panel is shown; otherwise the two placeholder labels are
        /// shown in its place.
        /// </summary>
        private void ShowHideNoDeviceTypeAddedLabel()
        {
            var containsDevTypes = _deviceTypesTableLayoutPanel.Controls.Count > 0;
            _deviceTypesTableLayoutPanel.Visible = containsDevTypes;
            _noDeviceTypesAddedLabel.Visible = !containsDevTypes;
            _noDeviceTypesDetailsLabel.Visible = !containsDevTypes;
        }

        /// <summary>
        /// The click handler is hooked before the control is added, so selection works at once.
        /// RefreshUi then folds the new control's validity into the Save state.
        /// </summary>
        public void AddDevice(DeviceTypeControl deviceTypeControl)
        {
            deviceTypeControl.Click += DeviceTypeControlOnClick;
            _deviceTypesTableLayoutPanel.Controls.Add(deviceTypeControl);
            ShowHideNoDeviceTypeAddedLabel();
            RefreshUi(this, EventArgs.Empty);
        }

        /// <summary>
        /// The cast requires every child of the panel to be a DeviceTypeControl; any other control
        /// type would throw here.
        /// </summary>
        public List<DeviceTypeControl> SelectedDeviceTypeControls =>
            _deviceTypesTableLayoutPanel.Controls.Cast<DeviceTypeControl>().ToList();

        private string RecordingTypeName => _recordingTypeNameTextBox.Text;

        private Guid WorkspaceLayoutId => _workspaceLayoutComboBox.SelectedItem != null
            ? ((WorkspacePerspective)_workspaceLayoutComboBox.SelectedItem).ID
            : Guid.Empty;

        private string ReportName =>
            _reportsComboBox.SelectedValue is ReportTemplateEntry reportTemplateEntry
                ? reportTemplateEntry.Name
                : string.Empty;
        /// <summary>
        /// A selected entry with a null Id maps to 0, the same value as having no selection.
        /// </summary>
        private int GetSelectedReportId() {
            return _reportsComboBox.SelectedValue is ReportTemplateEntry reportTemplateEntry
                ? reportTemplateEntry.Id ?? default
                : default;
        }


        private string AnalysisName =>
            _analysisComboBox.SelectedValue is IAnalysisProtocol analysisProtocol
                ? analysisProtocol.Name
            : string.Empty;
        /// <summary>
        /// Feeds only DisplayLorvitorBodySleepWarning; an unselected combo gives an empty array, so
        /// the warning clears.
        /// </summary>
        private IAnalysisProtocolEntry[] AnalysisEntries =>
            _analysisComboBox.SelectedValue is IAnalysisProtocol analysisProtocol
                ? analysisProtocol.DetectorEntries
                : Array.Empty<IAnalysisProtocolEntry>();


        private string GetSelectedAnalysisProtocolId() {
            return _analysisComboBox.SelectedValue is IAnalysisProtocol analysisProtocol
                ? analysisProtocol.Id
                : string.Empty;
        }

        public RecordingTypeEnum Type => _recordingType.Type;


        /// <summary>
        /// Each read has side effects: it rebuilds the device-to-template map and overwrites every
        /// edited field on _recordingType. Per device, a recording template's TemplateID takes
        /// precedence over a media profile's Id, and "" is used when neither exists. If two
        /// controls share a DeviceId, the later one in the panel wins.
        /// </summary>
        public RecordingType RecordingType
        {
            get
            {
                var deviceIdAndRecordingTemplateDictionary = new Dictionary<string, string>();
                foreach (var deviceTypeControl in SelectedDeviceTypeControls)
                {
                    if (deviceTypeControl.RecordingTemplate != null)
                    {
                        deviceIdAndRecordingTemplateDictionary[deviceTypeControl.DeviceId] = deviceTypeControl.RecordingTemplate.TemplateID;
                    }
                    else if (deviceTypeControl.MediaProfile != null)
                    {
                        deviceIdAndRecordingTemplateDictionary[deviceTypeControl.DeviceId] = deviceTypeControl.MediaProfile.Id;
                    }
                    else
                    {
                        deviceIdAndRecordingTemplateDictionary[deviceTypeControl.DeviceId] = "";
                    }
                }

                _recordingType.Name = RecordingTypeName;
                _recordingType.Description = _recordingTypeDescriptionTextBox.Text;
                _recordingType.WorkspaceLayoutId = WorkspaceLayoutId;
                _recordingType.ReportName = ReportName;
                _recordingType.ReportTemplateId = GetSelectedReportId();
                _recordingType.AnalysisName = AnalysisName;
                _recordingType.AnalysisProtocolId = GetSelectedAnalysisProtocolId();
                _recordingType.DeviceAndTemplateIds = deviceIdAndRecordingTemplateDictionary;

                return _recordingType;
            }
        }

        private void InitializeDeviceTypeControls(List<DeviceTypeControl> deviceTypesControls)
        {
            foreach (var control in deviceTypesControls)
            {
                AddDevice(control);
            }
        }

        /// <summary>
        /// Clicking the selected control deselects it. Clicking a different control moves the
        /// selection: with A selected, clicking B clears A's highlight and selects B.
        /// </summary>
        private void DeviceTypeControlOnClick(object sender, EventArgs eventArgs)
        {
            if ((DeviceTypeControl)sender == _selectedDeviceTypeControl)
            {
                _selectedDeviceTypeControl.ControlSelected = false;
                _selectedDeviceTypeControl = null;
            }
            else
            {
                if (_selectedDeviceTypeControl != null)
                {
                    _selectedDeviceTypeControl.ControlSelected = false;
                }
                ((DeviceTypeControl)sender).ControlSelected = true;
                _selectedDeviceTypeControl = (DeviceTypeControl)sender;
            }

            RefreshUi(sender, eventArgs);
        }

        /// <summary>
        /// Reached only while the button is enabled, which RefreshUi allows only with a selection.
        /// After removal, RefreshUi re-evaluates Save, since the removed control may have been the
        /// only one or the only invalid one.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            _deviceTypesTableLayoutPanel.Controls.Remove(_selectedDeviceTypeControl);
            _selectedDeviceTypeControl = null;

            ShowHideNoDeviceTypeAddedLabel();

            _removeButton.Enabled = false;

            RefreshUi(this, EventArgs.Empty);
        }

        /// <summary>
        /// Setting OK here overrides the Cancel result assigned to the button, so the caller can
        /// tell a save from a close.
        /// </summary>
        private void _saveButton_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Save needs a non-empty name (whitespace counts as valid), at least one device control
        /// and every control reporting ControlIsValid; the loop stops at the first invalid control.
        /// </summary>
        private void RefreshUi(object sender, EventArgs e)
        {
            DisplayLorvitorBodySleepWarning();

            var nameIsValid = !string.IsNullOrEmpty(_recordingTypeNameTextBox.Text);
            var devTypesExist = _deviceTypesTableLayoutPanel.Controls.Count > 0;

            var controlsAreValid = true;
            foreach (DeviceTypeControl control in _deviceTypesTableLayoutPanel.Controls)
            {
                if (!control.ControlIsValid)
                {
                    controlsAreValid = false;
                    break;
                }
            }

            _saveButton.Enabled = nameIsValid && devTypesExist && controlsAreValid;
            _removeButton.Enabled = _selectedDeviceTypeControl != null && RemovingDeviceTypeAllowed();
        }

        private bool RemovingDeviceTypeAllowed()
        {
            return AllowRemovingDeviceType?.Invoke(_selectedDeviceTypeControl, _recordingType) ?? false;
        }

        /// <summary>
        /// The icon appears only when the selected protocol has a detector entry with the named
        /// detector and a device control carries the named device id. Passing null clears the icon.
        /// </summary>
        private void DisplayLorvitorBodySleepWarning()
        {
            var deviceIds = SelectedDeviceTypeControls.Select(d => d.DeviceId);
            if (AnalysisEntries.Any(e => e.Name == "Lorvitor.BodySleepDetector") &&
                deviceIds.Contains("TelmeTec.T3Device"))
            {
                _bodySleepErrorProvider.SetError(_analysisComboBox, Strings.LorvitorBodySleepWarningMessageForT3Devices);
                _bodySleepErrorProvider.SetIconPadding(_analysisComboBox, 5);
            }
            else
            {
                _bodySleepErrorProvider.SetError(_analysisComboBox, null);
            }
        }

        private void _comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshUi(sender, e);
        }

        /// <summary>
        /// For T3 ambulatory types, a device outside the internal set is refused when two or more
        /// outside devices are already present. For example, with one outside device present a
        /// second is allowed; with two present a third is refused. Devices in the internal set
        /// always pass.
        /// </summary>
        private void _addDeviceTypeControl_AddDevice(string deviceId)
        {
            if (Type == RecordingTypeEnum.T3Ambulatory && !IsInternallySupportedT3Device(deviceId) &&
                _deviceTypesTableLayoutPanel.Controls.OfType<DeviceTypeControl>().Count(a => !IsInternallySupportedT3Device(a.DeviceId)) > 1)
            {
                MessageBoxEx.Show(this,
                    Strings.
                        RecordingTypeForm__addDeviceTypeControl_AddDevice_Lorvitor_T3_only_allows_two_additional_bluetooth_devices_,
                    Strings.RecordingTypeForm__addDeviceTypeControl_AddDevice_Bluetooth_devices,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            AddDeviceType?.Invoke(this, deviceId);
        }

        /// <summary>
        /// Exact, case-sensitive comparison against three fixed device ids.
        /// </summary>
        private bool IsInternallySupportedT3Device(string deviceId)
        {
            return deviceId == "TelmeTec.Elratro3150Oximeter" || deviceId == "TelmeTec.ElratroRespSense" || deviceId == "TelmeTec.T3Device";
        }
    }
}
