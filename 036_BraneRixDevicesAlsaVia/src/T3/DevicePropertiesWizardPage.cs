/*
 * Edits a recording template's channel list for a device through a wizard page. On the first
 * activation with a template, the page fills two EXG combos with sensors from the application's
 * device manager, then loads the template into its check boxes and combos. On apply, it removes
 * the channels it manages by name, re-adds them from the current selections, and writes the
 * "UserInterface" property. The _configurationHasBeenSet flag is shared by load and store, so
 * OnSetActive must have run before OnApply changes anything. Check box and combo handlers mirror
 * each change into the _deviceSettings control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.Commands;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;
using CommonStrings = BraneRix.CommonStrings.Strings;

namespace BraneRix.Devices.AlsaVia.T3
{
    public class DevicePropertiesWizardPage : WizardPage
    {
        /// <summary>
        /// Template the page reads and writes. When it is null, OnSetActive loads nothing and
        /// OnApply stores nothing.
        /// </summary>
        private RecordingTemplate _recordingTemplate;
        private IApplication _application;
        /// <summary>
        /// Set after the first load. It stops a later reactivation from reloading over the user's
        /// edits, and it lets StoreResults run only after the controls hold loaded values.
        /// </summary>
        private bool _configurationHasBeenSet;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The handlers below only write to this control. StoreResults takes its values from the
        /// check boxes and combos, not from here.
        /// </summary>
        private T3DeviceProperties _deviceSettings;
        private CheckBox _snoreSound;

        private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl1;
        private ComboBox _exg2Combo;
        private ComboBox _exg1Combo;
        private CheckBox _exg1;
        private CheckBox _exg2;
        private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl3;
        private ErrorProvider _errorProvider;
        private TableLayoutPanel tableLayoutPanel1;
        private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl4;
        private Label label1;
        private Label _DeviceDisplayDescriptionLabel;
        private ComboBox _deviceDisplayComboBox;
        private Label label3;
        private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl2;
        private Label label2;
        private CheckBox _maskPressureCheckBox;
        private CheckBox _nasalPressureCheckBox;
        private Label label5;

        /// <summary>
        /// InitializeComponent must come before the control assignments, because it creates every
        /// control and _deviceSettings. The display combo's item order matters: its index is cast
        /// straight to DeviceUserInterface on store, so index 0 is Minimal and index 1 is Standard.
        /// </summary>
        public DevicePropertiesWizardPage(DeviceUIContext context)
        {
            _application = context.Workspace.Application;
            _recordingTemplate = context.RecordingTemplate;
            InitializeComponent();

            _snoreSound.Checked = false;
            _nasalPressureCheckBox.Checked = false;
            _maskPressureCheckBox.Checked = false;

            _exg1.Checked = false;
            _exg2.Checked = false;
            _deviceDisplayComboBox.Items.Add(CommonStrings.Minimal);
            _deviceDisplayComboBox.Items.Add(CommonStrings.Standard);
        }

        public override void OnSetActive()
        {
            if (_recordingTemplate != null && !_configurationHasBeenSet)
            {
                LoadChannelTemplates();
                LoadResults(_recordingTemplate);
                _configurationHasBeenSet = true;
            }
        }

        /// <summary>
        /// Both combos get the same sensor objects. If the application is null, both stay empty,
        /// and SelectEXGChannels then leaves both EXG boxes unchecked.
        /// </summary>
        private void LoadChannelTemplates()
        {
            if (_application == null)
            {
                return;
            }

            foreach (ISensor sensor in _application.DeviceManager.Sensors.Items)
            {
                // Only sensors that are bipolar and not DC are offered as EXG inputs.
                if (sensor.IsBipolar && !sensor.IsDC)
                {
                    _exg1Combo.Items.Add(sensor);
                    _exg2Combo.Items.Add(sensor);
                }
            }
        }

        public override void OnKillActive()
        {
        }

        public override void OnApply()
        {
            if (_recordingTemplate != null)
            {
                StoreResults(_recordingTemplate);
            }
        }

        /// <summary>
        /// Copies template state into the controls. This runs once, after the combos are filled,
        /// because SelectEXGChannels depends on their item counts.
        /// </summary>
        private void LoadResults(RecordingTemplate recordingTemplate)
        {
            _snoreSound.Checked =
                recordingTemplate.Channels.Contains(SignalTypes.Audio);
            SelectEXGChannels(recordingTemplate);
            // A missing property defaults to "Standard". Enum.Parse throws ArgumentException for a
            // name that is not a DeviceUserInterface member.
            string userInterfaceString = recordingTemplate.Properties.GetString("UserInterface", "Standard");
            if (!string.IsNullOrEmpty(userInterfaceString))
            {
                var userInterface = (LorvitorDeviceConstants.DeviceUserInterface)Enum.Parse(typeof(LorvitorDeviceConstants.DeviceUserInterface), userInterfaceString);
                // Clamps the value to the two combo entries. For example, an enum value of 2 gives
                // index 1 (Standard), and value 0 gives index 0.
                _deviceDisplayComboBox.SelectedIndex = Math.Min((int)userInterface,1);
            }
            else
            {
                _deviceDisplayComboBox.SelectedIndex = 1;
            }

            // Only ever sets these to true. The false values come from the constructor, and since
            // this method runs only once, nothing stale is left over.
            if (recordingTemplate.Channels.ContainsName("Pressure"))
            {
                _nasalPressureCheckBox.Checked = true;
            }
            if (recordingTemplate.Channels.ContainsName("MaskPressure"))
            {
                _maskPressureCheckBox.Checked = true;
            }
        }

        /// <summary>
        /// Handles each EXG slot the same way. An empty combo forces the box unchecked. Otherwise
        /// the box is checked exactly when the template has a channel named "EXG1" or "EXG2", and
        /// that channel's sensor is selected. When the box is unchecked, index 0 is still selected,
        /// so a sensor is already chosen if the user ticks the box later.
        /// </summary>
        private void SelectEXGChannels(RecordingTemplate recordingTemplate)
        {
            if (_exg1Combo.Items.Count == 0)
            {
                _exg1.Checked = false;
            }
            else
            {
                ChannelTemplate exg1 = recordingTemplate.Channels.FindByName("EXG1");
                _exg1.Checked = exg1 != null;
                if (_exg1.Checked)
                {
                    _exg1Combo.SelectedItem = FindEXGChannel(exg1, _exg1Combo);
                    // Kept as a fallback, because FindEXGChannel always returns an item that is in
                    // the combo.
                    if (_exg1Combo.SelectedIndex < 0)
                    {
                        _exg1Combo.SelectedIndex = 0;
                    }
                }
                else
                {
                    _exg1Combo.SelectedIndex = 0;
                }
            }
            if (_exg2Combo.Items.Count == 0)
            {
                _exg2.Checked = false;
            }
            else
            {
                ChannelTemplate exg2 = recordingTemplate.Channels.FindByName("EXG2");
                _exg2.Checked = exg2 != null;
                if (_exg2.Checked)
                {
                    _exg2Combo.SelectedItem = FindEXGChannel(exg2, _exg2Combo);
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
        /// A sensor matches when its parsed signal type matches the channel type and its label
        /// equals the channel label under a current-culture, case-insensitive compare. With no
        /// match, the channel is wrapped in a new Sensor and appended to this combo only. For
        /// example, a template EXG1 labelled with an unknown sensor adds an entry to _exg1Combo but
        /// not to _exg2Combo.
        /// </summary>
        private object FindEXGChannel(ChannelTemplate exgChannel, ComboBox exgCombo)
        {
            foreach (object comboItem in exgCombo.Items)
            {
                ISensor sensor = comboItem as ISensor;
                if (sensor != null)
                {
                    SignalType signalType = SignalType.Parse(sensor.MainType, sensor.SubType);
                    if (signalType.IsMatch(exgChannel.Type) &&
                        String.Compare(sensor.Label, exgChannel.Label, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        return sensor;
                    }
                }
            }
            var newSensor = new Sensor(exgChannel);
            exgCombo.Items.Add(newSensor);
            return newSensor;
        }

        /// <summary>
        /// Returns without touching the template if the page never loaded. This keeps an apply
        /// without a prior activation from removing channels.
        /// </summary>
        private void StoreResults(RecordingTemplate recordingTemplate)
        {
            if (!_configurationHasBeenSet)
            {
                return;
            }

            ConfigureInternal(recordingTemplate);
            ConfigureAnalog(recordingTemplate);
            // After a load, SelectedIndex is 0 or 1, so the cast gives one of the two combo
            // choices.
            recordingTemplate.Properties["UserInterface"] =
                ((LorvitorDeviceConstants.DeviceUserInterface)_deviceDisplayComboBox.SelectedIndex).ToString();
        }

        /// <summary>
        /// Removes every internal channel by name before adding it back, so repeated applies do not
        /// add duplicates. The three axis channels, abdomen, thorax and snore are always added.
        /// Audio is added only when the snore sound box is checked.
        /// </summary>
        private void ConfigureInternal(RecordingTemplate recordingTemplate)
        {
            recordingTemplate.Channels.RemoveByName("Abdomen");
            recordingTemplate.Channels.RemoveByName("Thorax");
            recordingTemplate.Channels.RemoveByName("Snoring");
            recordingTemplate.Channels.RemoveByName("Activity_X");
            recordingTemplate.Channels.RemoveByName("Activity_Y");
            recordingTemplate.Channels.RemoveByName("Activity_Z");
            recordingTemplate.Channels.RemoveByName("Audio");
            recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetAxisXChannel());
            recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetAxisYChannel());
            recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetAxisZChannel());
            recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetAbdomenChannel());
            recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetThoraxChannel());
            recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetSnoreChannel());
            if (_snoreSound.Checked)
            {
                recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetAudioChannel());
            }
        }

        /// <summary>
        /// Uses the same remove-then-add pattern for the pressure and EXG channels. The formatted
        /// names "EXG1" and "EXG2" are the ones SelectEXGChannels looks up on load.
        /// </summary>
        private void ConfigureAnalog(RecordingTemplate recordingTemplate)
        {
            recordingTemplate.Channels.RemoveByName("MaskPressure");
            recordingTemplate.Channels.RemoveByName("Pressure");
            recordingTemplate.Channels.RemoveByName(string.Format("EXG{0}", 1));
            recordingTemplate.Channels.RemoveByName(string.Format("EXG{0}", 2));

            if (_nasalPressureCheckBox.Checked)
            {
                recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetPressureChannel());
            }
            if (_maskPressureCheckBox.Checked)
            {
                recordingTemplate.Channels.Add(LorvitorDeviceUtilities.GetMaskPressureChannel());
            }
            // A slot is written only when its box is checked and its selection is an ISensor.
            // Otherwise the channel stays removed.
            if (_exg1.Checked && _exg1Combo.SelectedItem != null)
            {
                ISensor sensor = _exg1Combo.SelectedItem as ISensor;
                if (sensor != null)
                {
                    // Builds the channel from the sensor's label, unit and parsed signal type. The
                    // numeric arguments are fixed and are the same for both slots. The last
                    // argument is true for sensors that are not respiratory.
                    recordingTemplate.Channels.Add(
                        LorvitorDeviceUtilities.CreateExGChannel(
                            1,
                            sensor.Label,
                            sensor.Unit,
                            SignalType.Parse(sensor.MainType, sensor.SubType),
                            200, 5.7363e-07,
                            !sensor.IsRespiratory)
                        );
                }
            }

            if (_exg2.Checked && _exg2Combo.SelectedItem != null)
            {
                ISensor sensor = _exg2Combo.SelectedItem as ISensor;
                if (sensor != null)
                {
                    recordingTemplate.Channels.Add(
                        LorvitorDeviceUtilities.CreateExGChannel(
                            2,
                            sensor.Label,
                            sensor.Unit,
                            SignalType.Parse(sensor.MainType, sensor.SubType),
                            200, 5.7363e-07,
                            !sensor.IsRespiratory)
                        );
                }
            }
        }

        /// <summary>
        /// Each check box handler copies its new state into _deviceSettings. These also fire for
        /// the assignments in the constructor and in LoadResults.
        /// </summary>
        private void _snoreSound_CheckedChanged(object sender, System.EventArgs e)
        {
            _deviceSettings.SnoreSoundChannel = _snoreSound.Checked;
        }

        private void _nasalPressure_CheckedChanged(object sender, System.EventArgs e)
        {
            _deviceSettings.NasalPressure = _nasalPressureCheckBox.Checked;
        }

        private void _maskPressure_CheckedChanged(object sender, System.EventArgs e)
        {
            _deviceSettings.MaskPressure = _maskPressureCheckBox.Checked;
        }

        /// <summary>
        /// Updates the label and type as well, because enabling a slot keeps whatever sensor is
        /// selected.
        /// </summary>
        private void _exg1_CheckedChanged(object sender, System.EventArgs e)
        {
            _deviceSettings.Exg1Channel = _exg1.Checked;
            UpdateEXG1label();
        }

        private void _exg2_CheckedChanged(object sender, System.EventArgs e)
        {
            _deviceSettings.Exg2Channel = _exg2.Checked;
            UpdateEXG2label();
        }

        /// <summary>
        /// The page accepts any state, since nothing is checked before it reports valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool currentStateIsValid = true;
                return currentStateIsValid;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
        }

        private void _exg1Combo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateEXG1label();
        }

        private void _exg2Combo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateEXG2label();
        }

        /// <summary>
        /// Copies the selected sensor's label and parsed type. With no selection, it clears the
        /// label to empty and the type to null.
        /// </summary>
        private void UpdateEXG1label()
        {
            if (_exg1Combo.SelectedItem != null)
            {
                ISensor sensor = (ISensor)_exg1Combo.SelectedItem;
                _deviceSettings.Exg1Label = sensor.Label;
                _deviceSettings.Exg1Type = SignalType.Parse(sensor.MainType, sensor.SubType);
            }
            else
            {
                _deviceSettings.Exg1Label = string.Empty;
                _deviceSettings.Exg1Type = null;
            }
        }

        /// <summary>
        /// Works the same way as UpdateEXG1label, but for the second slot.
        /// </summary>
        private void UpdateEXG2label()
        {
            if (_exg2Combo.SelectedItem != null)
            {
                ISensor sensor = (ISensor)_exg2Combo.SelectedItem;
                _deviceSettings.Exg2Label = sensor.Label;
                _deviceSettings.Exg2Type = SignalType.Parse(sensor.MainType, sensor.SubType);
            }
            else
            {
                _deviceSettings.Exg2Label = string.Empty;
                _deviceSettings.Exg2Type = null;
            }
        }

        /// <summary>
        /// Shows the description for index 0 or 1. Any other index, such as -1 before a selection
        /// exists, shows "-".
        /// </summary>
        private void _deviceDisplayComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_deviceDisplayComboBox.SelectedIndex == 0)
            {
                _DeviceDisplayDescriptionLabel.Text = CommonStrings.MinimalUserInterface;
            }
            else if (_deviceDisplayComboBox.SelectedIndex == 1)
            {
                _DeviceDisplayDescriptionLabel.Text = CommonStrings.StandarduserInterface;
            }
            else
            {
                _DeviceDisplayDescriptionLabel.Text = "-";
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the component container, which holds the error provider, and only on
            // an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Most sizes, positions and texts come from the page's resources through ApplyResources.
        /// The event hooks are wired here, so every handler above runs only after this method has
        /// created _deviceSettings.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevicePropertiesWizardPage));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._exg2Combo = new System.Windows.Forms.ComboBox();
            this._exg2 = new System.Windows.Forms.CheckBox();
            this._exg1Combo = new System.Windows.Forms.ComboBox();
            this._exg1 = new System.Windows.Forms.CheckBox();
            this._snoreSound = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.simpleBracketControl3 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            this.simpleBracketControl4 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            this.simpleBracketControl1 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.simpleBracketControl2 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            this._deviceDisplayComboBox = new System.Windows.Forms.ComboBox();
            this._DeviceDisplayDescriptionLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._nasalPressureCheckBox = new System.Windows.Forms.CheckBox();
            this._maskPressureCheckBox = new System.Windows.Forms.CheckBox();
            this._deviceSettings = new T3DeviceProperties();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._exg2Combo, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._exg2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._exg1Combo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._exg1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _exg2Combo
            // 
            resources.ApplyResources(this._exg2Combo, "_exg2Combo");
            this._exg2Combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._exg2Combo.FormattingEnabled = true;
            this._exg2Combo.Name = "_exg2Combo";
            this._exg2Combo.SelectedIndexChanged += new System.EventHandler(this._exg2Combo_SelectedIndexChanged);
            // 
            // _exg2
            // 
            resources.ApplyResources(this._exg2, "_exg2");
            this._exg2.BackColor = System.Drawing.Color.Transparent;
            this._exg2.Name = "_exg2";
            this._exg2.UseVisualStyleBackColor = false;
            this._exg2.CheckedChanged += new System.EventHandler(this._exg2_CheckedChanged);
            // 
            // _exg1Combo
            // 
            resources.ApplyResources(this._exg1Combo, "_exg1Combo");
            this._exg1Combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._exg1Combo.FormattingEnabled = true;
            this._exg1Combo.Name = "_exg1Combo";
            this._exg1Combo.SelectedIndexChanged += new System.EventHandler(this._exg1Combo_SelectedIndexChanged);
            // 
            // _exg1
            // 
            resources.ApplyResources(this._exg1, "_exg1");
            this._exg1.BackColor = System.Drawing.Color.Transparent;
            this._exg1.Name = "_exg1";
            this._exg1.UseVisualStyleBackColor = false;
            this._exg1.CheckedChanged += new System.EventHandler(this._exg1_CheckedChanged);
            // 
            // _snoreSound
            // 
            resources.ApplyResources(this._snoreSound, "_snoreSound");
            this._snoreSound.BackColor = System.Drawing.Color.Transparent;
            this._snoreSound.Name = "_snoreSound";
            this._snoreSound.UseVisualStyleBackColor = false;
            this._snoreSound.CheckedChanged += new System.EventHandler(this._snoreSound_CheckedChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // simpleBracketControl3
            // 
            resources.ApplyResources(this.simpleBracketControl3, "simpleBracketControl3");
            this.simpleBracketControl3.Name = "simpleBracketControl3";
            // 
            // simpleBracketControl4
            // 
            resources.ApplyResources(this.simpleBracketControl4, "simpleBracketControl4");
            this.simpleBracketControl4.Name = "simpleBracketControl4";
            // 
            // simpleBracketControl1
            // 
            resources.ApplyResources(this.simpleBracketControl1, "simpleBracketControl1");
            this.simpleBracketControl1.Name = "simpleBracketControl1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // simpleBracketControl2
            // 
            resources.ApplyResources(this.simpleBracketControl2, "simpleBracketControl2");
            this.simpleBracketControl2.Name = "simpleBracketControl2";
            // 
            // _deviceDisplayComboBox
            // 
            resources.ApplyResources(this._deviceDisplayComboBox, "_deviceDisplayComboBox");
            this._deviceDisplayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._deviceDisplayComboBox.FormattingEnabled = true;
            this._deviceDisplayComboBox.Name = "_deviceDisplayComboBox";
            this._deviceDisplayComboBox.SelectedIndexChanged += new System.EventHandler(this._deviceDisplayComboBox_SelectedIndexChanged);
            // 
            // _DeviceDisplayDescriptionLabel
            // 
            resources.ApplyResources(this._DeviceDisplayDescriptionLabel, "_DeviceDisplayDescriptionLabel");
            this._DeviceDisplayDescriptionLabel.Name = "_DeviceDisplayDescriptionLabel";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _nasalPressureCheckBox
            // 
            resources.ApplyResources(this._nasalPressureCheckBox, "_nasalPressureCheckBox");
            this._nasalPressureCheckBox.Name = "_nasalPressureCheckBox";
            this._nasalPressureCheckBox.UseVisualStyleBackColor = true;
            this._nasalPressureCheckBox.CheckedChanged += new System.EventHandler(this._nasalPressure_CheckedChanged);
            // 
            // _maskPressureCheckBox
            // 
            resources.ApplyResources(this._maskPressureCheckBox, "_maskPressureCheckBox");
            this._maskPressureCheckBox.Name = "_maskPressureCheckBox";
            this._maskPressureCheckBox.UseVisualStyleBackColor = true;
            this._maskPressureCheckBox.CheckedChanged += new System.EventHandler(this._maskPressure_CheckedChanged);
            // 
            // _deviceSettings
            // 
            this._deviceSettings.BackColor = System.Drawing.Color.White;
            this._deviceSettings.ETCO2Device = false;
            this._deviceSettings.Exg1Channel = false;
            this._deviceSettings.Exg1Label = "";
            this._deviceSettings.Exg1Type = null;
            this._deviceSettings.Exg2Channel = false;
            this._deviceSettings.Exg2Label = "";
            this._deviceSettings.Exg2Type = null;
            this._deviceSettings.LeftLegDevice = false;
            resources.ApplyResources(this._deviceSettings, "_deviceSettings");
            this._deviceSettings.MaskPressure = false;
            this._deviceSettings.Name = "_deviceSettings";
            this._deviceSettings.NasalPressure = false;
            this._deviceSettings.OximeterDevice = false;
            this._deviceSettings.RespiratoryDevice = true;
            this._deviceSettings.RightLegDevice = false;
            this._deviceSettings.SnoreSoundChannel = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._maskPressureCheckBox);
            this.Controls.Add(this._nasalPressureCheckBox);
            this.Controls.Add(this._DeviceDisplayDescriptionLabel);
            this.Controls.Add(this._deviceDisplayComboBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.simpleBracketControl2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.simpleBracketControl3);
            this.Controls.Add(this.simpleBracketControl4);
            this.Controls.Add(this.simpleBracketControl1);
            this.Controls.Add(this._snoreSound);
            this.Controls.Add(this._deviceSettings);
            this.Name = "DevicePropertiesWizardPage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
