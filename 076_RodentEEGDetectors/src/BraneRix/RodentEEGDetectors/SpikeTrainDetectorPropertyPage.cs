/*
 * A Windows Forms panel that edits a SpikeTrainDetectorSettings object. Assigning DataSource
 * stores the settings and copies them into the controls, scaling some values for display. Reading
 * DataSource first runs Apply, which parses each box, reverses that scaling and writes back only
 * the values that parse. TextChanged, CheckedChanged and Validating handlers raise
 * DataSourceChanged on every edit. Validating can also cancel a focus change when a box fails its
 * range check. The fitted-threshold radio button switches which threshold boxes are enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Forms.Controls;


namespace BraneRix.RodentEEGDetectors
{
    public class SpikeTrainDetectorPropertyPage : System.Windows.Forms.UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// The settings being edited. While this is null, SettingsToControls and Apply both do
        /// nothing.
        /// </summary>
        private SpikeTrainDetectorSettings _detectorSettings;

        #region Constructors and Destructors
        public SpikeTrainDetectorPropertyPage()
            : base()
        {
            //This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }

        #endregion
        #region Public Impementation
        /// <summary>
        /// Always returns true, so this page never blocks closing.
        /// </summary>
        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Durations are shown multiplied by 1000 (a stored 0.005 displays as "5"). The fixed
        /// threshold, fixed maximum and dynamic minimum are multiplied by 1,000,000 (0.00002
        /// displays as "20"). All other values are shown as stored. Each Text assignment fires
        /// TextChanged, so filling the controls raises DataSourceChanged once per changed box.
        /// </summary>
        private void SettingsToControls()
        {
            if (_detectorSettings != null)
            {
                this._highPassFilter.Checked = _detectorSettings.UseHPFilter;

                this._thresholdFixed.Checked = _detectorSettings.UseFixedThreshold;

                // The two radio buttons are set as opposites so that one of them mirrors
                // UseFixedThreshold. Changing _thresholdFitted also runs ThreshCheck, which
                // updates which boxes are enabled.
                this._thresholdFitted.Checked = !_detectorSettings.UseFixedThreshold;

                this._borderMarkSpike.Checked = _detectorSettings.MarkIndividualSpikes;

                this._spikeDurationMin.Text = (_detectorSettings.MinimumSpikeDuration * 1000.0).ToString();

                this._spikeDurationMax.Text = (_detectorSettings.MaximumSpikeDuration * 1000.0).ToString();

                this._spikeIntervalMin.Text = _detectorSettings.MinimumSpikeInterval.ToString();

                this._spikeIntervalMax.Text = _detectorSettings.MaximumSpikeInterval.ToString();

                this._thresholdAmplitude.Text = _detectorSettings.DynamicThreshold.ToString();

                this._thresholdFixedValue.Text = (_detectorSettings.FixedThreshold * 1000000.0).ToString();

                this._amplitudeMax.Text = _detectorSettings.DynamicMaximum.ToString();

                this._amplitudeFixedValue.Text = (_detectorSettings.FixedMaximum * 1000000.0).ToString();

                this._spikeMinimum.Text = (_detectorSettings.DynamicMinimumValue * 1000000.0).ToString();

                this._minimumTrainDuration.Text = _detectorSettings.MinimumTrainDuration.ToString();

                this._trainJoinMax.Text = _detectorSettings.TrainJoinInterval.ToString();

                this._minimumNumSpikes.Text = _detectorSettings.MinimumNumberOfSpikes.ToString();

            }
        }
        #endregion

        #region ITaskControl Members

        /// <summary>
        /// Check states are copied unconditionally. Each text box is parsed with the
        /// invariant-culture parser, and a box that fails to parse leaves its setting unchanged
        /// rather than zeroing it. The divisors undo the display scaling from SettingsToControls,
        /// so "5" in a duration box stores 0.005.
        /// </summary>
        public void Apply()
        {
            double d = 0.0;

            if (_detectorSettings != null)
            {
                _detectorSettings.UseFixedThreshold = this._thresholdFixed.Checked;

                _detectorSettings.MarkIndividualSpikes = this._borderMarkSpike.Checked;

                _detectorSettings.UseHPFilter = this._highPassFilter.Checked;

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._spikeDurationMin.Text, out d))
                {
                    _detectorSettings.MinimumSpikeDuration = d / 1000.0;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._spikeDurationMax.Text, out d))
                {
                    _detectorSettings.MaximumSpikeDuration = d / 1000.0;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._spikeIntervalMin.Text, out d))
                {
                    _detectorSettings.MinimumSpikeInterval = d;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._spikeIntervalMax.Text, out d))
                {
                    _detectorSettings.MaximumSpikeInterval = d;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._thresholdAmplitude.Text, out d))
                {
                    _detectorSettings.DynamicThreshold = d;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._thresholdFixedValue.Text, out d))
                {
                    _detectorSettings.FixedThreshold = d / 1000000.0;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._spikeMinimum.Text, out d))
                {
                    _detectorSettings.DynamicMinimumValue = d / 1000000.0;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._amplitudeMax.Text, out d))
                {
                    _detectorSettings.DynamicMaximum = d;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._amplitudeFixedValue.Text, out d))
                {
                    _detectorSettings.FixedMaximum = d / 1000000.0;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._minimumTrainDuration.Text, out d))
                {
                    _detectorSettings.MinimumTrainDuration = d;
                }

                if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(this._trainJoinMax.Text, out d))
                {
                    _detectorSettings.TrainJoinInterval = d;
                }

                int i;

                // This box is parsed as an integer, so text such as "3.5" is rejected and the old
                // count kept. This holds even though its Validating handler accepts any double
                // from 1 to 100.
                if (int.TryParse(this._minimumNumSpikes.Text, out i))
                {
                    _detectorSettings.MinimumNumberOfSpikes = i;
                }

            }

        }

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return false; }
        }

        /// <summary>
        /// The getter has a side effect: it calls Apply, so the caller receives the settings with
        /// the current control contents already written in.
        /// </summary>
        public object DataSource
        {
            get
            {
                this.Apply();
                return _detectorSettings;
            }
            set
            {

                // A value that is not a SpikeTrainDetectorSettings becomes null through the cast.
                // SettingsToControls then does nothing and the controls keep their previous text.
                // Assigning the same instance again does not refresh the controls.
                if (_detectorSettings != value)
                {
                    _detectorSettings = value as SpikeTrainDetectorSettings;

                    SettingsToControls();
                }

            }
        }

        public Lorvitor.ApplicationModel.IWorkspace Workspace
        {
            get;
            set;

        }

        public bool ShowNumber { get { return true; } }

        public bool CanCollapse { get { return true; } }

        public int HelpID
        {
            get { return 1705; }
        }

        public void RaiseDataSourceChangedEvent()
        {
            if (this.DataSourceChanged != null)
            {
                this.DataSourceChanged(this, EventArgs.Empty);
            }
        }
        #endregion
        #region Controls Methods

        private void DurationMin_Validating(object sender, CancelEventArgs e)
        {
            this.Apply();
            this.RaiseDataSourceChangedEvent();
        }
        /// <summary>
        /// Accepts any parsable value from 0 up to Double.MaxValue. Setting e.Cancel keeps focus in
        /// the failing box. The event is raised whether or not the check passed.
        /// </summary>
        private void ValidateTextbox(object sender, CancelEventArgs e)
        {
            // Validate that the text is a double
            e.Cancel = ValidateTextbox(sender as TextBox, 0.0, Double.MaxValue);
            this.RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Returns true on failure so the result can be assigned straight to e.Cancel. For example,
        /// "-1" with min 0 parses but is out of range, so the range error is shown and true is
        /// returned. An empty or non-numeric box gets the other error text. ErrorProvider.Clear
        /// removes the error marks from every control, not only this box.
        /// </summary>
        private bool ValidateTextbox(TextBox textbox, double min, double max)
        {
            double d = 0.0;
            if (!Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(textbox.Text, out d))
            {
                this.errorProvider1.SetError(textbox, UiResources.GetCaptionText());
                return true;
            }
            else if (d < min || d > max)
            {
                this.errorProvider1.SetError(textbox, UiResources.GetHeaderText());
                return true;
            }
            else
            {
                this.errorProvider1.Clear();
            }
            return false;
        }

        /// <summary>
        /// Differs from the handler above only in the capital B and its range. It restricts the
        /// value to 1 through 100 and is wired only to _minimumNumSpikes.
        /// </summary>
        private void ValidateTextBox(object sender, CancelEventArgs e)
        {
            // Validate that the text is a double
            e.Cancel = ValidateTextbox(sender as TextBox, 1.0, 100.0);
            this.RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Fitted mode enables the dynamic threshold, dynamic maximum and spike-minimum boxes and
        /// disables the two fixed-value boxes; fixed mode does the reverse. It is wired only to
        /// _thresholdFitted, whose CheckedChanged fires on both checking and unchecking, so
        /// selecting either radio button updates the boxes.
        /// </summary>
        private void ThreshCheck(object sender, EventArgs e)
        {
            this._amplitudeMax.Enabled = this._thresholdFitted.Checked;
            this._thresholdAmplitude.Enabled = this._thresholdFitted.Checked;
            this._spikeMinimum.Enabled = this._thresholdFitted.Checked;
            this._thresholdFixedValue.Enabled = !this._thresholdFitted.Checked;
            this._amplitudeFixedValue.Enabled = !this._thresholdFitted.Checked;
        }

        /// <summary>
        /// Signals a change without applying it. A handler that reads DataSource still gets the
        /// edited values because the getter runs Apply first.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.RaiseDataSourceChangedEvent();
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.RaiseDataSourceChangedEvent();
        }
        #endregion

        #region Events
        public event EventHandler DataSourceChanged;

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Owns errorProvider1 and is disposed together with this control in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _spikeGroupBox;
        private System.Windows.Forms.GroupBox _trainGroupBox;
        private NumericTextBox _amplitudeMax;
        private NumericTextBox _thresholdAmplitude;
        private System.Windows.Forms.Label _amplitudeMaxLabel;
        private System.Windows.Forms.Label _thresholdAmplitudeLabel;
        private System.Windows.Forms.RadioButton _thresholdFixed;
        private System.Windows.Forms.RadioButton _thresholdFitted;
        private System.Windows.Forms.Label _spikeDurationMaxUnitLabel;
        private NumericTextBox _spikeDurationMax;
        private System.Windows.Forms.Label _spikeDurationMaxLabel;
        private System.Windows.Forms.Label _spikeDurationMinUnitLabel;
        private NumericTextBox _spikeDurationMin;
        private System.Windows.Forms.Label _spikeDurationMinLabel;
        private NumericTextBox _amplitudeFixedValue;
        private NumericTextBox _thresholdFixedValue;
        private System.Windows.Forms.Label _amplitudeFixedLabel;
        private System.Windows.Forms.Label _thresholdFixedLabel;
        private System.Windows.Forms.Label _spikeIntervalMinUnitLabel;
        private NumericTextBox _spikeIntervalMin;
        private System.Windows.Forms.Label _spikeIntervalMinLabel;
        private System.Windows.Forms.Label _trainJoinMaxUnitLabel;
        private NumericTextBox _trainJoinMax;
        private System.Windows.Forms.Label _trainJoinMaxLabel;
        private System.Windows.Forms.Label _minimumTrainDurationUnitLabel;
        private NumericTextBox _minimumTrainDuration;
        private System.Windows.Forms.Label _minimumTrainDurationLabel;
        private System.Windows.Forms.Label _spikeIntervalMaxUnitLabel;
        private NumericTextBox _spikeIntervalMax;
        private System.Windows.Forms.Label _spikeIntervalMaxLabel;
        private NumericTextBox _minimumNumSpikes;
        private System.Windows.Forms.Label _minimumNumSpikesLabel;
        private System.Windows.Forms.Label _thresholdFixedUnitLabel;
        private System.Windows.Forms.Label _amplitudeFixedUnitLabel;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label _spikeMinimumUnitLabel;
        private NumericTextBox _spikeMinimum;
        private System.Windows.Forms.Label _spikeMinimumLabel;
        private System.Windows.Forms.CheckBox _borderMarkSpike;
        private System.Windows.Forms.CheckBox _highPassFilter;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two side-by-side group boxes: spike detection on the left and train detection on
        /// the right. Each numeric box is wired to TextChanged and, except _spikeMinimum, to a
        /// Validating handler. Layout is suspended while controls are added and resumed at the end
        /// so the form lays out once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._spikeGroupBox = new System.Windows.Forms.GroupBox();
            this._borderMarkSpike = new System.Windows.Forms.CheckBox();
            this._spikeMinimumUnitLabel = new System.Windows.Forms.Label();
            this._spikeMinimumLabel = new System.Windows.Forms.Label();
            this._thresholdFixedUnitLabel = new System.Windows.Forms.Label();
            this._amplitudeFixedUnitLabel = new System.Windows.Forms.Label();
            this._spikeDurationMaxUnitLabel = new System.Windows.Forms.Label();
            this._spikeDurationMaxLabel = new System.Windows.Forms.Label();
            this._spikeDurationMinUnitLabel = new System.Windows.Forms.Label();
            this._spikeDurationMinLabel = new System.Windows.Forms.Label();
            this._amplitudeFixedLabel = new System.Windows.Forms.Label();
            this._thresholdFixedLabel = new System.Windows.Forms.Label();
            this._amplitudeMaxLabel = new System.Windows.Forms.Label();
            this._thresholdAmplitudeLabel = new System.Windows.Forms.Label();
            this._thresholdFixed = new System.Windows.Forms.RadioButton();
            this._thresholdFitted = new System.Windows.Forms.RadioButton();
            this._spikeIntervalMaxUnitLabel = new System.Windows.Forms.Label();
            this._spikeIntervalMaxLabel = new System.Windows.Forms.Label();
            this._spikeIntervalMinUnitLabel = new System.Windows.Forms.Label();
            this._spikeIntervalMinLabel = new System.Windows.Forms.Label();
            this._trainGroupBox = new System.Windows.Forms.GroupBox();
            this._minimumNumSpikesLabel = new System.Windows.Forms.Label();
            this._trainJoinMaxUnitLabel = new System.Windows.Forms.Label();
            this._trainJoinMaxLabel = new System.Windows.Forms.Label();
            this._minimumTrainDurationUnitLabel = new System.Windows.Forms.Label();
            this._minimumTrainDurationLabel = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._highPassFilter = new System.Windows.Forms.CheckBox();
            this._minimumNumSpikes = new NumericTextBox();
            this._trainJoinMax = new NumericTextBox();
            this._spikeIntervalMax = new NumericTextBox();
            this._minimumTrainDuration = new NumericTextBox();
            this._spikeIntervalMin = new NumericTextBox();
            this._spikeMinimum = new NumericTextBox();
            this._spikeDurationMax = new NumericTextBox();
            this._spikeDurationMin = new NumericTextBox();
            this._amplitudeFixedValue = new NumericTextBox();
            this._thresholdFixedValue = new NumericTextBox();
            this._amplitudeMax = new NumericTextBox();
            this._thresholdAmplitude = new NumericTextBox();
            this._spikeGroupBox.SuspendLayout();
            this._trainGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // _spikeGroupBox
            // 
            this._spikeGroupBox.Controls.Add(this._borderMarkSpike);
            this._spikeGroupBox.Controls.Add(this._spikeMinimumUnitLabel);
            this._spikeGroupBox.Controls.Add(this._spikeMinimum);
            this._spikeGroupBox.Controls.Add(this._spikeMinimumLabel);
            this._spikeGroupBox.Controls.Add(this._thresholdFixedUnitLabel);
            this._spikeGroupBox.Controls.Add(this._amplitudeFixedUnitLabel);
            this._spikeGroupBox.Controls.Add(this._spikeDurationMaxUnitLabel);
            this._spikeGroupBox.Controls.Add(this._spikeDurationMax);
            this._spikeGroupBox.Controls.Add(this._spikeDurationMaxLabel);
            this._spikeGroupBox.Controls.Add(this._spikeDurationMinUnitLabel);
            this._spikeGroupBox.Controls.Add(this._spikeDurationMin);
            this._spikeGroupBox.Controls.Add(this._spikeDurationMinLabel);
            this._spikeGroupBox.Controls.Add(this._amplitudeFixedValue);
            this._spikeGroupBox.Controls.Add(this._thresholdFixedValue);
            this._spikeGroupBox.Controls.Add(this._amplitudeFixedLabel);
            this._spikeGroupBox.Controls.Add(this._thresholdFixedLabel);
            this._spikeGroupBox.Controls.Add(this._amplitudeMax);
            this._spikeGroupBox.Controls.Add(this._thresholdAmplitude);
            this._spikeGroupBox.Controls.Add(this._amplitudeMaxLabel);
            this._spikeGroupBox.Controls.Add(this._thresholdAmplitudeLabel);
            this._spikeGroupBox.Controls.Add(this._thresholdFixed);
            this._spikeGroupBox.Controls.Add(this._thresholdFitted);
            this._spikeGroupBox.Location = new System.Drawing.Point(14, 3);
            this._spikeGroupBox.Name = StringResolver.ResolveString(2092185882);
            this._spikeGroupBox.Size = new System.Drawing.Size(247, 313);
            this._spikeGroupBox.TabIndex = 0;
            this._spikeGroupBox.TabStop = false;
            this._spikeGroupBox.Text = StringResolver.ResolveString(2092185898);
            // 
            // _borderMarkSpike
            // 
            this._borderMarkSpike.AutoSize = true;
            this._borderMarkSpike.Location = new System.Drawing.Point(10, 286);
            this._borderMarkSpike.Name = StringResolver.ResolveString(2092185908);
            this._borderMarkSpike.Size = new System.Drawing.Size(130, 17);
            this._borderMarkSpike.TabIndex = 27;
            this._borderMarkSpike.Text = StringResolver.ResolveString(2092185817);
            this._borderMarkSpike.UseVisualStyleBackColor = true;
            this._borderMarkSpike.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // _spikeMinimumUnitLabel
            // 
            this._spikeMinimumUnitLabel.AutoSize = true;
            this._spikeMinimumUnitLabel.Location = new System.Drawing.Point(196, 96);
            this._spikeMinimumUnitLabel.Name = StringResolver.ResolveString(2092185852);
            this._spikeMinimumUnitLabel.Size = new System.Drawing.Size(20, 13);
            this._spikeMinimumUnitLabel.TabIndex = 26;
            this._spikeMinimumUnitLabel.Text = StringResolver.ResolveString(2092185742);
            // 
            // _spikeMinimumLabel
            // 
            this._spikeMinimumLabel.AutoSize = true;
            this._spikeMinimumLabel.Location = new System.Drawing.Point(33, 96);
            this._spikeMinimumLabel.Name = StringResolver.ResolveString(2092185733);
            this._spikeMinimumLabel.Size = new System.Drawing.Size(81, 13);
            this._spikeMinimumLabel.TabIndex = 24;
            this._spikeMinimumLabel.Text = StringResolver.ResolveString(2092185751);
            // 
            // _thresholdFixedUnitLabel
            // 
            this._thresholdFixedUnitLabel.AutoSize = true;
            this._thresholdFixedUnitLabel.Location = new System.Drawing.Point(196, 155);
            this._thresholdFixedUnitLabel.Name = StringResolver.ResolveString(2092185762);
            this._thresholdFixedUnitLabel.Size = new System.Drawing.Size(20, 13);
            this._thresholdFixedUnitLabel.TabIndex = 23;
            this._thresholdFixedUnitLabel.Text = StringResolver.ResolveString(2092185742);
            // 
            // _amplitudeFixedUnitLabel
            // 
            this._amplitudeFixedUnitLabel.AutoSize = true;
            this._amplitudeFixedUnitLabel.Location = new System.Drawing.Point(196, 181);
            this._amplitudeFixedUnitLabel.Name = StringResolver.ResolveString(2092185780);
            this._amplitudeFixedUnitLabel.Size = new System.Drawing.Size(20, 13);
            this._amplitudeFixedUnitLabel.TabIndex = 22;
            this._amplitudeFixedUnitLabel.Text = StringResolver.ResolveString(2092185742);
            // 
            // _spikeDurationMaxUnitLabel
            // 
            this._spikeDurationMaxUnitLabel.AutoSize = true;
            this._spikeDurationMaxUnitLabel.Location = new System.Drawing.Point(195, 253);
            this._spikeDurationMaxUnitLabel.Name = StringResolver.ResolveString(2092185670);
            this._spikeDurationMaxUnitLabel.Size = new System.Drawing.Size(20, 13);
            this._spikeDurationMaxUnitLabel.TabIndex = 15;
            this._spikeDurationMaxUnitLabel.Text = StringResolver.ResolveString(2092185689);
            // 
            // _spikeDurationMaxLabel
            // 
            this._spikeDurationMaxLabel.AutoSize = true;
            this._spikeDurationMaxLabel.Location = new System.Drawing.Point(7, 253);
            this._spikeDurationMaxLabel.Name = StringResolver.ResolveString(2092185680);
            this._spikeDurationMaxLabel.Size = new System.Drawing.Size(127, 13);
            this._spikeDurationMaxLabel.TabIndex = 13;
            this._spikeDurationMaxLabel.Text = StringResolver.ResolveString(2092185699);
            // 
            // _spikeDurationMinUnitLabel
            // 
            this._spikeDurationMinUnitLabel.AutoSize = true;
            this._spikeDurationMinUnitLabel.Location = new System.Drawing.Point(195, 227);
            this._spikeDurationMinUnitLabel.Name = StringResolver.ResolveString(2092185605);
            this._spikeDurationMinUnitLabel.Size = new System.Drawing.Size(20, 13);
            this._spikeDurationMinUnitLabel.TabIndex = 12;
            this._spikeDurationMinUnitLabel.Text = StringResolver.ResolveString(2092185689);
            // 
            // _spikeDurationMinLabel
            // 
            this._spikeDurationMinLabel.AutoSize = true;
            this._spikeDurationMinLabel.Location = new System.Drawing.Point(10, 227);
            this._spikeDurationMinLabel.Name = StringResolver.ResolveString(2092185624);
            this._spikeDurationMinLabel.Size = new System.Drawing.Size(124, 13);
            this._spikeDurationMinLabel.TabIndex = 10;
            this._spikeDurationMinLabel.Text = StringResolver.ResolveString(2092185643);
            // 
            // _amplitudeFixedLabel
            // 
            this._amplitudeFixedLabel.AutoSize = true;
            this._amplitudeFixedLabel.Location = new System.Drawing.Point(30, 177);
            this._amplitudeFixedLabel.Name = StringResolver.ResolveString(2092186573);
            this._amplitudeFixedLabel.Size = new System.Drawing.Size(84, 13);
            this._amplitudeFixedLabel.TabIndex = 7;
            this._amplitudeFixedLabel.Text = StringResolver.ResolveString(2092186560);
            // 
            // _thresholdFixedLabel
            // 
            this._thresholdFixedLabel.AutoSize = true;
            this._thresholdFixedLabel.Location = new System.Drawing.Point(27, 151);
            this._thresholdFixedLabel.Name = StringResolver.ResolveString(2092186603);
            this._thresholdFixedLabel.Size = new System.Drawing.Size(87, 13);
            this._thresholdFixedLabel.TabIndex = 6;
            this._thresholdFixedLabel.Text = StringResolver.ResolveString(2092186622);
            // 
            // _amplitudeMaxLabel
            // 
            this._amplitudeMaxLabel.AutoSize = true;
            this._amplitudeMaxLabel.Location = new System.Drawing.Point(32, 70);
            this._amplitudeMaxLabel.Name = StringResolver.ResolveString(2092186503);
            this._amplitudeMaxLabel.Size = new System.Drawing.Size(82, 13);
            this._amplitudeMaxLabel.TabIndex = 3;
            this._amplitudeMaxLabel.Text = StringResolver.ResolveString(2092186522);
            // 
            // _thresholdAmplitudeLabel
            // 
            this._thresholdAmplitudeLabel.AutoSize = true;
            this._thresholdAmplitudeLabel.Location = new System.Drawing.Point(29, 44);
            this._thresholdAmplitudeLabel.Name = StringResolver.ResolveString(2092186533);
            this._thresholdAmplitudeLabel.Size = new System.Drawing.Size(85, 13);
            this._thresholdAmplitudeLabel.TabIndex = 2;
            this._thresholdAmplitudeLabel.Text = StringResolver.ResolveString(2092186552);
            // 
            // _thresholdFixed
            // 
            this._thresholdFixed.AutoSize = true;
            this._thresholdFixed.Location = new System.Drawing.Point(11, 125);
            this._thresholdFixed.Name = StringResolver.ResolveString(2092186433);
            this._thresholdFixed.Size = new System.Drawing.Size(116, 17);
            this._thresholdFixed.TabIndex = 1;
            this._thresholdFixed.TabStop = true;
            this._thresholdFixed.Text = StringResolver.ResolveString(2092186466);
            this._thresholdFixed.UseVisualStyleBackColor = true;
            // 
            // _thresholdFitted
            // 
            this._thresholdFitted.AutoSize = true;
            this._thresholdFitted.Location = new System.Drawing.Point(11, 20);
            this._thresholdFitted.Name = StringResolver.ResolveString(2092186377);
            this._thresholdFitted.Size = new System.Drawing.Size(116, 17);
            this._thresholdFitted.TabIndex = 0;
            this._thresholdFitted.TabStop = true;
            this._thresholdFitted.Text = StringResolver.ResolveString(2092186412);
            this._thresholdFitted.UseVisualStyleBackColor = true;
            this._thresholdFitted.CheckedChanged += new System.EventHandler(this.ThreshCheck);
            // 
            // _spikeIntervalMaxUnitLabel
            // 
            this._spikeIntervalMaxUnitLabel.AutoSize = true;
            this._spikeIntervalMaxUnitLabel.Location = new System.Drawing.Point(205, 47);
            this._spikeIntervalMaxUnitLabel.Name = StringResolver.ResolveString(2092186420);
            this._spikeIntervalMaxUnitLabel.Size = new System.Drawing.Size(12, 13);
            this._spikeIntervalMaxUnitLabel.TabIndex = 21;
            this._spikeIntervalMaxUnitLabel.Text = StringResolver.ResolveString(2092186310);
            // 
            // _spikeIntervalMaxLabel
            // 
            this._spikeIntervalMaxLabel.AutoSize = true;
            this._spikeIntervalMaxLabel.Location = new System.Drawing.Point(22, 47);
            this._spikeIntervalMaxLabel.Name = StringResolver.ResolveString(2092186334);
            this._spikeIntervalMaxLabel.Size = new System.Drawing.Size(122, 13);
            this._spikeIntervalMaxLabel.TabIndex = 19;
            this._spikeIntervalMaxLabel.Text = StringResolver.ResolveString(2092186320);
            // 
            // _spikeIntervalMinUnitLabel
            // 
            this._spikeIntervalMinUnitLabel.AutoSize = true;
            this._spikeIntervalMinUnitLabel.Location = new System.Drawing.Point(205, 21);
            this._spikeIntervalMinUnitLabel.Name = StringResolver.ResolveString(2092186354);
            this._spikeIntervalMinUnitLabel.Size = new System.Drawing.Size(12, 13);
            this._spikeIntervalMinUnitLabel.TabIndex = 18;
            this._spikeIntervalMinUnitLabel.Text = StringResolver.ResolveString(2092186310);
            // 
            // _spikeIntervalMinLabel
            // 
            this._spikeIntervalMinLabel.AutoSize = true;
            this._spikeIntervalMinLabel.Location = new System.Drawing.Point(25, 21);
            this._spikeIntervalMinLabel.Name = StringResolver.ResolveString(2092186245);
            this._spikeIntervalMinLabel.Size = new System.Drawing.Size(119, 13);
            this._spikeIntervalMinLabel.TabIndex = 16;
            this._spikeIntervalMinLabel.Text = StringResolver.ResolveString(2092186263);
            // 
            // _trainGroupBox
            // 
            this._trainGroupBox.Controls.Add(this._highPassFilter);
            this._trainGroupBox.Controls.Add(this._minimumNumSpikes);
            this._trainGroupBox.Controls.Add(this._minimumNumSpikesLabel);
            this._trainGroupBox.Controls.Add(this._trainJoinMaxUnitLabel);
            this._trainGroupBox.Controls.Add(this._trainJoinMax);
            this._trainGroupBox.Controls.Add(this._trainJoinMaxLabel);
            this._trainGroupBox.Controls.Add(this._spikeIntervalMaxUnitLabel);
            this._trainGroupBox.Controls.Add(this._minimumTrainDurationUnitLabel);
            this._trainGroupBox.Controls.Add(this._spikeIntervalMax);
            this._trainGroupBox.Controls.Add(this._minimumTrainDuration);
            this._trainGroupBox.Controls.Add(this._spikeIntervalMaxLabel);
            this._trainGroupBox.Controls.Add(this._minimumTrainDurationLabel);
            this._trainGroupBox.Controls.Add(this._spikeIntervalMinUnitLabel);
            this._trainGroupBox.Controls.Add(this._spikeIntervalMin);
            this._trainGroupBox.Controls.Add(this._spikeIntervalMinLabel);
            this._trainGroupBox.Location = new System.Drawing.Point(275, 3);
            this._trainGroupBox.Name = StringResolver.ResolveString(2092186297);
            this._trainGroupBox.Size = new System.Drawing.Size(247, 313);
            this._trainGroupBox.TabIndex = 1;
            this._trainGroupBox.TabStop = false;
            this._trainGroupBox.Text = StringResolver.ResolveString(2092186185);
            // 
            // _minimumNumSpikesLabel
            // 
            this._minimumNumSpikesLabel.AutoSize = true;
            this._minimumNumSpikesLabel.Location = new System.Drawing.Point(6, 132);
            this._minimumNumSpikesLabel.Name = StringResolver.ResolveString(2092186198);
            this._minimumNumSpikesLabel.Size = new System.Drawing.Size(138, 13);
            this._minimumNumSpikesLabel.TabIndex = 28;
            this._minimumNumSpikesLabel.Text = StringResolver.ResolveString(2092186228);
            // 
            // _trainJoinMaxUnitLabel
            // 
            this._trainJoinMaxUnitLabel.AutoSize = true;
            this._trainJoinMaxUnitLabel.Location = new System.Drawing.Point(205, 106);
            this._trainJoinMaxUnitLabel.Name = StringResolver.ResolveString(2092186132);
            this._trainJoinMaxUnitLabel.Size = new System.Drawing.Size(12, 13);
            this._trainJoinMaxUnitLabel.TabIndex = 27;
            this._trainJoinMaxUnitLabel.Text = StringResolver.ResolveString(2092186310);
            // 
            // _trainJoinMaxLabel
            // 
            this._trainJoinMaxLabel.AutoSize = true;
            this._trainJoinMaxLabel.Location = new System.Drawing.Point(47, 106);
            this._trainJoinMaxLabel.Name = StringResolver.ResolveString(2092186150);
            this._trainJoinMaxLabel.Size = new System.Drawing.Size(94, 13);
            this._trainJoinMaxLabel.TabIndex = 25;
            this._trainJoinMaxLabel.Text = StringResolver.ResolveString(2092187080);
            // 
            // _minimumTrainDurationUnitLabel
            // 
            this._minimumTrainDurationUnitLabel.AutoSize = true;
            this._minimumTrainDurationUnitLabel.Location = new System.Drawing.Point(205, 80);
            this._minimumTrainDurationUnitLabel.Name = StringResolver.ResolveString(2092187117);
            this._minimumTrainDurationUnitLabel.Size = new System.Drawing.Size(12, 13);
            this._minimumTrainDurationUnitLabel.TabIndex = 21;
            this._minimumTrainDurationUnitLabel.Text = StringResolver.ResolveString(2092186310);
            // 
            // _minimumTrainDurationLabel
            // 
            this._minimumTrainDurationLabel.AutoSize = true;
            this._minimumTrainDurationLabel.Location = new System.Drawing.Point(20, 80);
            this._minimumTrainDurationLabel.Name = StringResolver.ResolveString(2092187135);
            this._minimumTrainDurationLabel.Size = new System.Drawing.Size(121, 13);
            this._minimumTrainDurationLabel.TabIndex = 19;
            this._minimumTrainDurationLabel.Text = StringResolver.ResolveString(2092187121);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // _highPassFilter
            // 
            this._highPassFilter.AutoSize = true;
            this._highPassFilter.Location = new System.Drawing.Point(6, 173);
            this._highPassFilter.Name = StringResolver.ResolveString(2092187027);
            this._highPassFilter.Size = new System.Drawing.Size(124, 17);
            this._highPassFilter.TabIndex = 30;
            this._highPassFilter.Text = StringResolver.ResolveString(2092186959);
            this._highPassFilter.UseVisualStyleBackColor = true;
            this._highPassFilter.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // _minimumNumSpikes
            // 
            this._minimumNumSpikes.Location = new System.Drawing.Point(150, 129);
            this._minimumNumSpikes.Name = StringResolver.ResolveString(2092186964);
            this._minimumNumSpikes.Size = new System.Drawing.Size(49, 20);
            this._minimumNumSpikes.TabIndex = 29;
            this._minimumNumSpikes.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._minimumNumSpikes.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextBox);
            // 
            // _trainJoinMax
            // 
            this._trainJoinMax.Location = new System.Drawing.Point(150, 103);
            this._trainJoinMax.Name = StringResolver.ResolveString(2092186992);
            this._trainJoinMax.Size = new System.Drawing.Size(49, 20);
            this._trainJoinMax.TabIndex = 26;
            this._trainJoinMax.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._trainJoinMax.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _spikeIntervalMax
            // 
            this._spikeIntervalMax.Location = new System.Drawing.Point(150, 44);
            this._spikeIntervalMax.Name = StringResolver.ResolveString(2092186896);
            this._spikeIntervalMax.Size = new System.Drawing.Size(49, 20);
            this._spikeIntervalMax.TabIndex = 20;
            this._spikeIntervalMax.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._spikeIntervalMax.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _minimumTrainDuration
            // 
            this._minimumTrainDuration.Location = new System.Drawing.Point(150, 77);
            this._minimumTrainDuration.Name = StringResolver.ResolveString(2092186829);
            this._minimumTrainDuration.Size = new System.Drawing.Size(49, 20);
            this._minimumTrainDuration.TabIndex = 20;
            this._minimumTrainDuration.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._minimumTrainDuration.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _spikeIntervalMin
            // 
            this._spikeIntervalMin.Location = new System.Drawing.Point(150, 18);
            this._spikeIntervalMin.Name = StringResolver.ResolveString(2092186858);
            this._spikeIntervalMin.Size = new System.Drawing.Size(49, 20);
            this._spikeIntervalMin.TabIndex = 17;
            this._spikeIntervalMin.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._spikeIntervalMin.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _spikeMinimum
            // 
            this._spikeMinimum.Location = new System.Drawing.Point(120, 93);
            this._spikeMinimum.Name = StringResolver.ResolveString(2092186759);
            this._spikeMinimum.Size = new System.Drawing.Size(70, 20);
            this._spikeMinimum.TabIndex = 25;
            this._spikeMinimum.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // _spikeDurationMax
            // 
            this._spikeDurationMax.Location = new System.Drawing.Point(140, 250);
            this._spikeDurationMax.Name = StringResolver.ResolveString(2092186789);
            this._spikeDurationMax.Size = new System.Drawing.Size(49, 20);
            this._spikeDurationMax.TabIndex = 14;
            this._spikeDurationMax.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._spikeDurationMax.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _spikeDurationMin
            // 
            this._spikeDurationMin.Location = new System.Drawing.Point(140, 224);
            this._spikeDurationMin.Name = StringResolver.ResolveString(2092186690);
            this._spikeDurationMin.Size = new System.Drawing.Size(49, 20);
            this._spikeDurationMin.TabIndex = 11;
            this._spikeDurationMin.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._spikeDurationMin.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _amplitudeFixedValue
            // 
            this._amplitudeFixedValue.Location = new System.Drawing.Point(120, 174);
            this._amplitudeFixedValue.Name = StringResolver.ResolveString(2092186751);
            this._amplitudeFixedValue.Size = new System.Drawing.Size(70, 20);
            this._amplitudeFixedValue.TabIndex = 9;
            this._amplitudeFixedValue.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._amplitudeFixedValue.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _thresholdFixedValue
            // 
            this._thresholdFixedValue.Location = new System.Drawing.Point(120, 148);
            this._thresholdFixedValue.Name = StringResolver.ResolveString(2092186628);
            this._thresholdFixedValue.Size = new System.Drawing.Size(70, 20);
            this._thresholdFixedValue.TabIndex = 8;
            this._thresholdFixedValue.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._thresholdFixedValue.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _amplitudeMax
            // 
            this._amplitudeMax.Location = new System.Drawing.Point(120, 67);
            this._amplitudeMax.Name = StringResolver.ResolveString(2092186663);
            this._amplitudeMax.Size = new System.Drawing.Size(70, 20);
            this._amplitudeMax.TabIndex = 5;
            this._amplitudeMax.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._amplitudeMax.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // _thresholdAmplitude
            // 
            this._thresholdAmplitude.Location = new System.Drawing.Point(120, 41);
            this._thresholdAmplitude.Name = StringResolver.ResolveString(2092187596);
            this._thresholdAmplitude.Size = new System.Drawing.Size(70, 20);
            this._thresholdAmplitude.TabIndex = 4;
            this._thresholdAmplitude.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this._thresholdAmplitude.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTextbox);
            // 
            // SpikeTrainDetectorPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._trainGroupBox);
            this.Controls.Add(this._spikeGroupBox);
            this.Name = StringResolver.ResolveString(2092187631);
            this.Size = new System.Drawing.Size(533, 324);
            this._spikeGroupBox.ResumeLayout(false);
            this._spikeGroupBox.PerformLayout();
            this._trainGroupBox.ResumeLayout(false);
            this._trainGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
