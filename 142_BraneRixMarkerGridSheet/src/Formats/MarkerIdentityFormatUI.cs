// Written from its callers: SignalGridIdentityEditorUI (the identity format's editor page), for MarkerIdentityFormat.
using System.ComponentModel;
using System.IO;
using System;
using System.Windows.Forms;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// The control interface for column identity editing
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class MarkerIdentityFormatUI : UserControl
    {
        /// <summary>
        /// The editor
        /// </summary>
        private MarkerIdentityFormatEditor _editor;

        /// <summary>
        /// Has loaded
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerIdentityFormatUI" />
        /// class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public MarkerIdentityFormatUI(MarkerIdentityFormatEditor editor)
        {
            InitializeComponent();
            _editor = editor;
        }

        /// <summary>
        /// Handles the Load event of the MarkerIdentityFormatUI control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SignalGridIdentityEditorUI_Load(object sender, EventArgs e)
        {
            // Set after the boxes are filled, so ApplyChanges before Load cannot push empty text
            // into the format.
            UpdateProperties();
            _hasLoaded = true;
        }

        /// <summary>
        /// Updates the properties.
        /// </summary>
        private void UpdateProperties()
        {
            // Read-only fields are disabled. ApplyChanges writes only enabled boxes, so read-only
            // values are never overwritten.
            _identifierTextBox.Enabled = !_editor.MarkerIdentityFormat.IdentifierReadOnly;
            _labelTextBox.Enabled = !_editor.MarkerIdentityFormat.LabelReadOnly;
            _unitTextBox.Enabled = !_editor.MarkerIdentityFormat.UnitReadOnly;

            _unitTextBox.Text = _editor.MarkerIdentityFormat.Unit;
            _labelTextBox.Text = _editor.MarkerIdentityFormat.Label;
            _identifierTextBox.Text = _editor.MarkerIdentityFormat.Identifier;
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        public void UpdateUI()
        {
            // Reloads from the format and drops any edits not yet applied.
            UpdateProperties();
        }

        /// <summary>
        /// Applies the changes.
        /// </summary>
        public void ApplyChanges()
        {
            if (_hasLoaded)
            {
                if (_identifierTextBox.Enabled)
                {
                    _editor.MarkerIdentityFormat.Identifier = _identifierTextBox.Text;
                }

                if (_labelTextBox.Enabled)
                {
                    _editor.MarkerIdentityFormat.Label = _labelTextBox.Text;
                }

                if (_unitTextBox.Enabled)
                {
                    _editor.MarkerIdentityFormat.Unit = _unitTextBox.Text;
                }

                // Raised once after all three fields, even when none of them was writable.
                _editor.MarkerIdentityFormat.RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Handles the Validating event of the _identifierTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void _identifierTextBox_Validating(object sender, CancelEventArgs e)
        {
            // The identifier may not contain characters that are invalid in a file name.
            // Cancelling keeps focus in the box until it is corrected.
            if (_identifierTextBox.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                _errorProvider.SetError(_identifierTextBox, BraneRix.MarkerGridSheet.Resources.Strings.InvalidCharacters);
                e.Cancel = true;
            }
            else
            {
                // Clears every error on this provider. Only the identifier box uses it.
                _errorProvider.Clear();
            }
        }
    }
}
