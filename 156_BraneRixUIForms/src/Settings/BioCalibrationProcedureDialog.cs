// Written from its caller BioCalibrationPage: new BioCalibrationProcedureDialog(procedure, the page's
// procedures, the page's steps, readOnly), ShowDialog, and the edited Procedure read back after OK); the dialog is
// in no part.
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Edits one bio-calibration procedure: its name and which of the steps it runs (checked, in the steps'
    /// order). OK is allowed only with a name no other procedure has. It works on a copy; Procedure gives the
    /// edited copy after OK, a new procedure getting a new ID. Read-only shows the procedure without letting it
    /// be changed.
    /// </summary>
    public class BioCalibrationProcedureDialog : Form
    {
        private readonly BioCalibrationProcedure[] _procedures;
        private readonly BioCalibrationProcedure _original;
        private readonly TextBox _nameTextBox = new TextBox { Name = "_nameTextBox", Width = 320 };
        private readonly CheckedListBox _stepsListBox = new CheckedListBox { Name = "_stepsListBox", Width = 320, Height = 180, CheckOnClick = true, DisplayMember = "Step" };
        private readonly Button _okButton = new Button { Name = "_okButton", Text = Strings.OK, DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Name = "_cancelButton", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
        private readonly bool _readOnly;

        public BioCalibrationProcedureDialog(BioCalibrationProcedure procedure, BioCalibrationProcedure[] procedures, BioCalibrationStep[] steps, bool readOnly)
        {
            _original = procedure;
            _procedures = procedures;
            _readOnly = readOnly;
            Procedure = procedure.Clone();
            Text = Strings.BioCalibration;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = Strings.Name + ":", AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(_nameTextBox);
            layout.Controls.Add(new Label { Text = "Steps:", AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top });
            layout.Controls.Add(_stepsListBox);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(_cancelButton);
            buttons.Controls.Add(_okButton);
            layout.Controls.Add(buttons);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = _okButton;
            CancelButton = _cancelButton;

            _nameTextBox.Text = Procedure.Name;
            foreach (var step in steps)
            {
                _stepsListBox.Items.Add(step, Procedure.StepIds.Contains(step.ID));
            }
            _nameTextBox.ReadOnly = readOnly;
            _stepsListBox.Enabled = !readOnly;
            _nameTextBox.TextChanged += (s, e) => UpdateOkButton();
            _okButton.Click += OnOkClick;
            UpdateOkButton();
        }

        /// <summary>The edited copy of the procedure.</summary>
        public BioCalibrationProcedure Procedure { get; }

        private void UpdateOkButton()
        {
            var name = _nameTextBox.Text.Trim();
            _okButton.Enabled = !_readOnly && name.Length > 0
                && !_procedures.Any(p => !ReferenceEquals(p, _original) && string.Equals(p.Name, name, StringComparison.CurrentCultureIgnoreCase));
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            Procedure.Name = _nameTextBox.Text.Trim();
            Procedure.StepIds = _stepsListBox.CheckedItems.Cast<BioCalibrationStep>().Select(s => s.ID).ToArray();
            if (string.IsNullOrEmpty(Procedure.ID))
            {
                Procedure.ID = Guid.NewGuid().ToString();
            }
        }
    }
}
