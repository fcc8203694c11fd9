// Written from its caller ParametersEditControl, which opens it for a method's duration, value
// and positive-value arguments): asks for one value; OK follows the view model's OK command, which also validates
// and converts the typed text.
using System;
using System.Drawing;
using System.Windows.Forms;
using Strings = Lorvitor.CommonStrings.Strings;
using ValueSelection = BraneRix.ComponentModel.ViewModels.ValueSelection;

namespace BraneRix.UI.Forms.Dialogs
{
    public class ValueSelectionDialog : Form
    {
        private ValueSelection _vm;
        private readonly Label _selectionLabel = new Label { Location = new Point(12, 15), AutoSize = true };
        private readonly TextBox _valueTextBox = new TextBox { Location = new Point(12, 35), Width = 260, Name = "_valueTextBox" };
        private readonly Button _okButton = new Button { Location = new Point(116, 70), Name = "_okButton" };
        private readonly Button _cancelButton = new Button { Location = new Point(197, 70), DialogResult = DialogResult.Cancel, Name = "_cancelButton" };

        public ValueSelectionDialog()
        {
            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;
            ClientSize = new Size(284, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            Controls.AddRange(new Control[] { _selectionLabel, _valueTextBox, _okButton, _cancelButton });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _okButton.Click += (s, e) => _vm.OK.Execute(null);
            _cancelButton.Click += (s, e) => _vm.Cancel.Execute(null);
            _valueTextBox.TextChanged += OnValueTextChanged;
        }

        /// <summary>The box starts with the current value; text that the validator refuses leaves the value unchanged.</summary>
        public void Initialize(ValueSelection vm, string title, string selection)
        {
            _vm = vm;
            Text = title;
            _selectionLabel.Text = selection;
            _valueTextBox.Text = Convert.ToString(_vm.Value);
            _vm.OK.CanExecuteChanged += OnOKCanExecuteChanged;
            OnOKCanExecuteChanged(this, EventArgs.Empty);
        }

        internal void Uninitialize()
        {
            _vm.OK.CanExecuteChanged -= OnOKCanExecuteChanged;
        }

        private void OnValueTextChanged(object sender, EventArgs e)
        {
            if (_vm != null && _vm.InputValidator(_valueTextBox.Text))
                _vm.Value = _vm.InputConverter(_valueTextBox.Text);
        }

        private void OnOKCanExecuteChanged(object sender, EventArgs e)
        {
            _okButton.Enabled = _vm.OK.CanExecute(null);
        }
    }
}
