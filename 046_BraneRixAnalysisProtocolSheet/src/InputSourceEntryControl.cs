/*
 * Edits one InputSourceDescription in place. On Load, it fills the signal-type and signal-group
 * lists from the workspace and copies the description's values into the controls. While it does
 * so, _isLoading holds back change notifications. After that, each handler writes its edit back
 * into the description and calls UpdateStatus, which asks the owning task control to raise its
 * DataSourceChanged event. The description, workspace and task control are supplied by the caller
 * and are never replaced.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.AnalysisProtocolSheet
{
    [DesignTimeVisible(false)]
    public partial class InputSourceEntryControl : UserControl
    {
        private readonly IWorkspace _workspace;
        private readonly InputSourceDescription _description;
        private readonly ITaskControl _taskControl;
        /// <summary>
        /// True only while Load copies values into the controls, so the change events those
        /// assignments fire do not send notifications.
        /// </summary>
        private bool _isLoading;

        private InputSourceEntryControl()
        {
            InitializeComponent();

            // The artifact and invalid-data boxes are hidden, but Load still sets them and their
            // handler still rebuilds Constraints.
            _removeArtifactsCheckBox.Visible = false;
            _removeInvalidDataSectionsCheckBox.Visible = false;
        }

        public InputSourceEntryControl(IWorkspace workspace, InputSourceDescription description, ITaskControl taskControl)
            : this()
        {
            _workspace = workspace;
            _description = description;
            _taskControl = taskControl;

            //initialize the smart resize form group
            groupBox1.AutoSize = true;
            groupBox2.AutoSize = true;
        }

        private void InputSourceEntryControl_Load(object sender, EventArgs e)
        {
            _isLoading = true;
            // With no workspace or description, Load leaves every control at its designer
            // defaults.
            if (_workspace != null && _description != null)
            {
                if (!string.IsNullOrEmpty(_description.Description))
                {
                    _nameLabel.Text = string.Format("{0} ({1})", _description.Label, _description.Description);
                }
                else
                {
                    _nameLabel.Text = _description.Label;
                }

                foreach (var signalType in _workspace.Application.SignalTypes.Types)
                    _signalTypeComboBox.Items.Add(signalType);

                foreach (var signalGroup in _workspace.Application.SignalTypes.Groups)
                    _signalGroupComboBox.Items.Add(signalGroup);

                // The combo shows the group's Label when the workspace knows the stored group,
                // otherwise the stored text. The Validating handler writes the group's Name back,
                // not its Label.
                var signalGroupObject = _workspace.Application.SignalTypes.Groups.Find(_description.Group);
                _signalGroupComboBox.Text = signalGroupObject == null ? _description.Group : signalGroupObject.Label;
                _signalTypeComboBox.Text = _description.Type;

                _manualInputSelectionCheckBox.Checked = _description.ManualInputSelection;
                _enableSamplingRateFilterCheckBox.Checked = _description.EnableSamplingRateFilter;
                // NaN in the description means an empty box; the Validating handlers map an empty
                // box back to NaN.
                _lowHzFilterTextBox.Text = double.IsNaN(_description.LowSamplingRate) ? string.Empty : _description.LowSamplingRate.ToString(CultureInfo.CurrentCulture);
                _highHzFilterTextBox.Text = double.IsNaN(_description.HighSamplingRate) ? string.Empty : _description.HighSamplingRate.ToString(CultureInfo.CurrentCulture);
                _removeArtifactsCheckBox.Checked = (_description.Constraints & SessionConstraints.Artifact) == SessionConstraints.Artifact;
                _removeInvalidDataSectionsCheckBox.Checked = (_description.Constraints & SessionConstraints.InvalidData) == SessionConstraints.InvalidData;

                //if this source is mandatory, don't allow it to be disabled
                if (_description.RequiredInput)
                {
                    _useInputSourceCheckBox.Visible = false;
                    // The control shrinks by the hidden checkbox's height so the host's summed
                    // heights leave no gap.
                    Height = Height - _useInputSourceCheckBox.Size.Height;
                }
                else
                {
                    _useInputSourceCheckBox.Visible = true;
                    _useInputSourceCheckBox.Checked = _description.UseInput;
                }

                // Enables or disables both group boxes from UseInput; for required inputs UseInput
                // is left as stored.
                UpdateGroupStatus();
            }

            _isLoading = false;
        }

        private void _signalGroupComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (_signalGroupComboBox.SelectedItem != null)
            {
                var signalGroup = _signalGroupComboBox.SelectedItem as ISignalGroup;
                // Falls back to the typed text when the selected item is not an ISignalGroup.
                _description.Group = signalGroup == null ? _signalGroupComboBox.Text : signalGroup.Name;
            }
            else
            {
                _description.Group = _signalGroupComboBox.Text;
            }

            UpdateStatus();
        }

        private void _signalTypeComboBox_Validating(object sender, CancelEventArgs e)
        {
            _description.Type = _signalTypeComboBox.Text;

            UpdateStatus();
        }

        private void _enableSamplingRateFilterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _lowHzFilterTextBox.Enabled = _enableSamplingRateFilterCheckBox.Checked;
            _highHzFilterTextBox.Enabled = _enableSamplingRateFilterCheckBox.Checked;

            _description.EnableSamplingRateFilter = _enableSamplingRateFilterCheckBox.Checked;
            UpdateStatus();
        }

        private void _lowHzFilterTextBox_Validating(object sender, CancelEventArgs e)
        {
            double lowRate;
            // Text that does not parse cancels validation, for example "abc", which leaves focus
            // in the box and the description unchanged; an empty box stores NaN.
            if (!string.IsNullOrEmpty(_lowHzFilterTextBox.Text) && !double.TryParse(_lowHzFilterTextBox.Text, out lowRate))
            {
                e.Cancel = true;
                return;
            }
            _description.LowSamplingRate = !string.IsNullOrEmpty(_lowHzFilterTextBox.Text) ? double.Parse(_lowHzFilterTextBox.Text) : double.NaN;
            UpdateStatus();
        }

        private void _highHzFilterTextBox_Validating(object sender, CancelEventArgs e)
        {
           double highRate;
           if (!string.IsNullOrEmpty(_highHzFilterTextBox.Text) && !double.TryParse(_highHzFilterTextBox.Text, out highRate))
           {
               e.Cancel = true;
               return;
           }
           _description.HighSamplingRate = !string.IsNullOrEmpty(_highHzFilterTextBox.Text) ? double.Parse(_highHzFilterTextBox.Text) : double.NaN;
           UpdateStatus();
        }

        private void UpdateSessionStateStatus(object sender, EventArgs e)
        {
            // Rebuilds Constraints from the two checkboxes alone; with both checked the result is
            // Artifact combined with InvalidData, and with neither it is None.
            var constraints = SessionConstraints.None;
            if(_removeArtifactsCheckBox.Checked) constraints |= SessionConstraints.Artifact;
            if (_removeInvalidDataSectionsCheckBox.Checked) constraints |= SessionConstraints.InvalidData;

            _description.Constraints = constraints;
            
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            // Dont Update status if the OnLoad method is in progress
            if (_taskControl != null && !_isLoading)
            {
                _taskControl.RaiseDataSourceChangedEvent();
            }
        }

        /// <summary>
        /// Writes UseInput first, because UpdateGroupStatus reads it from the description rather
        /// than from the checkbox.
        /// </summary>
        private void _useInputSourceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _description.UseInput = _useInputSourceCheckBox.Checked;
            UpdateGroupStatus();
            UpdateStatus();
        }

        private void UpdateGroupStatus()
        {
            groupBox1.Enabled = _description.UseInput;
            groupBox2.Enabled = _description.UseInput;
        }

        private void _manualInputSelectionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Manual selection disables the signal table and the filter options; the rate boxes
            // need both manual selection off and the filter checkbox on.
            var enabled = !_manualInputSelectionCheckBox.Checked;
            tableLayoutPanel1.Enabled = enabled;
            _enableSamplingRateFilterCheckBox.Enabled = enabled;
            _lowHzFilterTextBox.Enabled = enabled && _enableSamplingRateFilterCheckBox.Checked;
            _highHzFilterTextBox.Enabled = enabled && _enableSamplingRateFilterCheckBox.Checked;
            _removeArtifactsCheckBox.Enabled = enabled;
            _removeInvalidDataSectionsCheckBox.Enabled = enabled;

            _description.ManualInputSelection = _manualInputSelectionCheckBox.Checked;
            UpdateStatus();
        }

        /// <summary>
        /// Bottom edge of the second group box plus a 5-pixel margin.
        /// </summary>
        public int BottomLocation { get { return groupBox2.Location.Y + groupBox2.Height + 5; } }

        /// <summary>
        /// Fires on list selection and on every keystroke in the rate boxes, so the listing and the
        /// change notification happen before Validating has copied the new value into the
        /// description.
        /// </summary>
        private void OnImmedateUpdate(object sender, EventArgs e)
        {
            UpdateSignalTypeListing();
            UpdateStatus();
        }

        private void UpdateSignalTypeListing()
        {
            var signalGroup = _signalGroupComboBox.SelectedItem as ISignalGroup;

            if (signalGroup == null)
                return;

            // Numbers the group's signal types one per line, for example "1. A" and "2. B" on
            // separate lines. DefaultIfEmpty gives an empty group an empty string instead of
            // letting Aggregate throw on no elements.
            _signalTypeList.Text = signalGroup
                .Select((signalType, index) => string.Format("{0}. {1}", index + 1, signalType.ToString()))
                .DefaultIfEmpty(string.Empty)
                .Aggregate((current, next) => current + "\n" + next);
        }

        private void _signalTypeComboBox_TextChanged(object sender, EventArgs e)
        {
            // The group combo and its type listing are usable only while the signal-type text is
            // empty.
            _signalGroupComboBox.Enabled = string.IsNullOrEmpty(_signalTypeComboBox.Text);
            _signalTypeList.Visible = string.IsNullOrEmpty(_signalTypeComboBox.Text);
        }
    }
}
