/*
 * A modal dialog for editing one marker mapping held in a MappingInfo. On load it copies the
 * mapping's source and destination types into two text boxes. It fills their autocomplete lists
 * from the marker keys of the workspace's active scoring and from the application's event types.
 * On OK it writes both texts back, sets the mapping type to Marker with an empty label, and calls
 * SetChanged. The OK button is enabled only while both boxes hold text, and this is rechecked on
 * every text change.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public partial class AddEditMarkerMapping : Form
    {
        /// <summary>
        /// The mapping being edited; OK writes into its Mapping object, so the caller sees the new
        /// values through the same MappingInfo it passed in.
        /// </summary>
        private MappingInfo _info;
        private IWorkspace _workspace;
        /// <summary>
        /// When true, the original type box becomes read-only on load, so only the destination type
        /// can be changed.
        /// </summary>
        private bool _editMode;

        internal AddEditMarkerMapping(IWorkspace workspace, MappingInfo info, bool editMode)
        {
            InitializeComponent();

            this._workspace = workspace;
            this._info = info;
            this._editMode = editMode;
        }

        private void _newTypeTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            // Both texts must be non-empty; whitespace-only text counts as filled because
            // IsNullOrEmpty does not trim.
            _okButton.Enabled = !String.IsNullOrEmpty(_newTypeTextBox.Text) && !String.IsNullOrEmpty(_originalTypeTextBox.Text);
        }

        private void AddEditMapping_Load(object sender, EventArgs e)
        {
            // With a null workspace or info the boxes stay empty and no suggestions are loaded.
            if (_workspace != null && _info != null)
            {
                _originalTypeTextBox.ReadOnly = _editMode;
                _originalTypeTextBox.Text = _info.Mapping.SourceType;
                _newTypeTextBox.Text = _info.Mapping.DestinationType;

                // ReadOnly does not clear Enabled, so source suggestions are still loaded in edit
                // mode; marker keys are read only when the workspace reports IsLoaded.
                if (_originalTypeTextBox.Enabled && _workspace.IsLoaded)
                {
                    foreach (MarkerKey marker in _workspace.Recording.Scorings.Active.MarkerKeys)
                    {
                        _originalTypeTextBox.AutoCompleteCustomSource.Add(marker.Type.ToString());
                    }
                }

                foreach (IEventType type in _workspace.Application.Events.Types)
                {
                    _newTypeTextBox.AutoCompleteCustomSource.Add(type.Type.ToString());
                }

                // Setting Text raises TextChanged only when the value changes, so this explicit
                // call also covers a new mapping whose types start empty, leaving OK disabled.
                UpdateControls();
            }
        }

        private void _originalTypeTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            if (_info != null)
            {
                // The designer gives this button DialogResult.OK, so the dialog closes with OK
                // after these writes; with a null info nothing is written but the result is still
                // OK.
                _info.Mapping.SourceType = _originalTypeTextBox.Text;
                _info.Mapping.DestinationType = _newTypeTextBox.Text;
                _info.Mapping.MappingType = MappingType.Marker;
                _info.Mapping.Label = string.Empty;
                _info.SetChanged();
            }
        }
    }
}
