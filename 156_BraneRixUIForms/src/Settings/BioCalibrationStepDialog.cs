// Written from its caller BioCalibrationPage: new BioCalibrationStepDialog(step, readOnly), ShowDialog,
// and the edited Step read back after OK); the dialog is in no part.
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Edits one bio-calibration step: the instruction, the expected result and the channels it is scored on
    /// (comma separated). It works on a copy; Step gives the edited copy after OK. Read-only shows the step
    /// without letting it be changed.
    /// </summary>
    public class BioCalibrationStepDialog : Form
    {
        private readonly TextBox _stepTextBox = new TextBox { Name = "_stepTextBox", Width = 320 };
        private readonly TextBox _resultTextBox = new TextBox { Name = "_resultTextBox", Width = 320 };
        private readonly TextBox _channelsTextBox = new TextBox { Name = "_channelsTextBox", Width = 320 };
        private readonly Button _okButton = new Button { Name = "_okButton", Text = Strings.OK, DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Name = "_cancelButton", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };

        public BioCalibrationStepDialog(BioCalibrationStep step, bool readOnly)
        {
            Step = step.Clone();
            Text = Strings.BioCalibration;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = "Step:", AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(_stepTextBox);
            layout.Controls.Add(new Label { Text = "Expected result:", AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(_resultTextBox);
            layout.Controls.Add(new Label { Text = Strings.Channels + ":", AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(_channelsTextBox);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(_cancelButton);
            buttons.Controls.Add(_okButton);
            layout.Controls.Add(buttons);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = _okButton;
            CancelButton = _cancelButton;

            _stepTextBox.Text = Step.Step;
            _resultTextBox.Text = Step.Result;
            _channelsTextBox.Text = string.Join(", ", Step.Channels);
            _stepTextBox.ReadOnly = _resultTextBox.ReadOnly = _channelsTextBox.ReadOnly = readOnly;
            _okButton.Enabled = !readOnly && !string.IsNullOrWhiteSpace(_stepTextBox.Text);
            if (!readOnly)
            {
                _stepTextBox.TextChanged += (s, e) => _okButton.Enabled = !string.IsNullOrWhiteSpace(_stepTextBox.Text);
            }
            _okButton.Click += OnOkClick;
        }

        /// <summary>The edited copy of the step (its ID kept).</summary>
        public BioCalibrationStep Step { get; }

        private void OnOkClick(object sender, EventArgs e)
        {
            Step.Step = _stepTextBox.Text.Trim();
            Step.Result = _resultTextBox.Text.Trim();
            Step.Channels = _channelsTextBox.Text.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToArray();
        }
    }
}
