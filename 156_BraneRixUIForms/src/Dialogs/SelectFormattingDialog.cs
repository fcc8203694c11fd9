/*
 * Binds a drop-down of method formats to a SelectFormatting view model. The combo is filled from
 * AvailableFormats and preselects the item whose Uid equals ActiveFormat. Each selection change
 * writes the chosen Uid back to the view model. The OK button mirrors Ok.CanExecute, refreshed
 * whenever the command raises RequerySuggested, and clicking it runs Ok.Execute. Callers pair
 * Initialize with Uninitialize to detach from the command.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ParameterLibrary.Models;
using SelectFormatting = BraneRix.ComponentModel.ViewModels.SelectFormatting;

namespace BraneRix.UI.Forms.Dialogs
{
    public class SelectFormattingDialog : Form
    {
        private SelectFormatting _vm;
        private IContainer components;
        private Button _okButton;
        private Button _cancelButton;
        private ComboBox _formatCombo;

        public SelectFormattingDialog()
        {
            InitializeComponent();
        }

        internal void Initialize(SelectFormatting vm)
        {
            foreach (MethodFormat item in vm.AvailableFormats)
            {
                _formatCombo.Items.Add(item);
            }
            if (!string.IsNullOrEmpty(vm.ActiveFormat))
            {
                var match = _formatCombo.Items.Cast<MethodFormat>().FirstOrDefault(item => item.Uid == vm.ActiveFormat);
                if (match != null)
                {
                    _formatCombo.SelectedItem = match;
                }
            }
            _vm = vm;
            _vm.Ok.RequerySuggested += OnOkRequerySuggested;
            // Attached only after the preselection above, so matching ActiveFormat does not write
            // it straight back to the view model.
            _formatCombo.SelectedIndexChanged += OnSelectedIndexChanged;
            // With no match, or no ActiveFormat, the first item is chosen. This fires the handler
            // and sets ActiveFormat to that item's Uid.
            if(_formatCombo.SelectedItem == null && _formatCombo.Items.Count > 0)
            {
                _formatCombo.SelectedIndex = 0;
            }
            // Runs after any ActiveFormat change above, so the initial button state reflects the
            // final selection.
            UpdateButtonState();
        }

        internal void Uninitialize()
        {
            _vm.Ok.RequerySuggested -= OnOkRequerySuggested;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            MethodFormat selected = (MethodFormat)_formatCombo.SelectedItem;
            _vm.ActiveFormat = selected.Uid;
        }

        private void OnOkRequerySuggested(object sender, EventArgs e)
        {
            UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            _okButton.Enabled = _vm.Ok.CanExecute();
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            _vm.Ok.Execute();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectFormattingDialog));
            _okButton = new Button();
            _cancelButton = new Button();
            _formatCombo = new ComboBox();
            SuspendLayout();
            // 
            // _okButton
            // 
            resources.ApplyResources(_okButton, "_okButton");
            _okButton.Name = "_okButton";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += new EventHandler(OnOkClicked);
            // 
            // _cancelButton
            // 
            _cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _formatCombo
            // 
            _formatCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _formatCombo.FormattingEnabled = true;
            resources.ApplyResources(_formatCombo, "_formatCombo");
            _formatCombo.Name = "_formatCombo";
            // 
            // SelectFormattingDialog
            // 
            AcceptButton = _okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            CancelButton = _cancelButton;
            Controls.Add(_formatCombo);
            Controls.Add(_cancelButton);
            Controls.Add(_okButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectFormattingDialog";
            ResumeLayout(false);
        }
    }
}
