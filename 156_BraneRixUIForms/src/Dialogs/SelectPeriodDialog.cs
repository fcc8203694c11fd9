// Written from its caller ParametersEditControl, which opens it for a method's named-period
// argument): hosts SelectPeriodControl over the view model; OK follows the view model's OK command.
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using Strings = Lorvitor.CommonStrings.Strings;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// Initialize must be called before the dialog is shown, because both button handlers go
    /// through _vm, which stays null until then. Uninitialize undoes the subscription that
    /// Initialize makes.
    /// </summary>
    public class SelectPeriodDialog : Form
    {
        private SelectPeriod _vm;
        private readonly SelectPeriodControl _selectPeriodControl = new SelectPeriodControl { Location = new Point(0, 0), Name = "_selectPeriodControl" };
        private readonly Button _okButton = new Button { Name = "_okButton" };
        private readonly Button _cancelButton = new Button { DialogResult = DialogResult.Cancel, Name = "_cancelButton" };

        public SelectPeriodDialog()
        {
            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;
            // The dialog keeps the control's width but is at least 180 px wide, and adds 40 px
            // below the control for the buttons. For example, a 300×200 control gives a 300×240
            // client area, with Cancel at (213, 208) and OK at (132, 208).
            ClientSize = new Size(Math.Max(_selectPeriodControl.Width, 180), _selectPeriodControl.Height + 40);
            _cancelButton.Location = new Point(ClientSize.Width - 87, _selectPeriodControl.Bottom + 8);
            _okButton.Location = new Point(_cancelButton.Left - 81, _cancelButton.Top);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            Controls.AddRange(new Control[] { _selectPeriodControl, _okButton, _cancelButton });
            // Enter clicks OK. OK has no DialogResult, so clicking it does not close the form by
            // itself; Cancel's DialogResult does.
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _okButton.Click += (s, e) => _vm.OK.Execute(null);
            _cancelButton.Click += (s, e) => _vm.Cancel.Execute(null);
        }

        internal void Initialize(SelectPeriod vm)
        {
            _vm = vm;
            _selectPeriodControl.Initialize(vm);
            _vm.OK.CanExecuteChanged += OnOKCanExecuteChanged;
            // This runs once right away so that OK's enabled state matches the command before any
            // change is raised.
            OnOKCanExecuteChanged(this, EventArgs.Empty);
        }

        internal void Uninitialize()
        {
            // Unsubscribing stops the command's event from holding a reference to this dialog. It
            // must be given the same view model that Initialize received.
            _vm.OK.CanExecuteChanged -= OnOKCanExecuteChanged;
            _selectPeriodControl.Uninitialize();
        }

        private void OnOKCanExecuteChanged(object sender, EventArgs e)
        {
            _okButton.Enabled = _vm.OK.CanExecute(null);
        }
    }
}
