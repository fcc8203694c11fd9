/*
 * Lets the user pick the input signals for a new re-referenced or baselined signal and copies the
 * choice into a RereferencedSignalBridge, which then builds the signal. On load the reference mode
 * is selected and the first combo box is filled with eligible recording signals. Choosing a first
 * signal, or toggling the strict-rules box, refills combos two to four, optionally limited to
 * signals of the same main type. Every selection change recomputes validity. When the page is left
 * or applied, the mode and the selected signals are written to the bridge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    ///     Enables control of the input signals needed to re-reference a signal.
    /// </summary>
    public partial class ReferenceSignalsPage : WizardPage
    {
        /// <summary>
        /// Main types that may be re-referenced, filled once in the constructor.
        /// IsRereferencableSignal lower-cases a signal's main type before looking it up here, so
        /// only lower-case entries can ever match.
        /// </summary>
        private readonly List<string> _referencableMainTypes = new List<string>();

        private readonly IRecording _recording;
        private readonly RereferencedSignalBridge _bridge;

        /// <summary>
        /// Recomputed by UpdateValidity after every selection change and returned by IsValid.
        /// </summary>
        private bool _isValid;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ReferenceSignalsPage" /> class.
        /// </summary>
        public ReferenceSignalsPage( IRecording recording, RereferencedSignalBridge bridge )
        {
            InitializeComponent();

            Title = Lorvitor.CommonStrings.Strings.InputSignals;
            Description = Lorvitor.CommonStrings.Strings.InputSignalsDescription;

            _recording = recording;
            _bridge = bridge;

            _referencableMainTypes.AddRange( SignalTypeUtilities.GetReferencableMainTypes() );
        }

        /// <inheritdoc />
        public override string Text
        {
            get { return Title; }
        }

        /// <inheritdoc />
        public override bool IsValid
        {
            get { return _isValid; }
        }

        /// <inheritdoc />
        public override void OnSetActive()
        {
        }

        /// <inheritdoc />
        public override void OnKillActive()
        {
            // Without a bridge the page's selections are simply not passed on.
            if ( _bridge == null ) return;
            
            // Only the reference button gives Rereference; any other state, including neither
            // button checked, gives Baseline.
            _bridge.Type = _referenceSignalButton.Checked ? RereferencedSignalBridge.RereferenceType.Rereference : RereferencedSignalBridge.RereferenceType.Baseline;

            // Clearing first lets this run repeatedly, as OnApply does, without appending the same
            // signals twice.
            _bridge.Signals.Clear();
            if (_inputSignal1ComboBox.SelectedItem != null) _bridge.Signals.Add((ISignal) _inputSignal1ComboBox.SelectedItem);
            if (_inputSignal2ComboBox.SelectedItem != null) _bridge.Signals.Add((ISignal) _inputSignal2ComboBox.SelectedItem);

            // Signals three and four are added only in baseline mode, so a Rereference bridge gets
            // at most two signals even if hidden combos still hold selections.
            if ( !_baselineSignalButton.Checked ) return;
            if (_inputSignal3ComboBox.SelectedItem != null) _bridge.Signals.Add((ISignal) _inputSignal3ComboBox.SelectedItem);
            if (_inputSignal4ComboBox.SelectedItem != null) _bridge.Signals.Add((ISignal) _inputSignal4ComboBox.SelectedItem);
        }

        /// <inheritdoc />
        public override void OnApply()
        {
            // Apply pushes the same state to the bridge as leaving the page.
            OnKillActive();
        }

        /// <inheritdoc />
        public override void OnCancel()
        {
        }

        private void ReferenceSignalsPage_Load( object sender, EventArgs e )
        {
            // Checking the button raises CheckedChanged, which sets the second label and hides
            // combos three and four before any signals are listed.
            _referenceSignalButton.Checked = true;
            PopuplateSignals();
        }

        /// <summary>
        /// Only the first combo is filled here; the other three are filled from its selection in
        /// UpdateSecondarySignalSources.
        /// </summary>
        private void PopuplateSignals()
        {
            foreach ( ISignal signal in _recording.Signals.Where(IsRereferencableSignal) )
            {
                _inputSignal1ComboBox.Items.Add( signal );
            }
        }

        private bool IsRereferencableSignal( ISignal signal )
        {
            // Bipolar signals cannot be rereferenced
            if (signal.Info.IsBipolar) return false;

            // A signal qualifies only if its lower-cased main type is in the list and its type
            // carries no reference yet.
            return _referencableMainTypes.Contains( signal.Info.Type.MainType.ToLower() ) && string.IsNullOrEmpty( signal.Info.Type.Reference );
        }

        /// <summary>
        /// Shared by both radio buttons, so it runs for the one being unchecked as well as the one
        /// being checked; visibility defaults to hidden unless baseline mode is on.
        /// </summary>
        private void _referenceSignalButton_CheckedChanged( object sender, EventArgs e )
        {
            var visible = false;
            if ( _referenceSignalButton.Checked)
                _inputSignal2Label.Text = Lorvitor.CommonStrings.Strings.ReferenceSignal;
            else if (_baselineSignalButton.Checked)
            {
                _inputSignal2Label.Text = Lorvitor.CommonStrings.Strings.SecondSignal;
                visible = true;
            }
            _inputSignal3ComboBox.Visible = visible;
            _inputSignal3Label.Visible = visible;
            _inputSignal4ComboBox.Visible = visible;
            _inputSignal4Label.Visible = visible;
        }

        /// <summary>
        /// A new first signal changes which secondary signals are offered.
        /// </summary>
        private void _inputSignal1ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            UpdateSecondarySignalSources();
        }

        private void UpdateValidity()
        {
            var count = 0;

            if (_inputSignal1ComboBox.SelectedIndex >= 0) count++;
            if (_inputSignal2ComboBox.SelectedIndex >= 0) count++;
            if (_inputSignal3ComboBox.SelectedIndex >= 0) count++;
            if (_inputSignal4ComboBox.SelectedIndex >= 0) count++;

            // At least two of the four combos must have a selection: signal one alone gives 1 and
            // is invalid, signals one and two give 2 and are valid.
            _isValid = count > 1;

            // Raised after _isValid is set, so the status is reported with the new value.
            RaiseStatusChanged();
        }

        private void UpdateSecondarySignalSources()
        {
            // Clearing the lists also drops any earlier picks in combos two to four.
            _inputSignal2ComboBox.Items.Clear();
            _inputSignal3ComboBox.Items.Clear();
            _inputSignal4ComboBox.Items.Clear();

            if (_inputSignal1ComboBox.SelectedIndex >= 0)
            {

                if (_inputSignal1ComboBox.SelectedItem is ISignal signal)
                {

                    foreach (ISignal secondSignal in _recording.Signals.Where(IsRereferencableSignal))
                    {
                        // Strict rules keep only signals whose main type equals the first
                        // signal's, ignoring case; otherwise every eligible signal is offered.
                        if (_useStricRules.Checked)
                        {

                            if (string.Equals(secondSignal.Info.Type.MainType, signal.Info.Type.MainType, StringComparison.OrdinalIgnoreCase))
                            {
                                AddSignalToCombo( secondSignal );
                            }
                        }
                        else
                        {
                            AddSignalToCombo( secondSignal );
                        }
                    }
                }
            }

            // Runs even when nothing is selected, so validity drops once the secondary lists are
            // emptied.
            UpdateValidity();
        }

        /// <summary>
        /// The three secondary combos always receive the same candidate list.
        /// </summary>
        private void AddSignalToCombo( ISignal secondSignal )
        {
            _inputSignal2ComboBox.Items.Add( secondSignal );
            _inputSignal3ComboBox.Items.Add( secondSignal );
            _inputSignal4ComboBox.Items.Add( secondSignal );
        }

        /// <summary>
        /// Toggling strict rules rebuilds the secondary lists with the new filter.
        /// </summary>
        private void _useStricRules_CheckedChanged( object sender, EventArgs e )
        {
            UpdateSecondarySignalSources();
        }

        private void _signal_UpdateValidity( object sender, EventArgs e )
        {
            UpdateValidity();
        }
    }

    /// <summary>
    /// Allows parameters gathered from the Reference signals page to be used to create a new signal.
    /// </summary>
    public class RereferencedSignalBridge
    {
        /// <summary>
        /// Defines the type of re-reference
        /// </summary>
        public enum RereferenceType 
        {
            /// <summary>
            /// Signal 2 is subtracted from Signal 1
            /// </summary>
            Rereference,
            /// <summary>
            /// Multi-signal average of signals 2-n are subtracted from Signal 1 
            /// </summary>
            Baseline,
            // ReferencePropertiesPage: a destination bridge, whose type and label may be left blank
            Destination
        };

        /// <summary>
        /// The input signals for the calculation of the re-referenced signal.
        /// </summary>
        public ISignals Signals
        {
            get { return _signals; }
        }

        /// <summary>
        /// The type of re-referenced signal to create.
        /// </summary>
        public RereferenceType Type { get; set; }
        /// <summary>
        /// The label given to the re-reference signal
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// The input signal type information. 
        /// </summary>
        /// <remarks>
        /// The resulting new signal is always the same type as its input
        /// </remarks>
        public SignalType SignalType { get; set; }

        /// <summary>
        /// returns the new, re-referenced or baselined, signal instance.
        /// </summary>
        public ISignal RereferencedSignal
        {
            // Each read builds and initializes a new signal object; null means the inputs could
            // not be set or initialization failed.
            get 
            {
                MultipleInputSignal signal;
                // Any type other than Rereference, including Destination, builds a BaselineSignal;
                // note the two constructors take label and type in opposite order.
                if ( Type == RereferenceType.Rereference)
                    signal = new RereferenceSignal( Label, SignalType );
                else
                    signal = new BaselineSignal( SignalType, Label );

                // Can't initilaize it
                if ( !signal.SetSignals( _signals ) ) return null;
                
                return signal.Initialize() ? signal : null;
            }
        }

        /// <summary>
        /// One collection for the bridge's lifetime; the page clears and refills it rather than
        /// replacing it.
        /// </summary>
        private readonly Signals _signals = new Signals();
    }
}
