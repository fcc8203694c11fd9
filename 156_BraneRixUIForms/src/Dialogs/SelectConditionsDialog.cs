// Written from its caller ParametersEditControl, which opens it for a method's conditions: hosts
// ParametersConditionsControl over the view model; OK follows the view model's OK command.
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using SelectConditions = BraneRix.ComponentModel.ViewModels.SelectConditions;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// The view model comes in through Initialize and must be detached with Uninitialize; the
    /// buttons only forward to its commands.
    /// </summary>
    public class SelectConditionsDialog : Form
    {
        private SelectConditions _vm;
        private readonly ParametersConditionsControl _conditionsControl = new ParametersConditionsControl { Location = new Point(0, 0), Name = "_conditionsControl" };
        private readonly Button _okButton = new Button { Name = "_okButton" };
        private readonly Button _cancelButton = new Button { DialogResult = DialogResult.Cancel, Name = "_cancelButton" };

        public SelectConditionsDialog()
        {
            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;
            // The size follows the conditions control, at least 180 wide and 40 taller. For
            // example, a 400 by 300 control gives 400 by 340, with Cancel at (313, 308) and OK at
            // (232, 308).
            ClientSize = new Size(Math.Max(_conditionsControl.Width, 180), _conditionsControl.Height + 40);
            _cancelButton.Location = new Point(ClientSize.Width - 87, _conditionsControl.Bottom + 8);
            _okButton.Location = new Point(_cancelButton.Left - 81, _cancelButton.Top);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            Controls.AddRange(new Control[] { _conditionsControl, _okButton, _cancelButton });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            // The OK button has no DialogResult, so a click runs the command and leaves closing to
            // whoever handles it; a Cancel click runs its command and also closes the dialog with
            // Cancel.
            _okButton.Click += (s, e) => _vm.Ok.Execute(null);
            _cancelButton.Click += (s, e) => _vm.Cancel.Execute(null);
        }

        internal void Initialize(SelectConditions vm)
        {
            _vm = vm;
            _conditionsControl.Initialize(vm);
            _vm.Ok.CanExecuteChanged += OnOKCanExecuteChanged;
            // Sets the first enabled state of OK, which afterwards follows CanExecuteChanged.
            OnOKCanExecuteChanged(this, EventArgs.Empty);
        }

        internal void Uninitialize()
        {
            _vm.Ok.CanExecuteChanged -= OnOKCanExecuteChanged;
        }

        private void OnOKCanExecuteChanged(object sender, EventArgs e)
        {
            _okButton.Enabled = _vm.Ok.CanExecute(null);
        }
    }
}
