using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Asks for a template name and rejects any name already used by one of the given reports.
    /// </summary>
    public class NameReportTemplateDialog
        : Form
    {
        /// <summary>
        /// When this is null, no duplicate check is made.
        /// </summary>
        private readonly IReportDescription[] _reports;

        private System.ComponentModel.IContainer components;
        private Button _cancelButton;
        private Button _okButton;
        private Label label1;
        private TextBox _nameTextBox;
        private ErrorProvider _errorProvider;

        public NameReportTemplateDialog( IReportDescription[] reportDescriptions )
        {
            InitializeComponent();

            _reports = reportDescriptions;
        }

        /// <summary>
        /// This hides Form.Name. Through a Form reference, Name still returns the control name.
        /// </summary>
        public string Name
        {
            get { return _nameTextBox.Text; }
            set { _nameTextBox.Text = value; }
        }

        private void _nameTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ( _reports != null )
			{
				foreach( IReportDescription reportDescription in _reports )
				{
					// The comparison ignores case in the current culture, so "invoice" clashes
					// with "Invoice". Whitespace is not trimmed, so "Invoice " does not clash.
					if ( String.Compare(reportDescription.Name, _nameTextBox.Text, StringComparison.CurrentCultureIgnoreCase ) == 0 )
					{
						_errorProvider.SetError( _nameTextBox, Strings.NameAlreadyUsed );
						// Cancelling validation keeps focus in the text box. The cancel button has
						// CausesValidation off, so the dialog can still be dismissed.
						e.Cancel = true;
						return;
					}
				}
			}

            _errorProvider.Clear();
        }

        private void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            // OK stays disabled while the name is empty.
            _okButton.Enabled = !String.IsNullOrEmpty(_nameTextBox.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NameReportTemplateDialog));
            this._cancelButton = new Button();
            this._okButton = new Button();
            this.label1 = new Label();
            this._nameTextBox = new TextBox();
            this._errorProvider = new ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _nameTextBox
            // 
            resources.ApplyResources(this._nameTextBox, "_nameTextBox");
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.TextChanged += new EventHandler(this._nameTextBox_TextChanged);
            this._nameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._nameTextBox_Validating);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // NameReportTemplateDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._nameTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NameReportTemplateDialog";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
