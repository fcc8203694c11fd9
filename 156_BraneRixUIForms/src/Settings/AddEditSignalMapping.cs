// Written from its callers in MappingEditor and its marker twin AddEditMarkerMapping:
// the signal-mapping dialog came in no part. It edits the source label, the new signal type, the new
// label and, where the file format supports unit mapping, the unit of one signal MappingItem.
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Edits one signal mapping held in a MappingInfo. On Load, the mapping's source type,
    /// destination type, label and unit are copied into four text boxes, and their suggestion lists
    /// are filled. The OK click writes the boxes back into the same object and flags it changed;
    /// Cancel leaves it untouched. InitializeComponent wires Load before the constructor stores its
    /// arguments, which works because Load fires only when the form is shown. With a null workspace
    /// or info, nothing is loaded or written.
    /// </summary>
    public class AddEditSignalMapping : Form
    {
        private readonly MappingInfo _info;
        private readonly IWorkspace _workspace;
        /// <summary>
        /// True makes the original-label box read-only, so an edited mapping keeps its source.
        /// </summary>
        private readonly bool _editMode;
        /// <summary>
        /// When false, the unit box is disabled and OK leaves Mapping.Unit as it was.
        /// </summary>
        private readonly bool _unitSupported;

        private TextBox _originalTypeTextBox;
        private TextBox _newTypeTextBox;
        private TextBox _newLabelTextBox;
        private TextBox _unitTextBox;
        private Button _okButton;
        private Button _cancelButton;

        /// <summary>
        /// The info object is changed in place when OK is clicked. editMode fixes the source type;
        /// unitSupported shows the unit field (the selected file format maps units).
        /// </summary>
        internal AddEditSignalMapping(IWorkspace workspace, MappingInfo info, bool editMode, bool unitSupported)
        {
            InitializeComponent();

            _workspace = workspace;
            _info = info;
            _editMode = editMode;
            _unitSupported = unitSupported;
        }

        private void UpdateControls()
        {
            // OK needs both types to be filled in, as in the marker mapping dialog.
            _okButton.Enabled = !String.IsNullOrEmpty(_newTypeTextBox.Text) && !String.IsNullOrEmpty(_originalTypeTextBox.Text);
        }

        private void AddEditSignalMapping_Load(object sender, EventArgs e)
        {
            if (_workspace != null && _info != null)
            {
                _originalTypeTextBox.ReadOnly = _editMode;
                _originalTypeTextBox.Text = _info.Mapping.SourceType;
                _newTypeTextBox.Text = _info.Mapping.DestinationType;
                _newLabelTextBox.Text = _info.Mapping.Label;
                _unitTextBox.Text = _info.Mapping.Unit;
                _unitTextBox.Enabled = _unitSupported;

                // Source suggestions are the labels of the signals in the loaded recording; with
                // no recording loaded, the box takes free text only.
                if (_originalTypeTextBox.Enabled && _workspace.IsLoaded)
                {
                    foreach (ISignal signal in _workspace.Recording.Signals)
                    {
                        _originalTypeTextBox.AutoCompleteCustomSource.Add(signal.Info.Label);
                    }
                }

                // The new-type box suggests each FullType the application knows, whether or not a
                // recording is open.
                foreach (SignalType type in _workspace.Application.SignalTypes.Types)
                {
                    _newTypeTextBox.AutoCompleteCustomSource.Add(type.FullType);
                }

                // Setting Text to the empty string on an empty box raises no TextChanged, so for a
                // blank new mapping this call is what first disables OK.
                UpdateControls();
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            if (_info != null)
            {
                _info.Mapping.SourceType = _originalTypeTextBox.Text;
                _info.Mapping.DestinationType = _newTypeTextBox.Text;
                // The type is forced to Signal on every save, whatever the mapping held before.
                _info.Mapping.MappingType = MappingType.Signal;
                _info.Mapping.Label = _newLabelTextBox.Text;
                if (_unitSupported)
                {
                    _info.Mapping.Unit = _unitTextBox.Text;
                }
                _info.SetChanged();
            }
        }

        private TextBox AddField(TableLayoutPanel table, string label)
        {
            // Every box suggests from its own custom source; Load fills only the original-label
            // and new-type sources.
            TextBox box = new TextBox { Dock = DockStyle.Fill, AutoCompleteMode = AutoCompleteMode.Suggest, AutoCompleteSource = AutoCompleteSource.CustomSource };
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// The order of the AddField calls sets the row order of the two-column label/box table.
        /// </summary>
        private void InitializeComponent()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _originalTypeTextBox = AddField(table, "Original label:");
            _newTypeTextBox = AddField(table, "New type:");
            _newLabelTextBox = AddField(table, "New label:");
            _unitTextBox = AddField(table, "Unit:");
            _originalTypeTextBox.TextChanged += (s, e) => UpdateControls();
            _newTypeTextBox.TextChanged += (s, e) => UpdateControls();

            _okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            _okButton.Click += _okButton_Click;
            _cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, CausesValidation = false };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(_cancelButton);
            buttons.Controls.Add(_okButton);

            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            ClientSize = new System.Drawing.Size(360, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Signal Mapping";
            Load += AddEditSignalMapping_Load;
        }
    }
}
