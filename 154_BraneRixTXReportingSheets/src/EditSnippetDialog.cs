/*
 * Modal WinForms dialog that collects a snippet name and a category, and keeps the OK button
 * enabled only while that pair can be used. The constructor fills the category list from the
 * snippet manager. Every edit to the name box or the category box first runs the duplicate check
 * against the manager and then the illegal-file-name check, and the error provider shows whichever
 * problem disabled OK. Callers read Content and Category after the dialog closes, and the
 * DialogResult of the pressed button tells them whether the entry was confirmed.
 */
namespace BraneRix.TXReportingSheets
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using Lorvitor.ApplicationModel;
    using Lorvitor.CommonStrings;

    /// <summary>
    /// Lets the user enter a name for a new snippet.
    /// </summary>
    internal class EditSnippetDialog : Form
    {
        // FIELDS ==================================================================================

        private TextBox _txtInput;
        internal Button _cancelButton;
        internal Button _okButton;
        private Label _nameLabel;
        private Label _categoryLabel;
        private ComboBox _categoryComboBox;
        private ErrorProvider errorProvider1;

        private IContainer components = null; // Required by Designer
        private Container _components = null; // Required by Designer

        private FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// Supplies the existing categories and answers whether a name and category pair is already
        /// taken.
        /// </summary>
        private readonly ISnippetManager _snippetManager;

        // STATIC METHODS ==========================================================================

        public static int FilePathHasInvalidChars(string path)
        {
            // Returns the index of the first character that is not allowed in a file name, or -1
            // when there is none; for example "a/b" gives 1. The handlers treat any value other
            // than -1 as an illegal name.
            return path.IndexOfAny(System.IO.Path.GetInvalidFileNameChars());
        }

        // CTORS ===================================================================================   

        internal EditSnippetDialog(string strCaption, ISnippetManager snippetManager, bool interpretation)
        {
            _snippetManager = snippetManager;
            this.InitializeComponent();

            this.Text = strCaption;

            // General is always first and Interpretation Notes always last, with the manager's
            // other non-empty categories in between, so index 0 and the final index have fixed
            // meanings below.
            _categoryComboBox.Items.Add(Strings.General);
            foreach (var category in _snippetManager.Categories)
            {
                if (category != Strings.General && category != Strings.InterpretationNotes && !string.IsNullOrEmpty(category))
                {
                    _categoryComboBox.Items.Add(category);
                }
            }

            _categoryComboBox.Items.Add(Strings.InterpretationNotes);

            if (interpretation)
            {
                // Interpretation mode pins the category to the last entry, Interpretation Notes,
                // and disables the box so it cannot be changed.
                _categoryComboBox.SelectedIndex = _categoryComboBox.Items.Count - 1;
                _categoryComboBox.Enabled = false;
            }
            else
            {
                _categoryComboBox.SelectedIndex = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSnippetDialog));
            this._txtInput = new System.Windows.Forms.TextBox();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._nameLabel = new System.Windows.Forms.Label();
            this._categoryLabel = new System.Windows.Forms.Label();
            this._categoryComboBox = new System.Windows.Forms.ComboBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _txtInput
            // 
            resources.ApplyResources(this._txtInput, "_txtInput");
            this._txtInput.Name = "_txtInput";
            this._txtInput.TextChanged += new System.EventHandler(this.TxtInput_TextChanged);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // _nameLabel
            // 
            resources.ApplyResources(this._nameLabel, "_nameLabel");
            this._nameLabel.Name = "_nameLabel";
            // 
            // _categoryLabel
            // 
            resources.ApplyResources(this._categoryLabel, "_categoryLabel");
            this._categoryLabel.Name = "_categoryLabel";
            // 
            // _categoryComboBox
            // 
            resources.ApplyResources(this._categoryComboBox, "_categoryComboBox");
            this._categoryComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this._categoryComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._categoryComboBox.FormattingEnabled = true;
            this._categoryComboBox.Name = "_categoryComboBox";
            this._categoryComboBox.TextChanged += new System.EventHandler(this.OnCategorTextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // EditSnippetDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._categoryComboBox);
            this.Controls.Add(this._categoryLabel);
            this.Controls.Add(this._nameLabel);
            this.Controls.Add(this._txtInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditSnippetDialog";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // PEROPERTIES =============================================================================

        public string Content => this._txtInput.Text;

        public string Category
        {
            get
            {
                // General is reported as the empty string, so snippets in the General category are
                // stored and looked up with no category name.
                if (_categoryComboBox.Text != Strings.General)
                {
                    return (_categoryComboBox.Text);
                }

                return string.Empty;
            }
        }

        // EVENT HANDLERS ==========================================================================   

        private void BtnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TxtInput_TextChanged(object sender, EventArgs e)
        {
            errorProvider1.Clear();
            this._okButton.Enabled = _txtInput.Text.Length > 0;
            CheckIfSnippetAlreadyExists();

            // This runs only when the duplicate check left OK enabled, so a taken name keeps its
            // duplicate message. A free name that contains, say, a '/' gets the illegal-file-name
            // error instead.
            if (this._okButton.Enabled && FilePathHasInvalidChars(_txtInput.Text) != -1)
            {
                _okButton.Enabled = false;
                errorProvider1.SetError(this._txtInput, Strings.IllegalFileName);
            }
        }

        private void OnCategorTextChanged(object sender, EventArgs e)
        {
            // Changing the category can make the same name collide or stop colliding, so the name
            // is checked again against the newly chosen category.
            CheckIfSnippetAlreadyExists();

            if (this._okButton.Enabled && FilePathHasInvalidChars(_txtInput.Text) != -1)
            {
                _okButton.Enabled = false;
                errorProvider1.SetError(this._txtInput, Strings.IllegalFileName);
            }
        }

        private void CheckIfSnippetAlreadyExists()
        {
            // Clears any earlier message first, so only the result of this check and of the
            // illegal-character check that follows stays visible.
            errorProvider1.Clear();

            if (_snippetManager.SnippetExists(Content, Category))
            {
                errorProvider1.SetError(this._txtInput, Strings.ErrorNameAlreadyExists);
                this._okButton.Enabled = false;
            }
            else
            {
                // An empty name leaves OK disabled, even though no snippet with that name exists.
                this._okButton.Enabled = Content.Length > 0;
            }
        }
    }
}
