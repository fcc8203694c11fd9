/*
 * Edits the workspace epoch length as text: the box shows the current length in seconds with a
 * unit suffix, and ApplyValues parses it and stores it only when it lies between 2 and 300
 * seconds. Pressing Return applies the value at once, and the field is disabled when the workspace
 * has sleep scoring available.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.SignalSheets.Controls
{
    [System.ComponentModel.DesignTimeVisible(false)] 
    public partial class WorkspaceFormattingControl : UserControl
    {
        BaseSheetFormattingEditor _editor;
        public WorkspaceFormattingControl(BaseSheetFormattingEditor editor)
        {
            _editor = editor;
            InitializeComponent();
            UpdateUI();
            if (_editor.Sheet.Workspace.IsSleepScoringAvailable)
                _epochSizeTextBox.Enabled = false;

        }

        void UpdateUI()
        {
            _epochSizeTextBox.Text = _editor.Sheet.Workspace.EpochSize.TotalSeconds.ToString() + Lorvitor.CommonStrings.Strings.Unit_Second;
        }

        void OnEpochSizeTextChanged(object sender, EventArgs e)
        {
        }

        public void ApplyValues()
        {
            var workspace = _editor.Sheet.Workspace;
            var span = TimeSpanUtils.TextToTimeSpan(_epochSizeTextBox.Text);

            // Values outside the range, such as 1 or 600 seconds, are dropped silently and the
            // text is left as typed.
            if (span.TotalSeconds >= 2 && span.TotalSeconds <= 300)
                workspace.EpochSize = span;
        }

        void OnEditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                ApplyValues();
        }

        void OnEditKeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks the Return character as handled so the text box does not process it further;
            // KeyDown has already applied the value.
            if (e.KeyChar == '\r')
                e.Handled = true;
        }
    }
}
