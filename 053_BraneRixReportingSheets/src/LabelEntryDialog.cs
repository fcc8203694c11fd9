/*
 * Edits one labelled number: the constructor seeds the boxes and the Label and Value properties
 * from its arguments, and the OK click copies the boxes back only once the number parses, so
 * Cancel or closing returns the values passed in.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// The signal view editor's dialog for one labelled reference value (written from its caller): a label
    /// and a number, handed back through Label and Value when OK is pressed with a valid number.
    /// </summary>
    internal class LabelEntryDialog : Form
    {
        private readonly TextBox _labelTextBox = new TextBox { Name = "_labelTextBox", Dock = DockStyle.Top };
        private readonly TextBox _valueTextBox = new TextBox { Name = "_valueTextBox", Dock = DockStyle.Top };
        private readonly ErrorProvider _errorProvider = new ErrorProvider();

        public LabelEntryDialog(string label, double value)
        {
            Text = Strings.Label;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 90);
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            var ok = new Button { Name = "_okButton", Text = Strings.OK, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                double parsed;
                // Float with the current culture: under a culture whose decimal separator is a
                // comma, "2,5e1" parses to 25, while group separators make the parse fail.
                if (!double.TryParse(_valueTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
                {
                    _errorProvider.SetError(_valueTextBox, Strings.InvalidValue);
                    // Setting None overrides the OK button's DialogResult, so the form stays open
                    // with the error shown.
                    DialogResult = DialogResult.None;
                    return;
                }
                Value = parsed;
                Label = _labelTextBox.Text;
            };
            var cancel = new Button { Name = "_cancelButton", Text = Strings.Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            // Docked controls lay out from the end of this array, so the label box sits above the
            // value box and OK above Cancel.
            Controls.AddRange(new Control[] { _valueTextBox, _labelTextBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            Label = label;
            Value = value;
            _labelTextBox.Text = label;
            // Formatting in the current culture lets the same text parse back when OK is pressed.
            _valueTextBox.Text = value.ToString(CultureInfo.CurrentCulture);
        }

        public new string Label { get; private set; }

        public double Value { get; private set; }
    }
}
