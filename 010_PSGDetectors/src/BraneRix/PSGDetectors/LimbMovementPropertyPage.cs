/*
 * Lets the user edit a LimbMovementSettings object supplied through DataSource. Setting DataSource
 * keeps the object and copies its values into the controls; Apply parses the control texts back
 * into that same object. The threshold-type combo is only filled when the control loads, so the
 * threshold boxes stay unloaded until then. The combo's index decides which onset/offset threshold
 * pair is shown and written, and whether those values are scaled between volts and microvolts.
 * Edits to the numeric boxes, the combo and the movement check box raise DataSourceChanged,
 * including edits the page makes itself while filling controls.
 */
using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
    /// <summary> Property page for specifying default values for limb movements. </summary>
    /// <remarks>Allows the user to specify default values for the movements.</remarks>
    public partial class LimbMovementPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary> Initializes a new instance of the <see cref="LimbMovementPropertyPage"/> class. </summary>
        public LimbMovementPropertyPage()
        {
            InitializeComponent();
            // The localized strings replace the placeholder texts set by InitializeComponent, so
            // they must come after it.
            _DurationLabel.Text = Strings.Unit_microVolts;
            _CMLabel.Text = Strings.Unit_microVolts;
            _MaxAmpUnitLabel.Text = Strings.Unit_microVolts;
            _OnsetLabel.Text = Strings.Analysis_PLMOnsetThreshold;
            _OffsetLabel.Text = Strings.Analysis_PLMOffsetThreshold;
            _MaxAmpLabel.Text = Strings.Analysis_PLMMaximumAllowedAmplitude;
            _TimeConstraintsGroupBox.Text = Strings.Analysis_PLM_TimeConstraints;
            _ThresholdBox.Text = Strings.Analysis_PLM_DetectionThresholds;
            _PLMGroupBox.Text = Strings.Analysis_PLM_PLM;
            _MinDurLabel.Text = Strings.Analysis_PLM_MinimumDuration;
            _MaxDurLabel.Text = Strings.Analysis_PLM_MaximumDuration;
            _JoinLabel.Text = Strings.Analysis_PLM_JoinInterval;
            _DistanceLabel.Text = Strings.Analysis_PLM_ThresholdType;
            _MaxIntLabel.Text = Strings.Analysis_PLM_MaximumInterval;
            _MinIntLabel.Text = Strings.Analysis_PLM_MinimumInterval;
            _MinNumLabel.Text = Strings.Analysis_PLM_MinNumberofLMs;
            joinForSinglePLMCheckBox.Text = Strings.Analysis_PLM_JoinForSinglePLM;
            _MovementCheckBox.Text = Strings.Analysis_PLM_ExcludeMarkersDuringMovement;
            _MinDurUnitLabel.Text = Strings.seconds;
            _MaxDurUnitLabel.Text = Strings.seconds;
            _JoinUnitLabel.Text = Strings.seconds;
            _MaxIntUnitLabel.Text = Strings.seconds;
            _MinIntUnitLabel.Text = Strings.seconds;

            Height += 20;
        }

        /// <summary>
        /// Runs on the Load event. Index 0 is Relative and index 1 is Absolute, matching the cast
        /// to and from LimbMovementSettings.ThresholdType in UpdateFromProperties and Apply.
        /// </summary>
        void ConfigureProperty(object sender, EventArgs e)
        {
            _DistanceCombo.SuspendLayout();
            _DistanceCombo.Items.Add(Strings.Relative);
            _DistanceCombo.Items.Add(Strings.Absolute);
            // Selecting an index fires _DistanceCombo_SelectedIndexChanged, which reads
            // _LMSettings.
            _DistanceCombo.SelectedIndex = 1;
            _DistanceCombo.ResumeLayout();
            UpdateFromProperties();
        }

        /// <summary> Fills the controls from the current settings. </summary>
        void UpdateFromProperties()
        {
            // Does nothing until a settings object has been assigned through DataSource.
            if (_LMSettings != null)
            {
                _MinDurTextBox.Text = _LMSettings.MinimumLMDuration.ToString();
                _MaxDurTextBox.Text = _LMSettings.MaximumLMDuration.ToString();
                _JoinTextBox.Text = _LMSettings.JoinInterval.ToString();

                // Before Load the combo has no items, so the threshold type and onset/offset boxes
                // are filled only once ConfigureProperty runs and calls this again.
                if (_DistanceCombo.Items.Count > 0)
                {
                    _DistanceCombo.SelectedIndex = (int)_LMSettings.Type;
                    // Called directly because SelectedIndexChanged does not fire when the index is
                    // unchanged, and the onset/offset boxes are filled only by that handler.
                    _DistanceCombo_SelectedIndexChanged(_DistanceCombo, EventArgs.Empty);
                }
                // Amplitude is stored in volts but shown in microvolts: a stored 0.0005 is
                // displayed as 500.
                _MaxAmpTextBox.Text = (1e6 * _LMSettings.MaximumAllowedAmplitude).ToString();

                _MinIntTextBox.Text = _LMSettings.MinimumPLMInterval.ToString();
                _MaxIntTextBox.Text = _LMSettings.MaximumPLMInterval.ToString();

                _MinNumTextBox.Text = _LMSettings.MinimumNumberOfLMs.ToString();

                _MovementCheckBox.Checked = _LMSettings.ExcludeMovement;
                joinForSinglePLMCheckBox.Checked = _LMSettings.JoinToOnePLM;
            }
        }


        #region ITaskControl Members

        /// <summary>
        /// Shared by every method here; it is null until DataSource is given a
        /// LimbMovementSettings.
        /// </summary>
        LimbMovementSettings _LMSettings;
        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return true; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }

        public event EventHandler DataSourceChanged;

        public bool Closing()
        {
            return true;
        }

        public void Apply()
        {
            // A field whose text does not parse keeps its stored value, and the other fields are
            // still written.
            double value;
            int count;
            // Any exception ends the write silently, and the fields already assigned before it
            // keep their new values.
            try
            {
                if (Utilities.TryParseInvariant(_MinDurTextBox.Text, out value))
                    _LMSettings.MinimumLMDuration = value;
                if (Utilities.TryParseInvariant(_MaxDurTextBox.Text, out value))
                    _LMSettings.MaximumLMDuration = value;
                if (Utilities.TryParseInvariant(_JoinTextBox.Text, out value))
                    _LMSettings.JoinInterval = value;

                // Only the threshold pair for the selected type is written; the other pair keeps
                // its stored values.
                _LMSettings.Type = (LimbMovementSettings.ThresholdType)_DistanceCombo.SelectedIndex;
                if (_DistanceCombo.SelectedIndex == 0)
                {
                    // Relative thresholds are stored exactly as typed, with no unit scaling.
                    if (Utilities.TryParseInvariant(_OnsetTextBox.Text, out value))
                        _LMSettings.AutomaticOnsetThreshold = value;
                    if (Utilities.TryParseInvariant(_OffsetTextBox.Text, out value))
                        _LMSettings.AutomaticOffsetThreshold = value;
                }
                else
                {
                    // Absolute thresholds are typed in microvolts and stored in volts: an entry of
                    // 150 is stored as 0.00015.
                    if (Utilities.TryParseInvariant(_OnsetTextBox.Text, out value))
                        _LMSettings.ManualOnsetThreshold = 1e-6 * value;
                    if (Utilities.TryParseInvariant(_OffsetTextBox.Text, out value))
                        _LMSettings.ManualOffsetThreshold = 1e-6 * value;
                }
                if (Utilities.TryParseInvariant(_MaxAmpTextBox.Text, out value))
                    _LMSettings.MaximumAllowedAmplitude = 1e-6 * value;

                if (Utilities.TryParseInvariant(_MinIntTextBox.Text, out value))
                    _LMSettings.MinimumPLMInterval = value;
                if (Utilities.TryParseInvariant(_MaxIntTextBox.Text, out value))
                    _LMSettings.MaximumPLMInterval = value;

                // Int32.TryParse rejects fractions, so an entered 2.5 keeps the stored number.
                if (Int32.TryParse(_MinNumTextBox.Text, out count))
                    _LMSettings.MinimumNumberOfLMs = count;

                // These two check boxes have no parse step, so they are always copied.
                _LMSettings.ExcludeMovement = _MovementCheckBox.Checked;
                _LMSettings.JoinToOnePLM = joinForSinglePLMCheckBox.Checked;
            }
            catch { }
        }

        public object DataSource
        {
            get { return _LMSettings; }
            set 
            {
                // Values of any other type, including null, are ignored, and the previous settings
                // stay bound.
                if (value is LimbMovementSettings)
                {
                    _LMSettings = value as LimbMovementSettings;
                    // Filling the controls changes their text, which also raises
                    // DataSourceChanged.
                    UpdateFromProperties();
                }
            }
        }

        IWorkspace _Workspace;
        public IWorkspace Workspace
        {
            get { return _Workspace; }
            set { _Workspace = value; }
        }

        #endregion

        #region ITaskPaneActions Members

        /// <summary> Raises the data source changed event. </summary>
        /// <remarks> Should be called from any PropertyControl whenever TheObject gets updated. </remarks>
        public void RaiseDataSourceChangedEvent()
        {
            // Uses EventArgs.Empty because listeners are only told that something changed, not
            // which field changed.
            if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
        }

        #endregion

        /// <summary> Method to get called whenever a user changes the values in the page. </summary>
        /// <param name="sender"> Not used. </param>
        /// <param name="e"> Not used. </param>
        void MarkerControl_Value_ValueChanged(object sender, EventArgs e)
        {
            // Wired to the movement check box's CheckedChanged event.
            RaiseDataSourceChangedEvent();
        }

        void _DistanceCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The microvolt unit labels apply only to absolute thresholds (index 1); relative
            // values are shown without a unit.
            _DurationLabel.Visible = _DistanceCombo.SelectedIndex == 1;
            _CMLabel.Visible = _DistanceCombo.SelectedIndex == 1;
            if (_DistanceCombo.SelectedIndex == 0)
            {
                // Relative thresholds are shown unscaled, and the hint label below switches to the
                // relative-to-background text.
                _OnsetTextBox.Text = _LMSettings.AutomaticOnsetThreshold.ToString();
                _OffsetTextBox.Text = _LMSettings.AutomaticOffsetThreshold.ToString();
                _TimesLabel.Text = Strings.Analysis_PLMTimesBackground;

            }
            else
            {
                // Absolute thresholds are shown in microvolts: a stored 0.00002 is displayed as
                // 20.
                _OnsetTextBox.Text = (1e6 * _LMSettings.ManualOnsetThreshold).ToString();
                _OffsetTextBox.Text = (1e6 * _LMSettings.ManualOffsetThreshold).ToString();
                _TimesLabel.Text = Strings.Analysis_PLMChangeFromBacground;
            }
        }

        #region ControlEvents
        /// <summary>
        /// Wired to the TextChanged event of every numeric box and of the threshold-type combo.
        /// </summary>
        void MarkerControl_Value_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }
        #endregion
    }
}
