/*
 * Settings page for locked-recording handling, single body source, location scanning,
 * authentication, audit logging and the three storage locations, which are all-users settings,
 * user settings and recording library. InitializeSettings fills the controls from the
 * "ApplicationSettings" properties and the machine registry, then probes whether all-users paths
 * can be written and stores the result in _hasWriteAccess. AdvancedPage_Load and UpdateControls
 * use that flag to enable or disable the location controls. OnApply reverses the flow: it copies
 * checkbox states back into the properties and Constants.Settings, writes the access flags and
 * paths, and may request a restart. The audit export button hands a chosen file path to
 * ExportAuditLogTask on a worker thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using System.Runtime.InteropServices;
using log4net;
using System.IO;
using System.Threading.Tasks;

namespace BraneRix.UI.Forms.Settings
{
    public class AdvancedPage : SettingsPage
    {
        private static readonly ILog _auditor = LogManager.GetLogger("AuditLogger");

        /// <summary>
        /// May be null; OnApply, InitializeSettings and the restore button then do nothing.
        /// </summary>
        private readonly IWorkspace _workspace;
        private readonly SettingsProperties _applicationSettingsProperties;
        /// <summary>
        /// Only InitializeSettings sets this. Until then it is false, which gates the all-users
        /// registry writes in OnApply and the enabling of the location controls.
        /// </summary>
        private bool _hasWriteAccess;

        private IContainer components;
        private Button _restoreLocalSettings;
        private Label label4;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private LabelWithUnderline _autoSaveLabel;
        private Panel panel2;
        private Label label2;
        private LabelWithUnderline labelWithUnderline1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label _defaultSettingsLabel;
        private Label _recordingLibraryLabel;
        private Button button1;
        private Button button2;
        private Button button3;
        private TextBox _allUsersettingsPathTextBox;
        private TextBox _userSettingsPathTextBox;
        private TextBox _recordingLibraryPathTextBox;
        private Label _userSettingsLabel;
        private Label _infoLabel;
        private CheckBox _allowUserToChangeCheckBox;
        private CheckBox _applyLocationForAllUsersCheckBox;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel _resetToDefaultLinkLabel;
        private CheckBox _allowToOpenALockedRecording;
        private CheckBox _copyRecordingLocallyChBox;
        private Panel panel6;
        private CheckBox _singleBodySourceCheckBox;
        private LabelWithUnderline _singleBodySourceLabel;
        private CheckBox _useFolderHashForLocationCheckBox;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel3;
        private FlowLayoutPanel flowLayoutPanel2;
        private LinkLabel _pluginsDirectoryLink;
        private Label label6;
        private LinkLabel _gotoLocalSettingsLink;
        private Label label7;
        private LinkLabel _globalSettingsLink;
        private Label label3;
        private Panel _authenticationPanel;
        private LabelWithUnderline _authenticationLabel;
        private CheckBox _authenticationCheckbox;
        private Label _authenticationAvailabilityLabel;
        private Panel _auditPanel;
        private LabelWithUnderline _auditLabel;
        private Button _auditButton;
        private CheckBox _auditCheckBox;
        private PictureBox _exportSpinner;

        public AdvancedPage(IWorkspace workspace, SettingsProperties applicationSettingsProperties)
        {
            InitializeComponent();

            _workspace = workspace;
            _applicationSettingsProperties = applicationSettingsProperties;

            // The chained assignment gives all five checkboxes the same anchor, so each one
            // stretches with its cell, and the same margin of 3 pixels on the left only.
            _copyRecordingLocallyChBox.Anchor = _allowToOpenALockedRecording.Anchor = _applyLocationForAllUsersCheckBox.Anchor = _useFolderHashForLocationCheckBox.Anchor = _allowUserToChangeCheckBox.Anchor =
                (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right);
            _copyRecordingLocallyChBox.Margin = _allowToOpenALockedRecording.Margin = _applyLocationForAllUsersCheckBox.Margin = _useFolderHashForLocationCheckBox.Margin = _allowUserToChangeCheckBox.Margin = new Padding(3, 0, 0, 0);

            // Stays hidden until _auditButton_Click starts an export.
            _exportSpinner.Visible = false;

            // Repaints the whole page on every resize instead of only the newly exposed area.
            ResizeRedraw = true;
        }

        public override Image Image
        {
            get { return Images.Options_3_32; }
        }

        public override string Heading
        {
            get { return Strings.Advanced; }
        }

        /// <summary>
        /// Receives the file path picked in the save dialog and is invoked through Task.Run, so it
        /// runs off the UI thread. When it is null, the export button only shows the dialog.
        /// </summary>
        public Action<string> ExportAuditLogTask { get; set; }

        /// <summary>
        /// Runs synchronously and returns an already completed task. Each GetControlValue call
        /// reads a control into the named property, and the same states are then mirrored into
        /// Constants.Settings, so both stores agree after an apply.
        /// </summary>
        public override Task OnApply()
        {
            if (_workspace != null)
            {
                // Uses the same name as InitializeSettings, so both methods work on the same
                // property set.
                _applicationSettingsProperties.Name = "ApplicationSettings";
                _applicationSettingsProperties.GetControlValue("AllowUsersToOpenALockedRecording", _allowToOpenALockedRecording);
                _applicationSettingsProperties.GetControlValue("CopyRecordingToTemp", _copyRecordingLocallyChBox);
                _applicationSettingsProperties.GetControlValue("RequireUserAuthentication", _authenticationCheckbox);
                _applicationSettingsProperties.GetControlValue("EnableAuditLogging", _auditCheckBox);
                _applicationSettingsProperties.GetControlValue("CalculateAndDisplaySingleBodySource", _singleBodySourceCheckBox);
                _applicationSettingsProperties.GetControlValue("UseFolderHashForLocationScanning", _useFolderHashForLocationCheckBox);
                Constants.Settings.AllowedToOpenALockedRecording = _allowToOpenALockedRecording.Checked;
                Constants.Settings.CopyRecordingLocally = _copyRecordingLocallyChBox.Checked;
                Constants.Settings.CalculateAndDisplaySingleBodySource = _singleBodySourceCheckBox.Checked;
                Constants.Settings.UseFolderContentHashForLocationScanning = _useFolderHashForLocationCheckBox.Checked;
                Constants.Settings.RequireUserAuthentication = _authenticationCheckbox.Checked;
                // Only an actual change sets NeedsRestart. For example, if the setting is already
                // true and the box stays ticked, no restart is requested.
                if (Constants.Settings.EnableAuditLogging != _auditCheckBox.Checked)
                {
                    Constants.Settings.EnableAuditLogging = _auditCheckBox.Checked;
                    NeedsRestart = true;
                }
                if (_hasWriteAccess)
                {
                    try
                    {
                        // Opens the key writable under HKLM. Any failure here is ignored, so the
                        // path writes below still run. The 1/0 DWORDs are read back by
                        // LoadAccessSettings.
                        RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(PathInfo.RegistrySoftwarePath, true);
                        if (softwareKey != null)
                        {
                            softwareKey.SetValue("UseAllUsersSettingsOnly", _applyLocationForAllUsersCheckBox.Checked ? 1 : 0, RegistryValueKind.DWord);
                            softwareKey.SetValue("UserCanModifyLocations", _allowUserToChangeCheckBox.Checked ? 1 : 0, RegistryValueKind.DWord);
                        }
                    }
                    catch
                    {
                    }
                }

                // All-users scope: without write access the method returns before saving any path.
                // With access, the three paths are written with allUserPath true.
                if (_applyLocationForAllUsersCheckBox.Checked)
                {
                    if (!_hasWriteAccess)
                        return Task.CompletedTask;
                    try
                    {
                        PathInfo.SetPath(registryKey: "AllUsersLocation", path: _allUsersettingsPathTextBox.Text, allUserPath: true);
                        PathInfo.SetPath(registryKey: "UserLocation", path: _userSettingsPathTextBox.Text, true);
                        // Network recording library locations are not saved. For example,
                        // \\server\share\lib is skipped, while C:\Lib is written.
                        if(!PathIsNetworkPath(_recordingLibraryPathTextBox.Text))
                            PathInfo.SetPath(registryKey: "RecordingLibraryLocation", path: _recordingLibraryPathTextBox.Text, true);
                    }
                    catch (Exception e)
                    {
                        // Once one SetPath throws, the remaining writes in this try are skipped,
                        // and the message shows the exception text.
                        MessageBoxEx.Show(this, Strings.FailedToWritepathInfo + " " + e.Message);
                    }
                }
                else
                {
                    // Per-user scope: the same three writes with allUserPath false. This branch
                    // runs whether or not write access was detected.
                    try
                    {
                        PathInfo.SetPath(registryKey: "AllUsersLocation", path: _allUsersettingsPathTextBox.Text, allUserPath: false);
                        PathInfo.SetPath(registryKey: "UserLocation", path: _userSettingsPathTextBox.Text, false);
                        if (!PathIsNetworkPath(_recordingLibraryPathTextBox.Text))
                            PathInfo.SetPath(registryKey: "RecordingLibraryLocation", path: _recordingLibraryPathTextBox.Text, false);
                    }
                    catch (Exception e)
                    {
                        MessageBoxEx.Show(this, Strings.FailedToWritepathInfo + " " + e.Message);
                    }
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens the plugins folder in the file browser.
        /// </summary>
        private void _pluginsDirectoryLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FileSystemUtils.BrowseToFolder(PathInfo.PluginsPath);
        }

        /// <summary>
        /// Replaces the active sheet with a fresh "BraneRix.AllSettingsSheet" sheet. The active
        /// sheet is closed first, so if that plugin is missing or is not an ISheetPlugin, the user
        /// is left with the sheet closed and nothing added.
        /// </summary>
        private void _restoreLocalSettings_Click(object sender, EventArgs e)
        {
            if (_workspace == null)
                return;
            _workspace.Sheets.Close(_workspace.ActiveSheet);
            var plugin = ((IPlugins)_workspace.Application.Plugins).Find("BraneRix.AllSettingsSheet");
            if (plugin != null && plugin is ISheetPlugin)
            {
                var sheet = ((ISheetPlugin)plugin).CreateSheet(_workspace);
                _workspace.Sheets.Add(sheet, true);
            }
        }

        /// <summary>
        /// Opens the current user settings folder.
        /// </summary>
        private void GoToLocalSettingsLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FileSystemUtils.BrowseToFolder(folder: PathInfo.UserSettingsPath);
        }

        /// <summary>
        /// Opens the all-users settings folder.
        /// </summary>
        private void GoToGlobalSettingsLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FileSystemUtils.BrowseToFolder(PathInfo.AllUsersSettingsPath);
        }

        /// <summary>
        /// The all-users option needs write access, and the user-may-change option also needs
        /// all-users scope to be off. Outside admin mode the authentication panel stays visible but
        /// disabled, with an explanatory label, while the audit panel is hidden.
        /// </summary>
        private void AdvancedPage_Load(object sender, EventArgs e)
        {
            _applyLocationForAllUsersCheckBox.Enabled = _hasWriteAccess;
            _allowUserToChangeCheckBox.Enabled = _hasWriteAccess && !_applyLocationForAllUsersCheckBox.Checked;
            _copyRecordingLocallyChBox.Visible = _allowToOpenALockedRecording.Visible = true;
            _resetToDefaultLinkLabel.Enabled = _hasWriteAccess;
            _authenticationPanel.Enabled = Constants.Settings.AdminMode;
            _authenticationAvailabilityLabel.Visible = !Constants.Settings.AdminMode;
            _auditPanel.Visible = Constants.Settings.AdminMode;
            _auditButton.Enabled = _auditCheckBox.Checked;
            UpdateControls();
        }

        /// <summary>
        /// Pairs each key with a literal bool: true for locked-recording and single-body-source,
        /// false for the rest.
        /// </summary>
        protected override Task InitializeSettings()
        {
            if (_workspace != null)
            {
                _applicationSettingsProperties.Name = "ApplicationSettings";
                _applicationSettingsProperties.SetControlValue("AllowUsersToOpenALockedRecording", true, _allowToOpenALockedRecording);
                _applicationSettingsProperties.SetControlValue("CopyRecordingToTemp", false, _copyRecordingLocallyChBox);
                _applicationSettingsProperties.SetControlValue("CalculateAndDisplaySingleBodySource", true, _singleBodySourceCheckBox);
                _applicationSettingsProperties.SetControlValue("RequireUserAuthentication", false, _authenticationCheckbox);
                _applicationSettingsProperties.SetControlValue("EnableAuditLogging", false, _auditCheckBox);
                _applicationSettingsProperties.SetControlValue("UseFolderHashForLocationScanning", false, _useFolderHashForLocationCheckBox);
                // This call must come before LoadPaths, because LoadPaths reads the all-users
                // checkbox to choose the scope. Setting that checkbox can also fire its
                // CheckedChanged handler, which reloads paths and updates controls while
                // _hasWriteAccess still holds its earlier value.
                LoadAccessSettings();
                LoadPaths();
                try
                {
                    // Write-access probe: an all-users write of a test value. Success marks the
                    // page as able to write machine-wide settings, and any exception clears the
                    // flag.
                    PathInfo.SetPath(registryKey: "WriteAccessTest", path: "OK", allUserPath: true);
                    _hasWriteAccess = true;
                }
                catch
                {
                    _hasWriteAccess = false;
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads the two access flags read-only from HKLM. If the key is missing, the checkboxes
        /// get the same defaults that GetValue uses below. Any exception, including a cast failure
        /// on a non-integer value, leaves the checkboxes unchanged.
        /// </summary>
        private void LoadAccessSettings()
        {
            try
            {
                RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(PathInfo.RegistrySoftwarePath);
                if (softwareKey != null)
                {
                    // A missing value falls back to the given default. UseAllUsersSettingsOnly
                    // absent becomes 0, so the box is unchecked. UserCanModifyLocations absent
                    // becomes 1, so the box is checked.
                    _applyLocationForAllUsersCheckBox.Checked = (int)softwareKey.GetValue("UseAllUsersSettingsOnly", 0) != 0;
                    _allowUserToChangeCheckBox.Checked = (int)softwareKey.GetValue("UserCanModifyLocations", 1) != 0;
                }
                else
                {
                    _applyLocationForAllUsersCheckBox.Checked = false;
                    _allowUserToChangeCheckBox.Checked = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The Windows shell function returns true for UNC paths and for drive letters mapped to
        /// network shares.
        /// </summary>
        [DllImport("shlwapi.dll")]
        private static extern bool PathIsNetworkPath(string pszPath);

        /// <summary>
        /// Each box shows the stored path or the given default. The recording library falls back to
        /// the user settings default. The scope follows the all-users checkbox.
        /// </summary>
        private void LoadPaths()
        {
            _allUsersettingsPathTextBox.Text = PathInfo.GetPath(registryKey: "AllUsersLocation", defaultValue: PathInfo.DefaultAllUserSettingsPath, environmentVariable: string.Empty, useAllUsersSettingsOnly: _applyLocationForAllUsersCheckBox.Checked);
            _userSettingsPathTextBox.Text = PathInfo.GetPath(registryKey: "UserLocation", defaultValue: PathInfo.DefaultUserSettingsPath, environmentVariable: string.Empty, useAllUsersSettingsOnly: _applyLocationForAllUsersCheckBox.Checked);
            _recordingLibraryPathTextBox.Text = PathInfo.GetPath(registryKey: "RecordingLibraryLocation", defaultValue: PathInfo.DefaultUserSettingsPath, environmentVariable: string.Empty, useAllUsersSettingsOnly: _applyLocationForAllUsersCheckBox.Checked);
        }

        /// <summary>
        /// Changes only the text boxes; nothing is stored until OnApply.
        /// </summary>
        private void ResetPathsToDefault()
        {
            _allUsersettingsPathTextBox.Text = PathInfo.DefaultAllUserSettingsPath;
            _userSettingsPathTextBox.Text = PathInfo.DefaultUserSettingsPath;
            _recordingLibraryPathTextBox.Text = PathInfo.DefaultUserSettingsPath;
        }

        /// <summary>
        /// Expands environment variables so the dialog opens at the real folder. On cancel the text
        /// box keeps its previous value.
        /// </summary>
        private void GetFolder(string description, TextBox textBox)
        {
            var openFileDialog = new FolderSelectDialog();
            openFileDialog.Title = description;
            openFileDialog.InitialDirectory = Environment.ExpandEnvironmentVariables(textBox.Text);
            if (openFileDialog.ShowDialog(this.Handle))
            {
                textBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Path editing needs write access or the user-may-change flag. For example, with no write
        /// access and the flag unticked, all three boxes and all three browse buttons are disabled.
        /// </summary>
        private void UpdateControls()
        {
            var hasWriteAccessOrCanChangeLocations = _hasWriteAccess || _allowUserToChangeCheckBox.Checked;
            _allUsersettingsPathTextBox.Enabled = hasWriteAccessOrCanChangeLocations;
            _userSettingsPathTextBox.Enabled = hasWriteAccessOrCanChangeLocations;
            _recordingLibraryPathTextBox.Enabled = hasWriteAccessOrCanChangeLocations;
            button1.Enabled = hasWriteAccessOrCanChangeLocations;
            button2.Enabled = hasWriteAccessOrCanChangeLocations;
            button3.Enabled = hasWriteAccessOrCanChangeLocations;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            GetFolder(Strings.BrowseForDefaultSettings, _allUsersettingsPathTextBox);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            GetFolder(Strings.BrowseForUserSettings, _userSettingsPathTextBox);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            GetFolder(Strings.BrowseForRecordingLibraryDatabase, _recordingLibraryPathTextBox);
        }

        private void _allowUserToChangeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void _resetToDefaultLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ResetPathsToDefault();
        }

        /// <summary>
        /// Ticking all-users scope clears and disables the user-may-change option, and unticking
        /// enables it again. Paths are then reloaded for the new scope, which replaces any unsaved
        /// edits in the text boxes.
        /// </summary>
        private void _applyLocationForAllUsersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var isChecked = ((CheckBox)sender).Checked;
            if (isChecked)
            {
                _allowUserToChangeCheckBox.Checked = false;
            }
            _allowUserToChangeCheckBox.Enabled = !isChecked;
            LoadPaths();
            UpdateControls();
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void _auditCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Constants.Settings.EnableAuditLogging changes only in OnApply. So ticking the box on
            // a page where logging was off keeps export disabled until the change has been
            // applied.
            _auditButton.Enabled = Constants.Settings.EnableAuditLogging && _auditCheckBox.Checked;
        }

        /// <summary>
        /// An async void event handler. The button is disabled and the spinner shown for the whole
        /// operation, and the finally block restores both after an export, an error or a cancelled
        /// dialog.
        /// </summary>
        private async void _auditButton_Click(object sender, EventArgs e)
        {
            try
            {
                _auditButton.Enabled = false;
                _exportSpinner.Visible = true;

                // The dialog starts in the user's Documents folder with a csv filter and a default
                // file name.
                var saveFileDialog = new SaveFileDialog
                {
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    Title = Strings.SelectExportFile,
                    SupportMultiDottedExtensions = true,
                    ValidateNames = true,
                    DefaultExt = "csv",
                    Filter = "CSV Files (*.csv) | *.csv",
                    FileName = "DalbevikAuditLogExport.csv",
                };

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var filepath = saveFileDialog.FileName;

                    if (ExportAuditLogTask != null)
                    {
                        // The export runs on a thread-pool thread so the UI stays responsive.
                        // Exceptions from the delegate surface at the await and reach the catch
                        // blocks below, back on the UI thread.
                        await Task.Run(() => { ExportAuditLogTask(filepath); });
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBoxEx.Show($"{Strings.ErrorOccurredDuringExport} {ex.Message}", Strings.Error);
            }
            catch (Exception)
            {
                MessageBoxEx.Show($"{Strings.ErrorOccurredDuringExport} {Strings.PleaseCheckFilePermissions}", Strings.Error);
            }
            finally
            {
                _exportSpinner.Visible = false;
                _auditButton.Enabled = true;
            }
        }

        /// <summary>
        /// Disposes the designer component container before base disposal. The child controls are
        /// disposed through the base class.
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
        /// Builds the layout. tableLayoutPanel1 stacks the sections in rows 0 to 5: restore,
        /// locations and options, folder links, authentication, audit, and single body source. The
        /// event handlers used above are wired up here.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AdvancedPage));
            _restoreLocalSettings = new Button();
            label4 = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel6 = new Panel();
            _singleBodySourceCheckBox = new CheckBox();
            _singleBodySourceLabel = new LabelWithUnderline();
            panel2 = new Panel();
            tableLayoutPanel3 = new TableLayoutPanel();
            _copyRecordingLocallyChBox = new CheckBox();
            _useFolderHashForLocationCheckBox = new CheckBox();
            _allowUserToChangeCheckBox = new CheckBox();
            _allowToOpenALockedRecording = new CheckBox();
            _applyLocationForAllUsersCheckBox = new CheckBox();
            _infoLabel = new Label();
            tableLayoutPanel2 = new TableLayoutPanel();
            _defaultSettingsLabel = new Label();
            _recordingLibraryLabel = new Label();
            button1 = new Button();
            button2 = new Button();
            button3 = new Button();
            _allUsersettingsPathTextBox = new TextBox();
            _userSettingsPathTextBox = new TextBox();
            _recordingLibraryPathTextBox = new TextBox();
            _userSettingsLabel = new Label();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _resetToDefaultLinkLabel = new LinkLabel();
            label2 = new Label();
            labelWithUnderline1 = new LabelWithUnderline();
            panel1 = new Panel();
            _autoSaveLabel = new LabelWithUnderline();
            panel3 = new Panel();
            flowLayoutPanel2 = new FlowLayoutPanel();
            _pluginsDirectoryLink = new LinkLabel();
            label6 = new Label();
            _gotoLocalSettingsLink = new LinkLabel();
            label7 = new Label();
            _globalSettingsLink = new LinkLabel();
            label3 = new Label();
            _authenticationPanel = new Panel();
            _authenticationAvailabilityLabel = new Label();
            _authenticationCheckbox = new CheckBox();
            _authenticationLabel = new LabelWithUnderline();
            _auditPanel = new Panel();
            _auditLabel = new LabelWithUnderline();
            _auditButton = new Button();
            _auditCheckBox = new CheckBox();
            _exportSpinner = new PictureBox();
            tableLayoutPanel1.SuspendLayout();
            panel6.SuspendLayout();
            panel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            _authenticationPanel.SuspendLayout();
            _auditPanel.SuspendLayout();
            ((ISupportInitialize)_exportSpinner).BeginInit();
            SuspendLayout();
            // 
            // _restoreLocalSettings
            // 
            resources.ApplyResources(_restoreLocalSettings, "_restoreLocalSettings");
            _restoreLocalSettings.Name = "_restoreLocalSettings";
            _restoreLocalSettings.UseVisualStyleBackColor = true;
            _restoreLocalSettings.Click += _restoreLocalSettings_Click;
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(panel6, 0, 5);
            tableLayoutPanel1.Controls.Add(panel2, 0, 1);
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Controls.Add(panel3, 0, 2);
            tableLayoutPanel1.Controls.Add(_authenticationPanel, 0, 3);
            tableLayoutPanel1.Controls.Add(_auditPanel, 0, 4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Paint += tableLayoutPanel1_Paint;
            // 
            // panel6
            // 
            resources.ApplyResources(panel6, "panel6");
            panel6.Controls.Add(_singleBodySourceCheckBox);
            panel6.Controls.Add(_singleBodySourceLabel);
            panel6.Name = "panel6";
            // 
            // _singleBodySourceCheckBox
            // 
            resources.ApplyResources(_singleBodySourceCheckBox, "_singleBodySourceCheckBox");
            _singleBodySourceCheckBox.Name = "_singleBodySourceCheckBox";
            _singleBodySourceCheckBox.UseVisualStyleBackColor = true;
            // 
            // _singleBodySourceLabel
            // 
            resources.ApplyResources(_singleBodySourceLabel, "_singleBodySourceLabel");
            _singleBodySourceLabel.ForeColor = SystemColors.GrayText;
            _singleBodySourceLabel.Name = "_singleBodySourceLabel";
            _singleBodySourceLabel.UnderlineColor = Color.LightGray;
            // 
            // panel2
            // 
            resources.ApplyResources(panel2, "panel2");
            panel2.Controls.Add(tableLayoutPanel3);
            panel2.Controls.Add(_infoLabel);
            panel2.Controls.Add(tableLayoutPanel2);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(labelWithUnderline1);
            panel2.Name = "panel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(_copyRecordingLocallyChBox, 0, 0);
            tableLayoutPanel3.Controls.Add(_useFolderHashForLocationCheckBox, 1, 1);
            tableLayoutPanel3.Controls.Add(_allowUserToChangeCheckBox, 0, 2);
            tableLayoutPanel3.Controls.Add(_allowToOpenALockedRecording, 1, 0);
            tableLayoutPanel3.Controls.Add(_applyLocationForAllUsersCheckBox, 0, 1);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // _copyRecordingLocallyChBox
            // 
            resources.ApplyResources(_copyRecordingLocallyChBox, "_copyRecordingLocallyChBox");
            _copyRecordingLocallyChBox.Name = "_copyRecordingLocallyChBox";
            _copyRecordingLocallyChBox.UseVisualStyleBackColor = false;
            // 
            // _useFolderHashForLocationCheckBox
            // 
            resources.ApplyResources(_useFolderHashForLocationCheckBox, "_useFolderHashForLocationCheckBox");
            _useFolderHashForLocationCheckBox.Name = "_useFolderHashForLocationCheckBox";
            _useFolderHashForLocationCheckBox.UseVisualStyleBackColor = false;
            // 
            // _allowUserToChangeCheckBox
            // 
            resources.ApplyResources(_allowUserToChangeCheckBox, "_allowUserToChangeCheckBox");
            _allowUserToChangeCheckBox.Name = "_allowUserToChangeCheckBox";
            _allowUserToChangeCheckBox.UseVisualStyleBackColor = false;
            _allowUserToChangeCheckBox.CheckedChanged += _allowUserToChangeCheckBox_CheckedChanged;
            // 
            // _allowToOpenALockedRecording
            // 
            resources.ApplyResources(_allowToOpenALockedRecording, "_allowToOpenALockedRecording");
            _allowToOpenALockedRecording.Name = "_allowToOpenALockedRecording";
            _allowToOpenALockedRecording.UseVisualStyleBackColor = false;
            // 
            // _applyLocationForAllUsersCheckBox
            // 
            resources.ApplyResources(_applyLocationForAllUsersCheckBox, "_applyLocationForAllUsersCheckBox");
            _applyLocationForAllUsersCheckBox.Name = "_applyLocationForAllUsersCheckBox";
            _applyLocationForAllUsersCheckBox.UseVisualStyleBackColor = false;
            _applyLocationForAllUsersCheckBox.CheckedChanged += _applyLocationForAllUsersCheckBox_CheckedChanged;
            // 
            // _infoLabel
            // 
            resources.ApplyResources(_infoLabel, "_infoLabel");
            _infoLabel.Name = "_infoLabel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(_defaultSettingsLabel, 0, 0);
            tableLayoutPanel2.Controls.Add(_recordingLibraryLabel, 0, 2);
            tableLayoutPanel2.Controls.Add(button1, 2, 0);
            tableLayoutPanel2.Controls.Add(button2, 2, 1);
            tableLayoutPanel2.Controls.Add(button3, 2, 2);
            tableLayoutPanel2.Controls.Add(_allUsersettingsPathTextBox, 1, 0);
            tableLayoutPanel2.Controls.Add(_userSettingsPathTextBox, 1, 1);
            tableLayoutPanel2.Controls.Add(_recordingLibraryPathTextBox, 1, 2);
            tableLayoutPanel2.Controls.Add(_userSettingsLabel, 0, 1);
            tableLayoutPanel2.Controls.Add(flowLayoutPanel1, 1, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _defaultSettingsLabel
            // 
            resources.ApplyResources(_defaultSettingsLabel, "_defaultSettingsLabel");
            _defaultSettingsLabel.Name = "_defaultSettingsLabel";
            // 
            // _recordingLibraryLabel
            // 
            resources.ApplyResources(_recordingLibraryLabel, "_recordingLibraryLabel");
            _recordingLibraryLabel.Name = "_recordingLibraryLabel";
            // 
            // button1
            // 
            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // button2
            // 
            resources.ApplyResources(button2, "button2");
            button2.Name = "button2";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // button3
            // 
            resources.ApplyResources(button3, "button3");
            button3.Name = "button3";
            button3.UseVisualStyleBackColor = true;
            button3.Click += button3_Click;
            // 
            // _allUsersettingsPathTextBox
            // 
            resources.ApplyResources(_allUsersettingsPathTextBox, "_allUsersettingsPathTextBox");
            _allUsersettingsPathTextBox.Name = "_allUsersettingsPathTextBox";
            // 
            // _userSettingsPathTextBox
            // 
            resources.ApplyResources(_userSettingsPathTextBox, "_userSettingsPathTextBox");
            _userSettingsPathTextBox.Name = "_userSettingsPathTextBox";
            // 
            // _recordingLibraryPathTextBox
            // 
            resources.ApplyResources(_recordingLibraryPathTextBox, "_recordingLibraryPathTextBox");
            _recordingLibraryPathTextBox.Name = "_recordingLibraryPathTextBox";
            // 
            // _userSettingsLabel
            // 
            resources.ApplyResources(_userSettingsLabel, "_userSettingsLabel");
            _userSettingsLabel.Name = "_userSettingsLabel";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            tableLayoutPanel2.SetColumnSpan(flowLayoutPanel1, 2);
            flowLayoutPanel1.Controls.Add(_resetToDefaultLinkLabel);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _resetToDefaultLinkLabel
            // 
            resources.ApplyResources(_resetToDefaultLinkLabel, "_resetToDefaultLinkLabel");
            _resetToDefaultLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            _resetToDefaultLinkLabel.LinkColor = Color.RoyalBlue;
            _resetToDefaultLinkLabel.Name = "_resetToDefaultLinkLabel";
            _resetToDefaultLinkLabel.TabStop = true;
            _resetToDefaultLinkLabel.LinkClicked += _resetToDefaultLinkLabel_LinkClicked;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // labelWithUnderline1
            // 
            resources.ApplyResources(labelWithUnderline1, "labelWithUnderline1");
            labelWithUnderline1.ForeColor = SystemColors.GrayText;
            labelWithUnderline1.Name = "labelWithUnderline1";
            labelWithUnderline1.UnderlineColor = Color.LightGray;
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(_autoSaveLabel);
            panel1.Controls.Add(_restoreLocalSettings);
            panel1.Controls.Add(label4);
            panel1.Name = "panel1";
            // 
            // _autoSaveLabel
            // 
            resources.ApplyResources(_autoSaveLabel, "_autoSaveLabel");
            _autoSaveLabel.ForeColor = SystemColors.GrayText;
            _autoSaveLabel.Name = "_autoSaveLabel";
            _autoSaveLabel.UnderlineColor = Color.LightGray;
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.Controls.Add(flowLayoutPanel2);
            panel3.Controls.Add(label3);
            panel3.Name = "panel3";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.Controls.Add(_pluginsDirectoryLink);
            flowLayoutPanel2.Controls.Add(label6);
            flowLayoutPanel2.Controls.Add(_gotoLocalSettingsLink);
            flowLayoutPanel2.Controls.Add(label7);
            flowLayoutPanel2.Controls.Add(_globalSettingsLink);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _pluginsDirectoryLink
            // 
            resources.ApplyResources(_pluginsDirectoryLink, "_pluginsDirectoryLink");
            _pluginsDirectoryLink.LinkColor = Color.RoyalBlue;
            _pluginsDirectoryLink.Name = "_pluginsDirectoryLink";
            _pluginsDirectoryLink.TabStop = true;
            _pluginsDirectoryLink.UseCompatibleTextRendering = true;
            _pluginsDirectoryLink.LinkClicked += _pluginsDirectoryLink_LinkClicked;
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // _gotoLocalSettingsLink
            // 
            resources.ApplyResources(_gotoLocalSettingsLink, "_gotoLocalSettingsLink");
            _gotoLocalSettingsLink.LinkColor = Color.RoyalBlue;
            _gotoLocalSettingsLink.Name = "_gotoLocalSettingsLink";
            _gotoLocalSettingsLink.TabStop = true;
            _gotoLocalSettingsLink.UseCompatibleTextRendering = true;
            _gotoLocalSettingsLink.LinkClicked += GoToLocalSettingsLinkClick;
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // _globalSettingsLink
            // 
            resources.ApplyResources(_globalSettingsLink, "_globalSettingsLink");
            _globalSettingsLink.LinkColor = Color.RoyalBlue;
            _globalSettingsLink.Name = "_globalSettingsLink";
            _globalSettingsLink.TabStop = true;
            _globalSettingsLink.UseCompatibleTextRendering = true;
            _globalSettingsLink.LinkClicked += GoToGlobalSettingsLinkClick;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // _authenticationPanel
            // 
            resources.ApplyResources(_authenticationPanel, "_authenticationPanel");
            _authenticationPanel.Controls.Add(_authenticationAvailabilityLabel);
            _authenticationPanel.Controls.Add(_authenticationCheckbox);
            _authenticationPanel.Controls.Add(_authenticationLabel);
            _authenticationPanel.Name = "_authenticationPanel";
            // 
            // _authenticationAvailabilityLabel
            // 
            resources.ApplyResources(_authenticationAvailabilityLabel, "_authenticationAvailabilityLabel");
            _authenticationAvailabilityLabel.Name = "_authenticationAvailabilityLabel";
            // 
            // _authenticationCheckbox
            // 
            resources.ApplyResources(_authenticationCheckbox, "_authenticationCheckbox");
            _authenticationCheckbox.Name = "_authenticationCheckbox";
            _authenticationCheckbox.UseVisualStyleBackColor = true;
            // 
            // _authenticationLabel
            // 
            resources.ApplyResources(_authenticationLabel, "_authenticationLabel");
            _authenticationLabel.ForeColor = SystemColors.GrayText;
            _authenticationLabel.Name = "_authenticationLabel";
            _authenticationLabel.UnderlineColor = Color.LightGray;
            // 
            // _auditPanel
            // 
            resources.ApplyResources(_auditPanel, "_auditPanel");
            _auditPanel.Controls.Add(_exportSpinner);
            _auditPanel.Controls.Add(_auditLabel);
            _auditPanel.Controls.Add(_auditButton);
            _auditPanel.Controls.Add(_auditCheckBox);
            _auditPanel.Name = "_auditPanel";
            // 
            // _auditLabel
            // 
            resources.ApplyResources(_auditLabel, "_auditLabel");
            _auditLabel.ForeColor = SystemColors.GrayText;
            _auditLabel.Name = "_auditLabel";
            _auditLabel.UnderlineColor = Color.LightGray;
            // 
            // _auditButton
            // 
            resources.ApplyResources(_auditButton, "_auditButton");
            _auditButton.Name = "_auditButton";
            _auditButton.UseVisualStyleBackColor = true;
            _auditButton.Click += _auditButton_Click;
            // 
            // _auditCheckBox
            // 
            resources.ApplyResources(_auditCheckBox, "_auditCheckBox");
            _auditCheckBox.Name = "_auditCheckBox";
            _auditCheckBox.UseVisualStyleBackColor = true;
            _auditCheckBox.CheckedChanged += _auditCheckBox_CheckedChanged;
            // 
            // _exportSpinner
            // 
            resources.ApplyResources(_exportSpinner, "_exportSpinner");
            _exportSpinner.Name = "_exportSpinner";
            _exportSpinner.TabStop = false;
            // 
            // AdvancedPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "AdvancedPage";
            Load += AdvancedPage_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panel6.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            _authenticationPanel.ResumeLayout(false);
            _authenticationPanel.PerformLayout();
            _auditPanel.ResumeLayout(false);
            _auditPanel.PerformLayout();
            ((ISupportInitialize)_exportSpinner).EndInit();
            ResumeLayout(false);
        }
    }
}
