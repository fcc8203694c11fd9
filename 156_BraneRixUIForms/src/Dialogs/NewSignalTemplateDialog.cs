/*
 * Dialog for naming a new sheet template. The embedded template panel edits the template, and each
 * name change re-runs validation. Validation sets an error message on the panel and enables OK
 * only for a non-empty name that no other template uses. OK and Cancel close the dialog with the
 * matching DialogResult, and callers read the edited template from Template.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUI;
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
    public class NewSignalTemplateDialog : Form
    {
        private readonly IApplication _application;
        private System.ComponentModel.IContainer components;
        private SheetTemplateControlItem _templatePanel;
        private Button _okButton;
        private Button _cancelButton;

        public NewSignalTemplateDialog(IApplication application)
        {
            _application = application;
            InitializeComponent();
            // Called after InitializeComponent, because the panel exists only from that point.
            _templatePanel.HideActions();
        }

        /// <summary>
        /// Must be set before the user edits the name, because the validation handler reads this
        /// template's ID and Name.
        /// </summary>
        public ISheetTemplate Template
        {
            get { return _templatePanel.Template; }
            set { _templatePanel.Template = value; }
        }

        private void OnSheetTemplateChanged(object sender, EventArgs e)
        {
            bool valid = true;
            foreach (ISheetTemplate template in _application.Templates.SheetTemplates)
            {
                // Names are compared ignoring case, and the template with the same ID is skipped,
                // so keeping its own name is allowed. For example, an existing "ECG" with another
                // ID rejects "ecg".
                if (template.ID != _templatePanel.Template.ID
                    && string.Compare(template.Name, _templatePanel.Template.Name, true) == 0)
                {
                    valid = false;
                    _templatePanel.SetNameError(Lorvitor.CommonStrings.Strings.TemplateNameAllreadyExists);
                    break;
                }

            }
            // Checked only when no clash was found, so a duplicate-name error is not overwritten
            // by this one.
            if (valid)
            {
                valid = !string.IsNullOrEmpty(_templatePanel.Template.Name);
                if (!valid)
                {
                    _templatePanel.SetNameError(Lorvitor.CommonStrings.Strings.TemplateNameCanNotBeEmpty);
                }
                else
                {
                    _templatePanel.SetNameError(string.Empty);
                }
            }
            // OK is also disabled when the panel's CurrentName is empty, even if Template.Name
            // passed validation.
            if (string.IsNullOrEmpty(_templatePanel.CurrentName))
            {
                _okButton.Enabled = false;
            }
            else
            {
                _okButton.Enabled = valid;
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSignalTemplateDialog));
            this._okButton = new Button();
            this._cancelButton = new Button();
            this._templatePanel = new SheetTemplateControlItem();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _templatePanel
            // 
            resources.ApplyResources(this._templatePanel, "_templatePanel");
            this._templatePanel.Name = "_templatePanel";
            this._templatePanel.Template = null;
            this._templatePanel.TemplateNameChanged += new EventHandler(this.OnSheetTemplateChanged);
            // 
            // NewSignalTemplateDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._templatePanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "NewSignalTemplateDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
