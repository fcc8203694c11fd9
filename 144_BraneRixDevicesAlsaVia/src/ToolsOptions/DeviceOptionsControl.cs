/*
 * A settings page for device options that copies stored application settings into its controls in
 * InitializeSettings and writes them back in OnApply. OnApply saves each value to the shared
 * SettingsProperties and also pushes it into the static
 * Lorvitor.ComponentModel.Constants.Settings, so running code sees the change without a reload.
 * Both methods do nothing with settings unless an application was passed in. Event handlers check
 * the duration entry, enable or show dependent controls, and keep the gain percentage label in
 * step with the track bar.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Settings;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraneRix.Devices.AlsaVia.ToolsOptions
{
    /// <summary>   The settings page for device options. </summary>
    public partial class DeviceOptionsControl : SettingsPage
    {
        /// <summary>   
        /// Initializes a new instance of the BraneRix.Devices.AlsaVia.ToolsOptions.DeviceOptionsControl
        /// class. 
        /// </summary>
        /// <param name="application">  
        /// The application.
        /// </param>
        /// <param name="applicationSettingsProperties">    
        /// The application settings properties used for saving
        /// and restoring the device settings.
        /// </param>
        public DeviceOptionsControl(IApplication application, SettingsProperties applicationSettingsProperties)
            : base()
        {
            // Must run before the assignments below, because it creates every control they touch;
            // called later, those lines would throw on null fields.
            InitializeComponent();

            _application = application;
            _applicationSettingsProperties = applicationSettingsProperties;
            // Text set here replaces whatever the resource file applied in InitializeComponent.
            // The SSI controls get no text here, so they keep their resource text.
            _configurationLabel.Text = Strings.Device_ConfigurationOptions;
            _configurationDescriptionLabel.Text = Strings.Device_SynchronizeDescription;
            _synchronizeTimeCheckBox.Text = Strings.Device_SynchronizeOption;
            _downloadLabel.Text = Strings.Device_DownloadOptions;
            _downloadDescriptionLabel.Text = Strings.Device_DownloadDescription;
            _ignoreShortRecordingsCheckBox.Text = Strings.Device_IgnoreDownloadOption;
            _maximumDurationLabel.Text = Strings.Device_ShortestAllowRecording;
            _minuteLabel.Text = Strings.FormatLabelMinutes.ToLower();
            _audioLabel.Text = Strings.Device_AudioGain;
            _audioGainLabel.Text = Strings.Device_AudioGainDescription;
            _downloadFolderLabel.Text = Strings.DownloadFolder;
            _downloadFolderDescription.Text = Strings.DownloadFolderDescription;
            _downloadOption1RadioButton.Text = Strings.DownloadFolderOption1;
            _downloadOption2RadioButton.Text = Strings.DownloadFolderOption2;
        }

        #region ApplicationSettingsPage Overrides 

        /// <summary>   Gets the heading. </summary>
        /// <value> The heading for the settings categories panel. </value>
        public override string Heading
        {
            get { return Strings.DeviceOptions; }
        }

        /// <summary>   Gets the image. </summary>
        /// <value> The Image for the settings categories panel. </value>
        public override System.Drawing.Image Image
        {
            get { return Properties.Resources.T3Icon; }
        }

        /// <summary>   Action to perform when a user selects the Apply  button in Tool|Options. </summary>
        ///
        /// <returns>   A Task representing the asynchronous operation. </returns>
        public override Task OnApply()
        {
            // With no application, nothing is read or written and the page just returns a
            // completed task. The settings object itself is not null-checked.
            if (_application != null)
            {
                // Uses the same name as InitializeSettings, so both methods read and write the
                // same group of settings.
                _applicationSettingsProperties.Name = "ApplicationSettings";
                _applicationSettingsProperties.GetControlValue("T3.IgnoreSmallSegments", _ignoreShortRecordingsCheckBox);
                // The current runtime duration in minutes is passed as the fallback value for this
                // key.
                _applicationSettingsProperties.GetControlValue("T3.IgnoreDuration", Lorvitor.ComponentModel.Constants.Settings.IgnoreSegmentsDuration.TotalMinutes, _maximumDurationTextBox);
                _applicationSettingsProperties.GetControlValue("T3.SynchronizeTime", _synchronizeTimeCheckBox);
                _applicationSettingsProperties.GetControlValue("T3.AudioGain", _audioGainTrackBar);
                // Stored as 0 when option 1 is checked and 1 otherwise. InitializeSettings reads
                // these same two values back to pick a radio button.
                int downloadFolderOption = _downloadOption1RadioButton.Checked ? 0 : 1;
                _applicationSettingsProperties.SetValue("DownloadFolderOption", downloadFolderOption);

                var ssiOn = _ssiOnCheckBox.Checked;
                _applicationSettingsProperties.SetValue("SSIEnabled", ssiOn);
                Lorvitor.ComponentModel.Constants.Settings.SsiEnabled = ssiOn;
                // A custom duration is stored only when SSI is on and _ssiDuration4Radio is not
                // checked. For example, SSI on with _ssiDuration6Radio checked stores 21600 and
                // sets SsiDuration to Six. SSI off, or _ssiDuration4Radio checked, takes the else
                // branch.
                if (ssiOn && !_ssiDuration4Radio.Checked)
                {
                    int ssiHours = _ssiDuration6Radio.Checked ? 21600 : 14400;
                    _applicationSettingsProperties.SetValue("SSIUseCustomDurationSeconds", ssiHours);
                    Lorvitor.ComponentModel.Constants.Settings.SsiDuration = Lorvitor.ComponentModel.Constants.SsiDurationHours.Six;
                }
                else
                {
                    // Removing the key makes InitializeSettings read 0 next time, so it falls back
                    // to checking _ssiDuration4Radio.
                    _applicationSettingsProperties.Remove("SSIUseCustomDurationSeconds");
                    Lorvitor.ComponentModel.Constants.Settings.SsiDuration = Lorvitor.ComponentModel.Constants.SsiDurationHours.Default;
                }

                Lorvitor.ComponentModel.Constants.Settings.SynchronizeT3Time = _synchronizeTimeCheckBox.Checked;
                Lorvitor.ComponentModel.Constants.Settings.IgnoreSegmentsDuringDownload = _ignoreShortRecordingsCheckBox.Checked;
                // Reads back the value saved just above rather than parsing the text box again. If
                // the key is absent, the current duration is kept.
                Lorvitor.ComponentModel.Constants.Settings.IgnoreSegmentsDuration = TimeSpan.FromMinutes(_applicationSettingsProperties.GetDoubleValue("T3.IgnoreDuration", Lorvitor.ComponentModel.Constants.Settings.IgnoreSegmentsDuration.TotalMinutes));
                Lorvitor.ComponentModel.Constants.Settings.AudioGain = _audioGainTrackBar.Value;
                Lorvitor.ComponentModel.Constants.Settings.DownloadFolderOption = downloadFolderOption;
            }

            return Task.CompletedTask;
        }
        #endregion

        #region Private Methods 

        /// <summary>
        /// Accepts only whole numbers from 1 to 59. For example, 0 or 60 shows
        /// Device_DurationBetween and "abc" shows InvalidNumber. Setting e.Cancel keeps focus in
        /// the box until the entry is fixed. The error icon sits beside _minuteLabel, and it is
        /// cleared only once a valid number is entered.
        /// </summary>
        private void _maximumDurationTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (int.TryParse(_maximumDurationTextBox.Text, out int numValue))
            {
                if ((numValue > 0) && (numValue < 60))
                    _errorProvider.Clear();
                else
                {
                    _errorProvider.SetError(_minuteLabel, Strings.Device_DurationBetween);
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_minuteLabel, Strings.InvalidNumber);
                e.Cancel = true;

            }
        }

        /// <summary>
        /// The duration box can be edited only while the option to ignore short recordings is
        /// checked.
        /// </summary>
        private void _ignoreShortRecordingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _maximumDurationTextBox.Enabled = _ignoreShortRecordingsCheckBox.Checked;
        }

        /// <summary>   Initializes the settings. </summary>
        ///
        /// <returns>   A Task representing the asynchronous operation. </returns>
        protected override Task InitializeSettings()
        {
            // Same guard as OnApply. Without an application the controls keep their designer
            // defaults.
            if (_application != null)
            {
                _applicationSettingsProperties.Name = "ApplicationSettings";
                // The second argument of each call is the fallback value: unchecked, the current
                // runtime duration, checked, and a gain of 100.
                _applicationSettingsProperties.SetControlValue("T3.IgnoreSmallSegments", false, _ignoreShortRecordingsCheckBox);
                _applicationSettingsProperties.SetControlValue("T3.IgnoreDuration", Lorvitor.ComponentModel.Constants.Settings.IgnoreSegmentsDuration.TotalMinutes, _maximumDurationTextBox);
                _applicationSettingsProperties.SetControlValue("T3.SynchronizeTime", true, _synchronizeTimeCheckBox);
                _applicationSettingsProperties.SetControlValue("T3.AudioGain", 100, _audioGainTrackBar);
                _applicationSettingsProperties.SetControlValueEnabledState("DownloadFolderOption", _downloadOption1RadioButton);
                _applicationSettingsProperties.SetControlValueEnabledState("DownloadFolderOption", _downloadOption2RadioButton);
                // A missing key reads as 0 and selects option 1. A stored value other than 0 or 1
                // leaves both radio buttons unchecked.
                int downloadFolderOption = _applicationSettingsProperties.GetIntValue("DownloadFolderOption", 0);
                _downloadOption1RadioButton.Checked = downloadFolderOption == 0;
                _downloadOption2RadioButton.Checked = downloadFolderOption == 1;

                var ssiEnabled = _applicationSettingsProperties.GetBoolValue("SSIEnabled", false);
                // Chained assignment: ssiEnabled becomes the checkbox state and then the
                // visibility of both duration radios. If this changes the Checked state,
                // _ssiOnCheckBox_CheckedChanged also runs and sets the same visibility.
                _ssiDuration4Radio.Visible = _ssiDuration6Radio.Visible = _ssiOnCheckBox.Checked = ssiEnabled;
                long ssiDurationHours = _applicationSettingsProperties.GetLongValue("SSIUseCustomDurationSeconds", 0);
                // A stored 14400 checks _ssiDuration4Radio and 21600 checks _ssiDuration6Radio.
                // Any other positive value sets both Checked properties to false. A value of zero
                // or a missing key checks _ssiDuration4Radio.
                if (ssiDurationHours > 0)
                {
                    _ssiDuration4Radio.Checked = ssiDurationHours == 14400;
                    _ssiDuration6Radio.Checked = ssiDurationHours == 21600;
                }
                else
                {
                    _ssiDuration4Radio.Checked = true;
                }
            }

            // Runs even when the guard above is skipped, so the label always matches the track
            // bar, whose designer default is 100.
            UpdateGainLabel();

            return Task.CompletedTask;
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            UpdateGainLabel();
        }

        private void UpdateGainLabel()
        {
            // For example, a track bar value of 150 shows "150" followed by the Unit_Percent text.
            // The track bar range is 50 to 300.
            _gainPercentageLabel.Text = _audioGainTrackBar.Value.ToString() + Lorvitor.CommonStrings.Strings.Unit_Percent;
        }

        /// <summary>
        /// Makes the download folder panel visible on Load, whatever the resource settings say.
        /// </summary>
        private void DeviceOptionsControl_Load(object sender, EventArgs e)
        {
            _downloadFolderPanel.Visible = true;
        }

        #region Properties 
        /// <summary>
        /// Both fields are set once in the constructor and read by OnApply and InitializeSettings.
        /// </summary>
        private IApplication _application;
        private SettingsProperties _applicationSettingsProperties;
        #endregion properties

        #region Components 
        private System.ComponentModel.IContainer components;
        #endregion Components

        #region Controls 
        private System.Windows.Forms.Label _downloadDescriptionLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label _maximumDurationLabel;
        private System.Windows.Forms.CheckBox _ignoreShortRecordingsCheckBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _maximumDurationTextBox;
        private System.Windows.Forms.Label _minuteLabel;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label _audioGainLabel;
        private System.Windows.Forms.CheckBox _synchronizeTimeCheckBox;
        private System.Windows.Forms.Label _configurationDescriptionLabel;
        private System.Windows.Forms.Label _gainPercentageLabel;
        private System.Windows.Forms.TrackBar _audioGainTrackBar;
        private BraneRix.UI.Forms.Controls.LabelWithUnderline _audioLabel;
        private BraneRix.UI.Forms.Controls.LabelWithUnderline _downloadLabel;
        private BraneRix.UI.Forms.Controls.LabelWithUnderline _configurationLabel;
        private BraneRix.UI.Forms.Controls.LabelWithUnderline _downloadFolderLabel;
        private System.Windows.Forms.RadioButton _downloadOption2RadioButton;
        private System.Windows.Forms.RadioButton _downloadOption1RadioButton;
        private System.Windows.Forms.Label _downloadFolderDescription;
        private System.Windows.Forms.Panel _audioGainPanel;
        private System.Windows.Forms.Panel _downloadFolderPanel;
        private System.Windows.Forms.Panel _downloadOptionsPanel;
        private System.Windows.Forms.Panel _configurationOptionsPanel;
        private System.Windows.Forms.FlowLayoutPanel _deviceOptionsFlowLayoutPanel;
        private System.Windows.Forms.Panel _ssiPanel;
        private BraneRix.UI.Forms.Controls.LabelWithUnderline _ssiLabel;
        private System.Windows.Forms.Label _ssiDescription;
        private System.Windows.Forms.RadioButton _ssiDuration6Radio;
        private System.Windows.Forms.RadioButton _ssiDuration4Radio;
        private System.Windows.Forms.CheckBox _ssiOnCheckBox;
        #endregion Controls
        #endregion

        /// <summary>
        /// The duration radios are shown only while SSI is checked. Hiding them keeps their Checked
        /// state, which OnApply does not look at while SSI is off.
        /// </summary>
        private void _ssiOnCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _ssiDuration4Radio.Visible = _ssiDuration6Radio.Visible = _ssiOnCheckBox.Checked;
        }
    }
}
