// Written from its caller ParametersManagementControl, whose new / new-based-on / edit links
// open it): edits a custom parameter through EditParameter view model: its name, its category (one of the
// parameter categories or a new one) and its method with the method's arguments and conditions
// (ParametersEditControl). OK saves the parameter into the parameter set; a name that checkIfNameIsUnique refuses
// is not saved. Both OK and Cancel end in RequestClose, which the caller answers with Uninitialize and Close.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using Strings = Lorvitor.CommonStrings.Strings;
using MethodDescription = BraneRix.ParameterLibrary.Models.MethodDescription;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// The name box and category box write straight into the view model, so Initialize must run
    /// before either is edited, because both handlers dereference _vm.
    /// </summary>
    public class EditParameterDialog : Form
    {
        /// <summary>
        /// Created anew by each Initialize; its Save command both sets whether OK is enabled and
        /// stores the parameter.
        /// </summary>
        private EditParameter _vm;
        /// <summary>
        /// Called on OK with the name box text exactly as typed; a false result keeps the dialog
        /// open.
        /// </summary>
        private Func<string, bool> _checkIfNameIsUnique;
        private readonly Label _nameLabel = new Label { Location = new Point(12, 15), AutoSize = true };
        private readonly TextBox _nameTextBox = new TextBox { Location = new Point(110, 12), Width = 300, Name = "_nameTextBox" };
        private readonly Label _categoryLabel = new Label { Location = new Point(12, 44), AutoSize = true };
        private readonly ComboBox _categoryCombo = new ComboBox { Location = new Point(110, 41), Width = 300, Name = "_categoryCombo" };
        private readonly ParametersEditControl _editControl = new ParametersEditControl { Location = new Point(12, 72), Name = "_editControl" };
        private readonly Button _okButton = new Button { Name = "_okButton" };
        private readonly Button _cancelButton = new Button { Name = "_cancelButton" };
        private readonly ErrorProvider _errorProvider = new ErrorProvider();

        public event EventHandler RequestClose;

        public EditParameterDialog()
        {
            Text = Strings.EditField;
            _nameLabel.Text = Strings.Name;
            _categoryLabel.Text = BraneRix.CommonStrings.Strings.PropCategory;
            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;
            // The width is at least 422 and grows with the edit control. For example, a control
            // Right of 500 gives 512, which puts Cancel at x 425 and OK at 344; with the 75-pixel
            // default button width that leaves a 12-pixel right margin and a 6-pixel gap.
            ClientSize = new Size(Math.Max(_editControl.Right + 12, 422), _editControl.Bottom + 44);
            _cancelButton.Location = new Point(ClientSize.Width - 87, _editControl.Bottom + 12);
            _okButton.Location = new Point(_cancelButton.Left - 81, _cancelButton.Top);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            Controls.AddRange(new Control[] { _nameLabel, _nameTextBox, _categoryLabel, _categoryCombo, _editControl, _okButton, _cancelButton });
            AcceptButton = _okButton;
            _okButton.Click += OnOKClick;
            // No CancelButton is set, so closing after Cancel depends on the caller answering
            // RequestClose.
            _cancelButton.Click += (s, e) => { DialogResult = DialogResult.Cancel; RequestClose?.Invoke(this, EventArgs.Empty); };
            // Editing the name clears any earlier name-in-use error straight away.
            _nameTextBox.TextChanged += (s, e) => { _errorProvider.SetError(_nameTextBox, ""); _vm.ParameterVm.Name = _nameTextBox.Text; };
            _categoryCombo.TextChanged += (s, e) => _vm.ParameterVm.Category = _categoryCombo.Text;
        }

        public void Initialize(IEventManager eventManager, ISignalTypeManager signalTypeManager, IParameters parameters, IEnumerable<string> categories,
            CustomParameter parameter, Func<string, bool> checkIfNameIsUnique, bool inEditMode)
        {
            _checkIfNameIsUnique = checkIfNameIsUnique;
            _vm = new EditParameter();
            _vm.Initialize(eventManager, signalTypeManager, parameters, parameter, inEditMode);
            // Setting the text fires TextChanged, which writes the same name back into the view
            // model.
            _nameTextBox.Text = _vm.ParameterVm.Name;
            // Null and empty names are dropped, duplicates removed and the rest sorted, so {"B",
            // "", "A", "B"} gives A, B; a new category can still be typed in.
            _categoryCombo.Items.AddRange(categories.Where(c => !string.IsNullOrEmpty(c)).Distinct().OrderBy(c => c).ToArray<object>());
            _categoryCombo.Text = _vm.ParameterVm.Category;
            // A condition's text is shown as the method's description reader words it, with the method's arguments.
            _editControl.Initialize(_vm.ParameterVm, (text, arguments) => new MethodDescription(text,
                uid => arguments[uid] == null ? null : new BraneRix.ParameterLibrary.Models.MethodArgument(arguments[uid].FullUid, BraneRix.ParameterLibrary.Models.MethodArgument.ArgType.Any, arguments[uid].Values),
                defs => eventManager.GetFilterLabel(defs), group => signalTypeManager.GetSignalGroupLabel(group)).TextDescription);
            // The handler runs once by hand so that OK starts in the state Save reports, and from
            // then on follows CanExecuteChanged.
            _vm.Save.CanExecuteChanged += OnSaveCanExecuteChanged;
            OnSaveCanExecuteChanged(this, EventArgs.Empty);
        }

        public void Uninitialize()
        {
            // Detaches from the view model so the closed dialog stops being updated; it is only
            // valid after Initialize.
            _vm.Save.CanExecuteChanged -= OnSaveCanExecuteChanged;
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            // A refused name shows the error and returns before Save, so nothing is stored and no
            // close is requested.
            if (!_checkIfNameIsUnique(_nameTextBox.Text))
            {
                _errorProvider.SetError(_nameTextBox, Strings.NameIsAlreadyInUse);
                return;
            }
            _vm.Save.Execute(null);
            DialogResult = DialogResult.OK;
            RequestClose?.Invoke(this, EventArgs.Empty);
        }

        private void OnSaveCanExecuteChanged(object sender, EventArgs e)
        {
            _okButton.Enabled = _vm.Save.CanExecute(null);
        }
    }
}
