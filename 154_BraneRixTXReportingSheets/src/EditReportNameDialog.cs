/*
 * A modal dialog for editing a report's name and category. The constructor fills both text boxes
 * and records what they held at that moment. The save handler then checks the values before
 * closing with OK. An empty name shows an error and keeps the dialog open. If the trimmed name and
 * category both match the originals, ignoring case, the dialog accepts them without a lookup.
 * Otherwise the report manager must confirm that the new pair is not already in use.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.TXReportingSheets
{
    public class EditReportNameDialog : Form
    {
        // originalName and orginalCategory point to the string used to check if the user has changed the name
        // and to check if the new combination of name and category is unique

        // orginal names are from the report description being edited

        private readonly IReportManager _reportManager;
        /// <summary>
        /// Snapshot of the name text box right after construction. When the caller passed the
        /// localized "new report" name, this holds whatever text the designer resources put in the
        /// box.
        /// </summary>
        private readonly string _originalName;
        private readonly string _originalCategory;

        public EditReportNameDialog(string originalName, string originalCategory, IReportManager reportManager)
        {
            InitializeComponent();
            // strings come localized, so compare 
            if (originalName != Strings.NewReport)
            {
                ReportName = originalName;
            }
            ReportCategory = originalCategory;
            _originalName = ReportName;
            _originalCategory = ReportCategory;
            _reportManager = reportManager;
        }

        public string ReportName
        {
            get { return _reportNameTextBox.Text; }
            set { _reportNameTextBox.Text = value; }
        }

        public string ReportCategory
        {
            get { return _categoryTextBox.Text; }
            set { _categoryTextBox.Text = value; }
        }

        /// <summary>
        /// Example: with original "Sleep"/"Adult" and input " sleep "/"adult", the trimmed,
        /// case-insensitive comparison finds no change. The dialog closes with OK and never calls
        /// ReportExists.
        /// </summary>
        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            if (_reportNameTextBox.Text.Length == 0)
            {
                _errorProvider.SetError(_reportNameTextBox, Strings.NameCantBeEmpty);
            }
            else if (string.Compare(_originalName.Trim(), ReportName.Trim(), true) != 0 ||
                     string.Compare(_originalCategory.Trim(), ReportCategory.Trim(), true) != 0)
            {
                // ReportExists receives the text exactly as typed, without trimming.
                if (_reportManager.ReportExists(ReportName, ReportCategory))
                {
                    _errorProvider.SetError(_reportNameTextBox, Strings.Reports_NameAndCategoryAlreadyUsed);
                }
                else
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private Button _okButton;
        private Label label1;
        private Button _cancelButton;
        private TextBox _reportNameTextBox;
        private Label _categoryLabel;
        private TextBox _categoryTextBox;
        private ErrorProvider _errorProvider;
        private FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// The OK button has no DialogResult of its own, so the dialog only closes with OK after
        /// OnSaveButtonClick accepts the input. Cancel's DialogResult closes the dialog directly,
        /// and AcceptButton and CancelButton map the Enter and Esc keys to these buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditReportNameDialog));
            this._okButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._cancelButton = new System.Windows.Forms.Button();
            this._reportNameTextBox = new System.Windows.Forms.TextBox();
            this._categoryLabel = new System.Windows.Forms.Label();
            this._categoryTextBox = new System.Windows.Forms.TextBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OnSaveButtonClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _reportNameTextBox
            // 
            resources.ApplyResources(this._reportNameTextBox, "_reportNameTextBox");
            this._reportNameTextBox.Name = "_reportNameTextBox";
            // 
            // _categoryLabel
            // 
            resources.ApplyResources(this._categoryLabel, "_categoryLabel");
            this._categoryLabel.Name = "_categoryLabel";
            // 
            // _categoryTextBox
            // 
            resources.ApplyResources(this._categoryTextBox, "_categoryTextBox");
            this._categoryTextBox.Name = "_categoryTextBox";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // EditReportNameDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._categoryTextBox);
            this.Controls.Add(this._reportNameTextBox);
            this.Controls.Add(this._categoryLabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditReportNameDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
