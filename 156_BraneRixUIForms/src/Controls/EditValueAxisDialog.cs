/*
 * Lets the user retype a value axis' bounds. The constructor copies the axis' current Low and High
 * into two text boxes, formatted in the current culture, and wires OK to OnOk. Cancel closes
 * through its own DialogResult. OnOk parses both boxes in the same culture, and the axis is
 * changed only when both parse and low is below high.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// The small dialog GraphBase opens on a double-click on an axis: the axis' low and high
    /// value (in its unit). OK sets them on the axis with SetLowHigh; a field that is not a
    /// number, or low not below high, keeps the dialog open.
    /// </summary>
    public class EditValueAxisDialog : Form
    {
        private readonly ValueAxis _axis;
        private readonly TextBox _lowTextBox = new TextBox { Width = 90 };
        private readonly TextBox _highTextBox = new TextBox { Width = 90 };

        public EditValueAxisDialog(ValueAxis axis, string unit)
        {
            _axis = axis;
            Text = string.IsNullOrEmpty(unit) ? "Axis" : "Axis (" + unit + ")";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.Manual;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            _lowTextBox.Text = axis.Low.ToString(CultureInfo.CurrentCulture);
            _highTextBox.Text = axis.High.ToString(CultureInfo.CurrentCulture);
            // OK starts with DialogResult None, so a click does not close the form by itself. Only
            // OnOk sets OK, after the values pass.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.None };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += OnOk;

            // With two columns, each label and its box fill one row, and OK and Cancel share the
            // last row.
            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            table.Controls.Add(new Label { Text = "Low", AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(_lowTextBox);
            table.Controls.Add(new Label { Text = "High", AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(_highTextBox);
            table.Controls.Add(ok);
            table.Controls.Add(cancel);
            Controls.Add(table);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void OnOk(object sender, EventArgs e)
        {
            // Writing !(low < high) also refuses NaN, since every comparison with NaN is false.
            // Equal values such as 5 and 5 are refused too, so the dialog stays open.
            if (!double.TryParse(_lowTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double low) ||
                !double.TryParse(_highTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double high) ||
                !(low < high))
            {
                return;
            }
            _axis.SetLowHigh(low, high);
            DialogResult = DialogResult.OK;
        }
    }
}
