/*
 * Wizard page that edits which audio and pressure channels a recording template holds, through a
 * snore-sound checkbox and four mutually exclusive radio buttons: not used, nasal flow, mask
 * pressure, or both. On first activation it reads the template into the controls. After that,
 * every control change writes the choices into a clone of the template to refresh the sensor
 * diagram preview. Only OnApply writes into the real template, and both paths skip writing until
 * the page has loaded once.
 */
using System;
using System.Windows.Forms;


using Lorvitor.ComponentModel;

using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.AlsaVia.T3
{
    public partial class A1SASDevicePropertiesWizardPage : WizardPage
    {
        private readonly RecordingTemplate _recordingTemplate;
        /// <summary>
        /// Set after the first LoadResults; it gates StoreResults and the preview so nothing is
        /// written from the defaults the constructor chose.
        /// </summary>
        private bool _configurationHasBeenSet;

        public A1SASDevicePropertiesWizardPage(RecordingTemplate recTemplate)
        {
            _recordingTemplate = recTemplate;

            InitializeComponent();

            _snoreSound.Checked = false;
            // Not used is the default, and LoadResults leaves it checked when the template has
            // neither pressure channel.
            _notUsedRadioButton.Checked = true;
        }

        public override void OnSetActive()
        {
            if (_recordingTemplate == null || _configurationHasBeenSet)
                return;

            _configurationHasBeenSet = false;

            // Radio changes fired while loading see the flag still false and return early; the
            // diagram is then refreshed once below.
            LoadResults(_recordingTemplate);
            _configurationHasBeenSet = true;
            UpdateDevicePropertiesControl();
        }

        public override void OnKillActive()
        {
        }

        public override void OnApply()
        {
            if (_recordingTemplate != null)
                StoreResults(_recordingTemplate);
        }

        private void LoadResults(RecordingTemplate recordingTemplate)
        {
            _snoreSound.Checked = recordingTemplate.Channels.Contains(SignalTypes.Audio);
            if (recordingTemplate.Channels.ContainsName("PressureAC") && 
                recordingTemplate.Channels.ContainsName("PressureDC"))
            {
                _nasalFlowAndMaskPressureRadioButton.Checked = true;
                return;
            }

            // With only one of the two channels present, exactly one of these branches applies;
            // for example, PressureDC alone checks mask pressure.
            if (recordingTemplate.Channels.ContainsName("PressureAC"))
            {
                _nasalFlowRadioButton.Checked = true;
            }
            if (recordingTemplate.Channels.ContainsName("PressureDC"))
            {
                _maskPressureRadioButton.Checked = true;
            }
        }

        private void StoreResults(RecordingTemplate recordingTemplate)
        {
            if (!_configurationHasBeenSet)
                return;

            ConfigureInternal(recordingTemplate);
            ConfigureAnalog(recordingTemplate);
        }

        private void ConfigureInternal(RecordingTemplate recordingTemplate)
        {
            // The audio channel is removed first, so a checked box adds exactly one copy and an
            // unchecked box leaves none.
            recordingTemplate.Channels.RemoveByName("Audio");
            if (_snoreSound.Checked)
                recordingTemplate.Channels.Add( SignalUtilities.GetAudioChannel());
        }

        private void ConfigureAnalog(RecordingTemplate recordingTemplate)
        {
            // Both pressure channels are removed first; with not used selected, none of the
            // branches below adds them back.
            recordingTemplate.Channels.RemoveByName("PressureDC");
            recordingTemplate.Channels.RemoveByName("PressureAC");

            if (_nasalFlowRadioButton.Checked)
            {
                recordingTemplate.Channels.Add(SignalUtilities.GetAcPressureChannel());
            }
            else if (_maskPressureRadioButton.Checked)
            {
                recordingTemplate.Channels.Add(SignalUtilities.GetDcPressureChannel());
            }
            else if( _nasalFlowAndMaskPressureRadioButton.Checked )
            {
                recordingTemplate.Channels.Add(SignalUtilities.GetAcPressureChannel());
                recordingTemplate.Channels.Add(SignalUtilities.GetDcPressureChannel());
            }
        }

        private void _snoreSound_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }

        private void UpdateDevicePropertiesControl()
        {
            if (!_configurationHasBeenSet)
                return;
            // Working on a clone keeps the preview from changing the caller's template before
            // OnApply.
            var tempRec = _recordingTemplate.Clone();
            StoreResults(tempRec);
            _devicePropertiesControl.SetTemplate(tempRec);
        }

        public override bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// The designer also wires the not-used and mask-pressure buttons to this handler, so every
        /// pressure choice refreshes the preview.
        /// </summary>
        private void _nasalFlowRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }

        private void _nasalFlowAndMaskPressureRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }
    }
}
