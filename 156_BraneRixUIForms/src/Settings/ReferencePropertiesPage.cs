/*
 * A wizard page that edits the signal type and label of a re-referenced signal bridge. OnSetActive
 * copies the bridge's values into the text boxes, and OnKillActive writes them back. The create
 * button opens the NewSignalType dialog with the same manager and stores the type it returns on
 * the bridge. The page always reports itself valid.
 */
using System.Windows.Forms;
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Editor for a re-referenced signal
    /// </summary>
    public partial class ReferencePropertiesPage : WizardPage
    {
        private RereferencedSignalBridge _bridge;
        private ISignalTypeManager _manager;
        private bool _isValid;

        /// <summary>
        /// Create a new instance of the page
        /// </summary>
        /// <param name="bridge">The signal bridge to manipulate</param>
        /// <param name="manager">The signal type manager</param>
        public ReferencePropertiesPage( RereferencedSignalBridge bridge, ISignalTypeManager manager )
        {
            InitializeComponent();
            this.Title = Strings.RereferenceProperties;
            this.Description = Strings.RereferenceDescription;
            _bridge = bridge;
            _manager = manager;
        }

        /// <summary>
        /// The caption
        /// </summary>
        public override string Text
        {
            get
            {
                return Title;
            }
        }

        /// <summary>
        /// Gets an indication the controls yare linked to are valid
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return _isValid;
            }
        }

        /// <summary>
        /// Prepare the UI controls
        /// </summary>
        public override void OnSetActive()
        {
            // For a Destination bridge the captions read as leave-blank prompts; any other bridge
            // type gets the plain type and label captions.
            if ( _bridge.Type == RereferencedSignalBridge.RereferenceType.Destination )
            {
                _signalTypeLabel.Text= Strings.SignalTypeLeaveBlank;
                _signalLabelLabel.Text = Strings.SignalLabelLeaveBlank;
            }
            else
            {
                _signalTypeLabel.Text = Strings.Signal_Type + ":";
                _signalLabelLabel.Text = Strings.SignalLabel;
            }

            // A null type leaves the text box unchanged, so it still shows whatever it held
            // before.
            if ( _bridge.SignalType != null )
            {
                this._signalTypeTextBox.Text = _bridge.SignalType.ToString();
            }
            _signalLabelTextBox.Text = _bridge.Label;

            // Sets validity and raises the status event so the hosting dialog re-checks whether it
            // can apply.
            UpdateValidity();
        }

        /// <summary>
        /// Apply settings changed
        /// </summary>
        public override void OnKillActive()
        {
            try
            {
                // Empty text leaves the bridge's type as it was. If Parse throws, the exception is
                // swallowed and the bridge also keeps its previous type.
                if ( !string.IsNullOrEmpty( _signalTypeTextBox.Text ) )
                {
                    _bridge.SignalType = SignalType.Parse( _signalTypeTextBox.Text );
                }
            }
            catch { }
            // The label is copied even when the type could not be parsed, and an empty label is
            // stored as empty.
            _bridge.Label = _signalLabelTextBox.Text;
        }

        /// <summary>
        /// Sets the actual values
        /// </summary>
        public override void OnApply()
        {
            // Evaluates the bridge's RereferencedSignal getter and discards the result.
            _ = _bridge.RereferencedSignal;
        }

        /// <summary>
        /// Cancel operation
        /// </summary>
        public override void OnCancel()
        {
        }

        private void ReferencePropertiesPage_Load( object sender, EventArgs e )
        {
        }

        private void _createSignalTypeButton_Click( object sender, EventArgs e )
        {
            using ( NewSignalType newSignalTypeDialog = new NewSignalType( _manager ) )
            {
                // Passes the current text to the dialog as a parsed type, so its SignalType
                // property starts with a value.
                if ( !string.IsNullOrEmpty( _signalTypeTextBox.Text ) )
                {
                    newSignalTypeDialog.SignalType = SignalType.Parse( _signalTypeTextBox.Text );
                }

                if ( newSignalTypeDialog.ShowDialog( this ) == DialogResult.OK )
                {
                    // The dialog enables OK only when it has a full or main type to build from, so
                    // after OK its property holds what the manager's CreateType returned.
                    _bridge.SignalType = newSignalTypeDialog.SignalType;
                    _signalTypeTextBox.Text = _bridge.SignalType.ToString();
                }
            }
        }

        private void _signalTypeTextBox_TextChanged( object sender, EventArgs e )
        {
        }

        private void UpdateValidity()
        {
            // Validity is set to true unconditionally; RaiseStatusChanged still fires so listeners
            // refresh their state.
            _isValid = true;
            RaiseStatusChanged();
        }

    }
}
