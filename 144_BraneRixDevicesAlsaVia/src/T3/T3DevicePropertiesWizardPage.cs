/*
 * Sets which channels a T3 recording template holds: internal sensor channels, an optional audio
 * channel, nasal and mask pressure channels, and up to two EXG channels bound to a chosen sensor.
 * On its first activation the page fills both EXG combos from the device manager, copies the
 * template's existing channels into the controls, sets _configurationHasBeenSet, and draws the
 * first preview. After that, each control change runs StoreResults on a clone of the template and
 * hands the clone to the placement diagram. OnApply runs the same StoreResults on the real
 * template.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine.DeviceSupport;
using Sensor = Lorvitor.ComponentModel.Sensor;

namespace BraneRix.Devices.AlsaVia.T3
{
	public partial class T3DevicePropertiesWizardPage : BraneRix.UI.Forms.WizardPage
	{
		readonly RecordingTemplate _recordingTemplate;
		readonly IDeviceManager _devManager;
		/// <summary>
		/// Becomes true after the first load. While it is false, StoreResults and the preview do
		/// nothing, so handlers fired by LoadResults do not act on half-loaded controls.
		/// </summary>
		bool _configurationHasBeenSet;

		public T3DevicePropertiesWizardPage(IDeviceManager devManager, RecordingTemplate recTemplate)
		{
			_devManager = devManager;
			_recordingTemplate = recTemplate;

			InitializeComponent();

			// Set GUI defaults temporarily.
			_snoreSound.Checked = false;

			// This is the fallback pressure choice: LoadResults checks another button only when a
			// pressure channel exists, and ConfigureAnalog adds no pressure channel while this one
			// is checked.
			_notUsedRadioButton.Checked = true;

			_exg1.Checked = false;
			_exg2.Checked = false;
		}

		public override void OnSetActive()
		{
			// With no template, the page keeps the constructor defaults, and OnApply also does
			// nothing.
			if (_recordingTemplate == null)
				return;

			if (_configurationHasBeenSet)
				return;
			_configurationHasBeenSet = false;

			// The combos must be filled before LoadResults, because SelectEXGChannels branches on
			// their item counts and selects from these items.
			LoadChannelTemplates();

			// Update view with any existing stored settings
			LoadResults(_recordingTemplate);

			// We have set the configuration at least once.  Set the flag.
			_configurationHasBeenSet = true;

            // This runs after the flag is set, because the handlers that fired during LoadResults
            // returned early. This call draws the first preview.
            UpdateDevicePropertiesControl();
        }

        private void LoadChannelTemplates()
		{
			// With no device manager, both combos stay empty, and SelectEXGChannels then unchecks
			// both EXG boxes.
			if (_devManager == null) return;
			foreach (ISensor sensor in _devManager.Sensors.Items)
			{
				// Only bipolar, non-DC sensors are offered. Both combos get the same ISensor
				// objects.
				if (!sensor.IsBipolar || sensor.IsDC) continue;

				_exg1Combo.Items.Add(sensor);
				_exg2Combo.Items.Add(sensor);
			}
		}
		public override void OnKillActive()
		{
		}

		/// <summary>
		/// Store the settings in the UIContext when user accepts settings
		/// </summary>
		public override void OnApply()
		{
			if (_recordingTemplate == null)
				return;

			StoreResults(_recordingTemplate);
		}

		void LoadResults(RecordingTemplate recordingTemplate)
		{
			// The snore box reflects whether an Audio channel is present, matching
			// ConfigureAnalog's partner ConfigureInternal, which adds Audio only when the box is
			// checked.
			_snoreSound.Checked = recordingTemplate.Channels.Contains(SignalTypes.Audio);

			SelectEXGChannels(recordingTemplate);

			// The combined case must be tested first; otherwise a template holding both Pressure
			// and MaskPressure would select the nasal-flow button alone. With neither channel
			// present, the constructor's "not used" choice stays.
			if (recordingTemplate.Channels.ContainsName("MaskPressure") && recordingTemplate.Channels.ContainsName("Pressure"))
				_nasalFlowAndMeskPressureRadioButton.Checked = true;
			else if (recordingTemplate.Channels.ContainsName("Pressure"))
				_nasalFlowRadioButton.Checked = true;
			else if (recordingTemplate.Channels.ContainsName("MaskPressure"))
				_maskPressureRadioButton.Checked = true;
		}

		void SelectEXGChannels(RecordingTemplate recordingTemplate)
		{
			// An empty combo cannot take SelectedIndex = 0 without throwing, so the slot is simply
			// unchecked.
			if (_exg1Combo.Items.Count == 0)
			{
				_exg1.Checked = false;
			}
			else
			{
				var exgChannel = recordingTemplate.Channels.FindByName("EXG1");
				_exg1.Checked = exgChannel != null;
                if (_exg1.Checked)
                {
                    // If this assignment leaves nothing selected, the first sensor is taken.
                    _exg1Combo.SelectedItem = FindEXGChannel(exgChannel, _exg1Combo);

                    if (_exg1Combo.SelectedIndex < 0)
                    {
                        _exg1Combo.SelectedIndex = 0;
                    }
                }
                else
                {
                    // An unchecked slot still preselects the first sensor, so ticking the box
                    // later gives ConfigureAnalog a sensor to use.
                    _exg1Combo.SelectedIndex = 0;
                }
			}
	
			if (_exg2Combo.Items.Count == 0)
			{
				_exg2.Checked = false;
			}
			else
			{
				var exgChannel = recordingTemplate.Channels.FindByName("EXG2");
				_exg2.Checked = exgChannel != null;
				if (_exg2.Checked)
				{
					_exg2Combo.SelectedItem = FindEXGChannel(exgChannel, _exg2Combo);
				    if (_exg2Combo.SelectedIndex < 0)
				    {
				        _exg2Combo.SelectedIndex = 0;
				    }

                }
                else
                {
                    _exg2Combo.SelectedIndex = 0;
                }
			}
		}

		/// <summary>
		/// Finds the combo box item that matches the given channel.
		/// </summary>
		/// <param name="exgCombo">The combo box that should be tested.</param>
		/// <param name="exgChannel">The channel to compare with <paramref name="exgCombo"/>.</param>
		/// <returns>The object that matches the specified channel.  If no item matches, a new sensor is created from the channel and added to the combo box.</returns>
		object FindEXGChannel(ChannelTemplate exgChannel, ComboBox exgCombo)
		{
			// A sensor matches when its parsed signal type matches the channel type and its label
			// equals the channel label, ignoring letter case under the current culture.
			var items = exgCombo.Items;

			//Look up combo box items associated to device descriptor:
			foreach (var item in items)
			{
			    var sensor = item as ISensor;
                if(sensor == null)
                    continue;
              
			    // Check the signal type
			    if (SignalType.Parse(sensor.MainType, sensor.SubType).IsMatch(exgChannel.Type))
			    {
			        // Check the label 
			        if (String.Compare(sensor.Label, exgChannel.Label, StringComparison.CurrentCultureIgnoreCase) == 0)
			            return sensor;
			    }
			}

            // With no match, a sensor built from the template's channel is added, so an EXG setup
            // that the device manager does not list can still be shown and stored.
            var customSensor = new Sensor(exgChannel);
			exgCombo.Items.Add(customSensor);
			return customSensor;
		}

		void StoreResults(RecordingTemplate recordingTemplate)
		{
			// This gate keeps constructor defaults from overwriting the template before the first
			// load.
			if (!_configurationHasBeenSet)
				return; 

            ConfigureInternal(recordingTemplate);
            ConfigureAnalog(recordingTemplate);
		}

	    /// <summary>
	    /// Each fixed channel is removed before it is added again, so repeated applies or previews
	    /// do not duplicate it. The magnetic-field and angular-velocity channels are removed and
	    /// not added back.
	    /// </summary>
	    void ConfigureInternal(RecordingTemplate recordingTemplate)
	    {
	        // Accelerometer channels.
	        recordingTemplate.Channels.RemoveByName("Activity_X");
	        recordingTemplate.Channels.RemoveByName("Activity_Y");
	        recordingTemplate.Channels.RemoveByName("Activity_Z");

	        // Unused, remove if they exist.
	        recordingTemplate.Channels.RemoveByName("MagneticField_X");
	        recordingTemplate.Channels.RemoveByName("MagneticField_Y");
	        recordingTemplate.Channels.RemoveByName("MagneticField_Z");

	        recordingTemplate.Channels.RemoveByName("AngularVelocity_X");
	        recordingTemplate.Channels.RemoveByName("AngularVelocity_Y");
	        recordingTemplate.Channels.RemoveByName("AngularVelocity_Z");

	        // Belt channels.
	        recordingTemplate.Channels.RemoveByName("Abdomen");
	        recordingTemplate.Channels.RemoveByName("Thorax");
	        recordingTemplate.Channels.RemoveByName("Snoring");

	        // Voltages.
	        recordingTemplate.Channels.RemoveByName("Light");
	        recordingTemplate.Channels.RemoveByName("CoreVoltage");
	        recordingTemplate.Channels.RemoveByName("BatteryVoltage");
	        recordingTemplate.Channels.RemoveByName("DeviceCurrent");

	        recordingTemplate.Channels.RemoveByName("Audio");


	        recordingTemplate.Channels.Add(SignalUtilities.GetAxisXChannel());
	        recordingTemplate.Channels.Add(SignalUtilities.GetAxisYChannel());
	        recordingTemplate.Channels.Add(SignalUtilities.GetAxisZChannel());
	        recordingTemplate.Channels.Add(SignalUtilities.GetAbdomenChannel());
	        recordingTemplate.Channels.Add(SignalUtilities.GetThoraxChannel());
	        recordingTemplate.Channels.Add(SignalUtilities.GetSnoringChannel());
	        recordingTemplate.Channels.Add(SignalUtilities.GetRecorderLightChannel());

	        recordingTemplate.Channels.Add(SignalUtilities.GetCoreVoltageChannel());
	        recordingTemplate.Channels.Add(SignalUtilities.GetBatteryVoltageChannel());
	        recordingTemplate.Channels.Add(SignalUtilities.GetDeviceCurrentChannel());

	        if (_snoreSound.Checked)
	            recordingTemplate.Channels.Add(SignalUtilities.GetAudioChannel());
	    }

	    /// <summary>
	    /// The "not used" button adds no pressure channel, and the combined button adds both
	    /// Pressure and MaskPressure.
	    /// </summary>
	    void ConfigureAnalog(RecordingTemplate recordingTemplate)
        {
            recordingTemplate.Channels.RemoveByName("MaskPressure");
            recordingTemplate.Channels.RemoveByName("Pressure");

            // These names are EXG1 and EXG2, the same names SelectEXGChannels looks up.
            recordingTemplate.Channels.RemoveByName(string.Format("EXG{0}", 1));
            recordingTemplate.Channels.RemoveByName(string.Format("EXG{0}", 2));

            if (_nasalFlowRadioButton.Checked)
                recordingTemplate.Channels.Add(SignalUtilities.GetPressureChannel());
            else if (_maskPressureRadioButton.Checked)
                recordingTemplate.Channels.Add(SignalUtilities.GetMaskPressureChannel());
            else if (_nasalFlowAndMeskPressureRadioButton.Checked)
            {
                recordingTemplate.Channels.Add(SignalUtilities.GetPressureChannel());
                recordingTemplate.Channels.Add(SignalUtilities.GetMaskPressureChannel());
            }

            if (_exg1.Checked)
            {
                // A ticked box with no selected sensor adds no EXG channel.
                var sensor = _exg1Combo?.SelectedItem as ISensor;
                if (sensor != null)
                {
                    recordingTemplate.Channels.Add(SignalUtilities.CreateExGChannel(
                        1, sensor.Label, sensor.Unit, SignalType.Parse(sensor.MainType, sensor.SubType), 200, 5.7363E-07, !sensor.IsRespiratory,
                        powerType: sensor.ExternalPowerType, externalPowerValue: sensor.ExternalPowerValue));
                }
            }

            if (_exg2.Checked)
            {
                var sensor = _exg2Combo?.SelectedItem as ISensor;
                if (sensor != null)
                {
                    recordingTemplate.Channels.Add(SignalUtilities.CreateExGChannel(
                        2, sensor.Label, sensor.Unit, SignalType.Parse(sensor.MainType, sensor.SubType), 200, 5.7363E-07, !sensor.IsRespiratory,
                        powerType: sensor.ExternalPowerType, externalPowerValue: sensor.ExternalPowerValue));
                }
            }
        }

        /// <summary>
        /// Every control's change handler ends in UpdateDevicePropertiesControl. Three pressure
        /// buttons share one handler, and the combined button has its own.
        /// </summary>
        void _snoreSound_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }

        void _exg1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }

        void _exg2_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }

        void UpdateDevicePropertiesControl()
        {
            if (!_configurationHasBeenSet)
                return;

            // The preview works on a clone, so the real template changes only through OnApply.
            RecordingTemplate realTemplate = _recordingTemplate.Clone();
            StoreResults(realTemplate);
            _devicePropertiesControl.SetTemplate(realTemplate);
        }

        /// <summary>
        /// Every control starts from a default, so any combination is accepted.
        /// </summary>
        public override bool IsValid => true;

        void _exg1Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }

        void _exg2Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }

        void _nasalFlowRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }

        void _nasalFlowAndMeskPressureRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDevicePropertiesControl();
        }
    }
}
