/*
 * A settings page for three folder locations (default or all-users settings, user settings,
 * recording library) and two registry flags under HKLM at PathInfo.RegistrySoftwarePath.
 * InitializeSettings reads the flags into the check boxes, loads the paths and probes for write
 * access by writing a test value to the all-users store. The result, _hasWriteAccess, decides
 * which controls Load and UpdateControls enable and whether OnApply may write machine-wide.
 * Toggling "apply for all users" reloads the paths from the matching store. OnApply writes the
 * flags to HKLM when it can, then writes the paths to either the all-users or the current-user
 * store.
 */
using System;
using Microsoft.Win32;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Properties;
using System.Runtime.InteropServices;

namespace BraneRix.UI.Forms.Settings
{
    public class SettingsLocationPage : SettingsPage
    {
        [DllImport("shlwapi.dll")]
        private static extern bool PathIsNetworkPath(string pszPath);

        /// <summary>
        /// Designer container; disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first because it creates the controls whose designer texts
        /// are then replaced with localized strings.
        /// </summary>
        public SettingsLocationPage(ComponentModel.IWorkspace workspace)
        {
            this.InitializeComponent();
            this._workspace = workspace;
            _locationsGroupBox.Text = CommonStrings.Strings.ChangeLocationOfSettingsFile;
            _defaultSettingsLabel.Text = CommonStrings.Strings.DefaultSettings;
            _userSettingsLabel.Text = CommonStrings.Strings.UserSettings;
            _recordingLibraryLabel.Text = CommonStrings.Strings.RecordingLibrary;
            _applyLocationForAllUsersCheckBox.Text = CommonStrings.Strings.ApplyChangesForAllUsers;
            _allowUserToChangeCheckBox.Text = CommonStrings.Strings.AllowuserToChangeSettingsLocations;
            _resetToDefaultLinkLabel.Text = CommonStrings.Strings.ResetToDefault;
        }

        private ComponentModel.IWorkspace _workspace; // Handle to the workspace.
        /// <summary>
        /// Set by the probe in InitializeSettings; it gates the machine-wide check boxes, the reset
        /// link, and every HKLM and all-users write in OnApply.
        /// </summary>
        private bool _hasWriteAccess;

        #region Overridden methods
        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            // Setting the "all users" check box here can raise CheckedChanged, which already calls
            // LoadPaths; the explicit call below covers the case where the value did not change.
            LoadAccessSettings();
            LoadPaths();
            // Check whether we have write access
            try
            {
                // Any exception from this test write is taken to mean no write access to the
                // all-users store.
                PathInfo.SetPath("WriteAccessTest", "OK", true);
                _hasWriteAccess = true;
            }
            catch
            {
                _hasWriteAccess = false;
            }
        }

        /// <summary>
        /// Gets the image representing the settings page.
        /// </summary>
        /// <value>The image.</value>
        public override System.Drawing.Image Image
        {
            get { return Properties.Resources.Folders_32_n_p; }
        }

        /// <summary>
        /// Gets the heading of the settings group.
        /// </summary>
        /// <value>The heading.</value>
        public override string Heading
        {
            get { return CommonStrings.Strings.SettingsLocation; }
        }

        /// <summary>
        /// Called whenever the parent preferences dialog is closed using the OK button.
        /// </summary>
        public override async System.Threading.Tasks.Task OnApply()
        {
            // With no workspace, nothing is saved at all, neither the flags nor the paths.
            if (_workspace == null)
            {
                return;
            }

            if (_hasWriteAccess)
            {
                try
                {
                    // If the key does not exist, OpenSubKey returns null and the SetValue call
                    // throws; that error, like any other failure here, is discarded without a
                    // message.
                    RegistryKey prefsKey =
                        Registry.LocalMachine.OpenSubKey(PathInfo.RegistrySoftwarePath, true);
                    // Stored as DWORD 1 or 0, the same form LoadAccessSettings casts back to int.
                    prefsKey.SetValue("UseAllUsersSettingsOnly",
                                      _applyLocationForAllUsersCheckBox.Checked ? 1 : 0,
                                      RegistryValueKind.DWord);
                    prefsKey.SetValue("UserCanModifyLocations",
                                      _allowUserToChangeCheckBox.Checked ? 1 : 0,
                                      RegistryValueKind.DWord);
                }
                catch {}
            }

            // With "all users" checked but no write access, no path is written at all.
            if (_applyLocationForAllUsersCheckBox.Checked)
            {
                if (_hasWriteAccess)
                {
                    try
                    {
                        // allUsers hive
                        PathInfo.SetPath("AllUsersLocation", _allUsersettingsPathTextBox.Text, true);
                        PathInfo.SetPath("UserLocation", _userSettingsPathTextBox.Text, true);
                        // Network paths (UNC or mapped drives) are not stored for the recording
                        // library, so the stored value stays unchanged.
                        if (!PathIsNetworkPath(_recordingLibraryPathTextBox.Text))
                        {
                            PathInfo.SetPath("RecordingLibraryLocation", _recordingLibraryPathTextBox.Text, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            this, CommonStrings.Strings.FailedToWritepathInfo + " " + ex.Message);
                    }
                }
            }
            else
            {
                try
                {
                    // CurrentUser hive
                    PathInfo.SetPath("AllUsersLocation", _allUsersettingsPathTextBox.Text, false);
                    PathInfo.SetPath("UserLocation", _userSettingsPathTextBox.Text, false);
                    if (!PathIsNetworkPath(_recordingLibraryPathTextBox.Text))
                    {
                        PathInfo.SetPath("RecordingLibraryLocation", _recordingLibraryPathTextBox.Text, false);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(
                        this, CommonStrings.Strings.FailedToWritepathInfo + " " + ex.Message);
                }
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Uses _hasWriteAccess as InitializeSettings left it; while it is false these controls
        /// stay disabled.
        /// </summary>
        private void SettingsLocationPage_Load(object sender, EventArgs e)
        {
            // Disable elements that require write access
            _applyLocationForAllUsersCheckBox.Enabled = _hasWriteAccess;
            _allowUserToChangeCheckBox.Enabled = _hasWriteAccess;
            _resetToDefaultLinkLabel.Enabled = _hasWriteAccess;

            UpdateControls();
        }

        /// <summary>
        /// Example: with "allow users" unchecked, "all users" checked and no write access, enable
        /// is false and the paths and browse buttons are locked.
        /// </summary>
        private void UpdateControls()
        {
            //  Files can be modified as long as modifications are allowed by if user or all users
            bool enable = _allowUserToChangeCheckBox.Checked ||
                          (_applyLocationForAllUsersCheckBox.Checked && _hasWriteAccess);
            _allUsersettingsPathTextBox.Enabled = enable;
            _userSettingsPathTextBox.Enabled = enable;
            _recordingLibraryPathTextBox.Enabled = enable;
            button1.Enabled = enable;
            button2.Enabled = enable;
            button3.Enabled = enable;
        }

        /// <summary>
        /// Reloading replaces any unsaved edits in the text boxes with the values from the store
        /// chosen by the new check state.
        /// </summary>
        private void _applyLocationForAllUsersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            LoadPaths();
            UpdateControls();
        }

        /// <summary>
        /// Loads whether we can write to all users location
        /// </summary>
        private void LoadAccessSettings()
        {
            try
            {
                RegistryKey prefsKey = Registry.LocalMachine.OpenSubKey(PathInfo.RegistrySoftwarePath);
                if (prefsKey != null)
                {
                    // Missing values default to "not all users only" (0) and "users may change"
                    // (1). A value that is not an int makes the cast throw; the catch below leaves
                    // the remaining check boxes as they were.
                    _applyLocationForAllUsersCheckBox.Checked = ((int) prefsKey.GetValue("UseAllUsersSettingsOnly", 0) != 0);
                    _allowUserToChangeCheckBox.Checked = ((int) prefsKey.GetValue("UserCanModifyLocations", 1) != 0);
                }
                else
                {
                    _applyLocationForAllUsersCheckBox.Checked = false;
                    _allowUserToChangeCheckBox.Checked = true;
                }
            }
            catch
            {
                // Swallow
            }
        }

        /// <summary>
        /// Loads the relevant file paths.
        /// </summary>
        private void LoadPaths()
        {
            //Get the allUsers hive path
            _allUsersettingsPathTextBox.Text = PathInfo.GetPath("AllUsersLocation", PathInfo.DefaultAllUserSettingsPath, string.Empty, _applyLocationForAllUsersCheckBox.Checked);
            // The last argument picks the all-users store when that box is checked and the
            // current-user store otherwise, with the Default… paths as fallbacks.
            _userSettingsPathTextBox.Text = PathInfo.GetPath("UserLocation", PathInfo.DefaultUserSettingsPath, string.Empty, _applyLocationForAllUsersCheckBox.Checked);
            // The recording library falls back to the same default as user settings, matching
            // ResetPathsToDefault.
            _recordingLibraryPathTextBox.Text = PathInfo.GetPath("RecordingLibraryLocation", PathInfo.DefaultUserSettingsPath, string.Empty, _applyLocationForAllUsersCheckBox.Checked);
        }

        /// <summary>
        /// Resets the paths to they defaults.
        /// </summary>
        private void ResetPathsToDefault()
        {
            // Only the text boxes change; nothing is stored until OnApply runs.
            _allUsersettingsPathTextBox.Text = PathInfo.DefaultAllUserSettingsPath;
            _userSettingsPathTextBox.Text = PathInfo.DefaultUserSettingsPath;
            _recordingLibraryPathTextBox.Text = PathInfo.DefaultUserSettingsPath;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            GetFolder(CommonStrings.Strings.BrowseForDefaultSettings, _allUsersettingsPathTextBox);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            GetFolder(CommonStrings.Strings.BrowseForUserSettings, _userSettingsPathTextBox);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            GetFolder(CommonStrings.Strings.BrowseForRecordingLibraryDatabase, _recordingLibraryPathTextBox);
        }

        private void GetFolder(string description, System.Windows.Forms.TextBox textBox)
        {
            FolderSelectDialog fsd = new FolderSelectDialog();
            fsd.Title = description;
            // Environment variables such as %APPDATA% in the stored path are expanded so the
            // dialog opens in the real folder.
            fsd.InitialDirectory = Environment.ExpandEnvironmentVariables(textBox.Text);
            // The text box changes only when a folder is confirmed; on cancel it keeps its current
            // text.
            if (fsd.ShowDialog(this.Handle))
            {
                textBox.Text = fsd.FileName;
            }
        }

        private void _allowUserToChangeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void _resetToDefaultLinkLabel_LinkClicked(object sender,
                                                          System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ResetPathsToDefault();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases designer components before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsLocationPage));
            this._resetToDefaultLinkLabel = new System.Windows.Forms.LinkLabel();
            this._allowUserToChangeCheckBox = new System.Windows.Forms.CheckBox();
            this._applyLocationForAllUsersCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._defaultSettingsLabel = new System.Windows.Forms.Label();
            this._recordingLibraryLabel = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this._allUsersettingsPathTextBox = new System.Windows.Forms.TextBox();
            this._userSettingsPathTextBox = new System.Windows.Forms.TextBox();
            this._recordingLibraryPathTextBox = new System.Windows.Forms.TextBox();
            this._userSettingsLabel = new System.Windows.Forms.Label();
            this._locationsGroupBox = new System.Windows.Forms.GroupBox();
            this._infoLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this._locationsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _resetToDefaultLinkLabel
            // 
            this._resetToDefaultLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._resetToDefaultLinkLabel.LinkColor = System.Drawing.Color.RoyalBlue;
            this._resetToDefaultLinkLabel.Location = new System.Drawing.Point(340, 372);
            this._resetToDefaultLinkLabel.Name = "_resetToDefaultLinkLabel";
            this._resetToDefaultLinkLabel.Size = new System.Drawing.Size(231, 20);
            this._resetToDefaultLinkLabel.TabIndex = 0;
            this._resetToDefaultLinkLabel.TabStop = true;
            this._resetToDefaultLinkLabel.Text = "Reset to default";
            this._resetToDefaultLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._resetToDefaultLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._resetToDefaultLinkLabel_LinkClicked);
            // 
            // _allowUserToChangeCheckBox
            // 
            this._allowUserToChangeCheckBox.AutoSize = true;
            this._allowUserToChangeCheckBox.Location = new System.Drawing.Point(26, 319);
            this._allowUserToChangeCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._allowUserToChangeCheckBox.Name = "_allowUserToChangeCheckBox";
            this._allowUserToChangeCheckBox.Size = new System.Drawing.Size(176, 17);
            this._allowUserToChangeCheckBox.TabIndex = 4;
            this._allowUserToChangeCheckBox.Text = "Allow users to change locations";
            this._allowUserToChangeCheckBox.UseVisualStyleBackColor = true;
            this._allowUserToChangeCheckBox.CheckedChanged += new System.EventHandler(this._allowUserToChangeCheckBox_CheckedChanged);
            // 
            // _applyLocationForAllUsersCheckBox
            // 
            this._applyLocationForAllUsersCheckBox.AutoSize = true;
            this._applyLocationForAllUsersCheckBox.Location = new System.Drawing.Point(27, 294);
            this._applyLocationForAllUsersCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._applyLocationForAllUsersCheckBox.Name = "_applyLocationForAllUsersCheckBox";
            this._applyLocationForAllUsersCheckBox.Size = new System.Drawing.Size(155, 17);
            this._applyLocationForAllUsersCheckBox.TabIndex = 3;
            this._applyLocationForAllUsersCheckBox.Text = "Apply changes for all users";
            this._applyLocationForAllUsersCheckBox.UseVisualStyleBackColor = true;
            this._applyLocationForAllUsersCheckBox.CheckedChanged += new System.EventHandler(this._applyLocationForAllUsersCheckBox_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._defaultSettingsLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._recordingLibraryLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.button1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.button2, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.button3, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this._allUsersettingsPathTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._userSettingsPathTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._recordingLibraryPathTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._userSettingsLabel, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(14, 30);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(538, 119);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // _defaultSettingsLabel
            // 
            this._defaultSettingsLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._defaultSettingsLabel.AutoSize = true;
            this._defaultSettingsLabel.Location = new System.Drawing.Point(10, 9);
            this._defaultSettingsLabel.Name = "_defaultSettingsLabel";
            this._defaultSettingsLabel.Size = new System.Drawing.Size(84, 13);
            this._defaultSettingsLabel.TabIndex = 0;
            this._defaultSettingsLabel.Text = "Default Settings";
            // 
            // _recordingLibraryLabel
            // 
            this._recordingLibraryLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._recordingLibraryLabel.AutoSize = true;
            this._recordingLibraryLabel.Location = new System.Drawing.Point(3, 71);
            this._recordingLibraryLabel.Name = "_recordingLibraryLabel";
            this._recordingLibraryLabel.Size = new System.Drawing.Size(91, 13);
            this._recordingLibraryLabel.TabIndex = 6;
            this._recordingLibraryLabel.Text = "Recording Library";
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button1.AutoSize = true;
            this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button1.Location = new System.Drawing.Point(506, 4);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(29, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button2.AutoSize = true;
            this.button2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button2.Location = new System.Drawing.Point(506, 35);
            this.button2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(29, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "...";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button3.AutoSize = true;
            this.button3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button3.Location = new System.Drawing.Point(506, 66);
            this.button3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(29, 23);
            this.button3.TabIndex = 8;
            this.button3.Text = "...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // _allUsersettingsPathTextBox
            // 
            this._allUsersettingsPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._allUsersettingsPathTextBox.Location = new System.Drawing.Point(100, 5);
            this._allUsersettingsPathTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._allUsersettingsPathTextBox.Name = "_allUsersettingsPathTextBox";
            this._allUsersettingsPathTextBox.Size = new System.Drawing.Size(400, 21);
            this._allUsersettingsPathTextBox.TabIndex = 1;
            // 
            // _userSettingsPathTextBox
            // 
            this._userSettingsPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._userSettingsPathTextBox.Location = new System.Drawing.Point(100, 36);
            this._userSettingsPathTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._userSettingsPathTextBox.Name = "_userSettingsPathTextBox";
            this._userSettingsPathTextBox.Size = new System.Drawing.Size(400, 21);
            this._userSettingsPathTextBox.TabIndex = 4;
            // 
            // _recordingLibraryPathTextBox
            // 
            this._recordingLibraryPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._recordingLibraryPathTextBox.Location = new System.Drawing.Point(100, 67);
            this._recordingLibraryPathTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._recordingLibraryPathTextBox.Name = "_recordingLibraryPathTextBox";
            this._recordingLibraryPathTextBox.Size = new System.Drawing.Size(400, 21);
            this._recordingLibraryPathTextBox.TabIndex = 7;
            // 
            // _userSettingsLabel
            // 
            this._userSettingsLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._userSettingsLabel.AutoSize = true;
            this._userSettingsLabel.Location = new System.Drawing.Point(23, 40);
            this._userSettingsLabel.Name = "_userSettingsLabel";
            this._userSettingsLabel.Size = new System.Drawing.Size(71, 13);
            this._userSettingsLabel.TabIndex = 3;
            this._userSettingsLabel.Text = "User Settings";
            // 
            // _locationsGroupBox
            // 
            this._locationsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._locationsGroupBox.Controls.Add(this._infoLabel);
            this._locationsGroupBox.Controls.Add(this.tableLayoutPanel1);
            this._locationsGroupBox.Controls.Add(this._allowUserToChangeCheckBox);
            this._locationsGroupBox.Controls.Add(this._applyLocationForAllUsersCheckBox);
            this._locationsGroupBox.Location = new System.Drawing.Point(19, 16);
            this._locationsGroupBox.Name = "_locationsGroupBox";
            this._locationsGroupBox.Size = new System.Drawing.Size(563, 353);
            this._locationsGroupBox.TabIndex = 7;
            this._locationsGroupBox.TabStop = false;
            this._locationsGroupBox.Text = "Change Location of Settings File";
            // 
            // _infoLabel
            // 
            this._infoLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._infoLabel.Location = new System.Drawing.Point(17, 170);
            this._infoLabel.Name = "_infoLabel";
            this._infoLabel.Size = new System.Drawing.Size(532, 97);
            this._infoLabel.TabIndex = 0;
            this._infoLabel.Text = resources.GetString("_infoLabel.Text");
            // 
            // SettingsLocationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._resetToDefaultLinkLabel);
            this.Controls.Add(this._locationsGroupBox);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SettingsLocationPage";
            this.Size = new System.Drawing.Size(620, 413);
            this.Load += new System.EventHandler(this.SettingsLocationPage_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._locationsGroupBox.ResumeLayout(false);
            this._locationsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _defaultSettingsLabel;
        private System.Windows.Forms.Label _userSettingsLabel;
        private System.Windows.Forms.Label _recordingLibraryLabel;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        /// <summary>
        /// Labelled "Default Settings" in the UI, this box holds the value stored under
        /// "AllUsersLocation".
        /// </summary>
        private System.Windows.Forms.TextBox _allUsersettingsPathTextBox;
        private System.Windows.Forms.TextBox _userSettingsPathTextBox;
        private System.Windows.Forms.TextBox _recordingLibraryPathTextBox;
        private System.Windows.Forms.CheckBox _applyLocationForAllUsersCheckBox;
        private System.Windows.Forms.CheckBox _allowUserToChangeCheckBox;
        private System.Windows.Forms.LinkLabel _resetToDefaultLinkLabel;
        private System.Windows.Forms.GroupBox _locationsGroupBox;
        private System.Windows.Forms.Label _infoLabel;
    }
}
