/*
 * Builds an options page for report file naming and save location, fills it from application
 * settings and writes it back. InitializeSettings loads stored values, or defaults, into the
 * controls and then syncs which controls are enabled. Both text boxes raise ValidateStatusChanged
 * on every edit, and IsValid runs the two validators, which mark errors through one shared
 * ErrorProvider. OnApply writes the controls back to the same SettingsProperties under the same
 * keys, with an extra network-path rule in admin mode.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Constants = BraneRix.ComponentModel.Constants;

namespace BraneRix.ReportingSheets.Options
{
    public partial class ReportOptionsPage : SettingsPage, IValidatingControl
    {
        #region Private Fields
        /// <summary>
        /// When this is null, both OnApply and InitializeSettings skip all settings work.
        /// </summary>
        private readonly IApplication _application;
        /// <summary>
        /// Shared settings store that is read by InitializeSettings and written by OnApply under
        /// the "Report.*" keys.
        /// </summary>
        private readonly SettingsProperties _applicationSettingsProperties;
		#endregion
		#region Public Properties
		public override string Heading => Strings.ReportOptions;

		public override Image Image => Images.Report___Pie_Chart_32;
        #endregion

		#region Public Events
		/// <summary>
		/// Raised to indicate that the validation status of the validating control has changed.
		/// </summary>
		public event EventHandler ValidateStatusChanged;
		#endregion

		#region Constructors
		public ReportOptionsPage(IApplication application, SettingsProperties applicationSettingsProperties)
        {
            InitializeComponent();
            _applicationSettingsProperties = applicationSettingsProperties;
            _saveToRecordingFolderCheckBox.Text = Strings.SaveToRecordingFolder;
            _reportNameLabel.Text = Strings.ReportNameandSaveLocation;
            _reportFilenameLabel.Text = Strings.ReportFilename;
            _exportLocationLabel.Text = Strings.SaveLocation;
            _avalableOptionsLabel.Text = Strings.Options_AvailableOptions;
            _showReportExportUICheckBox.Text = Strings.ShowReportExportUI;
            // Read-only list of the bracketed placeholder tokens a user can put in the file name,
            // shown in a 7-point font so the long list fits the 550 by 130 box.
            _availableOptionsDescriptionLabel.Text = "[ReportTitle], [CurrentDateTime], [UserName], [UserInitials], " 
                                        + "[UserEmail], [CompanyAddress], [CompanyEmail], [CompanyLogo], [CompanyName], " 
                                        + "[CompanyWebSite], [SubjectID], [SubjectSocialSecurity], [SubjectName], [SubjectNameUS], " 
                                        + "[SubjectFirstName], [SubjectMiddleName], [SubjectLastName], [SubjectGender], [SubjectDOB], "
                                        + "[SubjectHeight], [SubjectWeight], [SubjectBMI], [SubjectAge], [SubjectAddress], "
                                        + "[SubjectState], [SubjectCity], [SubjectEmail], [SubjectPhone], [SubjectPostalCode], "
                                        + "[RecordingDuration], [RecordingStartTime], [RecordingStartDate], [RecordingStopTime], [RecordingStopDate], "
                                        + "[RecordingStatus], [RecordingTags], [RecordingID], [TechnicianName]";
            _availableOptionsDescriptionLabel.Font = new Font(_availableOptionsDescriptionLabel.Font.FontFamily, 7);
            _application = application;
        }
		#endregion

		#region Public Methods
		/// <summary>
		/// The save location is written unless admin mode is on and the path is local. For example,
		/// "C:\Reports" in admin mode removes "Report.SaveLocation" instead of storing it, while an
		/// empty or network path is stored.
		/// </summary>
		public override Task OnApply()
        {
            if (_application != null)
            {
                _applicationSettingsProperties.Name = "ApplicationSettings";
                _applicationSettingsProperties.GetTextControlValue("Report.Filename", _reportFilenameTextBox);
                
                if (Constants.Settings.AdminMode)
                {
                    if (AppUtilities.IsNetworkPath(_saveLocationTextBox.Text) || string.IsNullOrEmpty(_saveLocationTextBox.Text))
                    {
                        _applicationSettingsProperties.GetTextControlValue("Report.SaveLocation", _saveLocationTextBox);
                    }
                    else
                    {
                        _applicationSettingsProperties.Remove("Report.SaveLocation");
                    }
                }
                else
                {
                    _applicationSettingsProperties.GetTextControlValue("Report.SaveLocation", _saveLocationTextBox);
                }
                _applicationSettingsProperties.GetControlValue("Report.SaveToRecordingLocation", _saveToRecordingFolderCheckBox, false);
                _applicationSettingsProperties.GetControlValue("Report.ShowExportUI", _showReportExportUICheckBox, true);
            }
            return Task.CompletedTask;
		}
        #endregion

        #region Protected Methods
        /// <summary>
        /// Defaults apply per key: file name "[ReportTitle]", the user's Personal folder as save
        /// location, and both check boxes on.
        /// </summary>
        protected override Task InitializeSettings()
        {
            if (_application != null)
            {
                _applicationSettingsProperties.Name = "ApplicationSettings";

                string defaultSaveLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                _applicationSettingsProperties.SetControlValue("Report.Filename", "[ReportTitle]", _reportFilenameTextBox);
                _applicationSettingsProperties.SetControlValue("Report.SaveLocation", defaultSaveLocation, _saveLocationTextBox);
                _applicationSettingsProperties.SetControlValue("Report.SaveToRecordingLocation", true, _saveToRecordingFolderCheckBox, false);
                _applicationSettingsProperties.SetControlValue("Report.ShowExportUI", true, _showReportExportUICheckBox, true);
            }

           // Runs even without an application, so the enabled state of the location controls
           // always matches the check box once loading ends.
           SaveToRecordingFolderChecked(this, EventArgs.Empty);
            return Task.CompletedTask;
        }
        #endregion

        #region Private Methods
        private void SaveToRecordingFolderChecked(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// The enabled state depends only on the recording-folder box. The export-UI check box is
        /// wired to the same handler, but toggling it changes nothing here.
        /// </summary>
        private void UpdateButtons()
        {
            _exportLocationLabel.Visible = _saveLocationTextBox.Visible = _saveToRecordingFolderCheckBox.Visible = _browseSaveLocationButton.Visible = true;
            _saveLocationTextBox.Enabled = !_saveToRecordingFolderCheckBox.Checked;
            _browseSaveLocationButton.Enabled = !_saveToRecordingFolderCheckBox.Checked;
        }

        private void _browseSaveLocationButton_Click(object sender, EventArgs e)
        {
            FolderSelectDialog fsd = new FolderSelectDialog
            {
                InitialDirectory = _saveLocationTextBox.Text,
                Title = Strings.SaveToLocationDescription
            };

            // Only a confirmed choice replaces the path. Setting Text raises TextChanged, which in
            // turn raises ValidateStatusChanged.
            if (fsd.ShowDialog(Handle))
            {
                _saveLocationTextBox.Text = fsd.FileName;
            }
        }

        private bool ValidatingFileName()
        {
            if (string.IsNullOrEmpty(_reportFilenameTextBox.Text))
            {
                _errorProvider.SetError(_reportFilenameTextBox, Strings.ReportNameError1);
                return false;
            }

            // Only checks that both brackets appear somewhere, not their order or pairing.
            // "Report" fails, "[ReportTitle]" passes, and so does "a]b[".
            if (_reportFilenameTextBox.Text.Contains("[") == false ||
                _reportFilenameTextBox.Text.Contains("]") == false)
            {
                _errorProvider.SetError(_reportFilenameTextBox, Strings.ReportNameError2);
                return false;
            }

            // Clear removes every error on the provider, including one set earlier on the
            // save-location box.
            _errorProvider.Clear();
            
            return true;
        }

        private bool ValidatingSaveLocation()
        {
            // An empty path is accepted while the recording-folder box is checked.
            if (string.IsNullOrEmpty(_saveLocationTextBox.Text) && _saveToRecordingFolderCheckBox.Checked == false)
            {
                _errorProvider.SetError(_saveLocationTextBox, Strings.SaveLocationError);
                return false;
            }

            // In admin mode a local path is rejected even when the recording-folder box is
            // checked. For example, "C:\Reports" fails, while an empty path with the box checked
            // passes.
            if (Constants.Settings.AdminMode 
                && !string.IsNullOrEmpty(_saveLocationTextBox.Text) 
                && AppUtilities.IsNetworkPath(_saveLocationTextBox.Text) == false)
            {
                _errorProvider.SetError(_saveLocationTextBox, Strings.NetworkReportLocationError);
                return false;
            }

            _errorProvider.Clear();
            return true;
        }
        #endregion

        #region Implementation of IValidatingControl
        /// <summary>
        /// <c>true</c> if the settings in this control are valid; otherwise <c>false</c>.
        /// </summary>
        public bool IsValid => !IsInitialized || (ValidatingFileName() && ValidatingSaveLocation());
		#endregion
		#region Event Handlers
		/// <summary>
		/// Only the two text boxes are wired here. Changing a check box does not raise
		/// ValidateStatusChanged.
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
        {
            ValidateStatusChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
