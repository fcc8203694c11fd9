namespace BraneRix.AnalysisProtocolSheet
{
    partial class AnalysisProfileProperties
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisProfileProperties));
            this._lblName = new System.Windows.Forms.Label();
            this._lblNotes = new System.Windows.Forms.Label();
            this._txtName = new System.Windows.Forms.TextBox();
            this._txtDescription = new System.Windows.Forms.TextBox();
            this._chkAllowFailures = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._chkAdvancedMenus = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._txtCategory = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._radAssociateSubject = new System.Windows.Forms.RadioButton();
            this._radAssociateRecording = new System.Windows.Forms.RadioButton();
            this._radNoAssociation = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblName
            // 
            resources.ApplyResources(this._lblName, "_lblName");
            this._lblName.Name = "_lblName";
            // 
            // _lblNotes
            // 
            resources.ApplyResources(this._lblNotes, "_lblNotes");
            this._lblNotes.Name = "_lblNotes";
            // 
            // _txtName
            // 
            resources.ApplyResources(this._txtName, "_txtName");
            this._txtName.Name = "_txtName";
            this._txtName.TextChanged += new System.EventHandler(this._txtName_TextChanged);
            this._txtName.Validating += new System.ComponentModel.CancelEventHandler(this._txtName_Validating);
            // 
            // _txtDescription
            // 
            resources.ApplyResources(this._txtDescription, "_txtDescription");
            this._txtDescription.Name = "_txtDescription";
            this._txtDescription.TextChanged += new System.EventHandler(this._txtDescription_TextChanged);
            // 
            // _chkAllowFailures
            // 
            resources.ApplyResources(this._chkAllowFailures, "_chkAllowFailures");
            this._chkAllowFailures.Name = "_chkAllowFailures";
            this._chkAllowFailures.UseVisualStyleBackColor = true;
            this._chkAllowFailures.CheckedChanged += new System.EventHandler(this._chkAllowFailures_CheckedChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _chkAdvancedMenus
            // 
            resources.ApplyResources(this._chkAdvancedMenus, "_chkAdvancedMenus");
            this._chkAdvancedMenus.Name = "_chkAdvancedMenus";
            this._chkAdvancedMenus.UseVisualStyleBackColor = true;
            this._chkAdvancedMenus.CheckedChanged += new System.EventHandler(this._chkAllowFailures_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._lblNotes, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._chkAdvancedMenus, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._txtDescription, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._txtName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._lblName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._txtCategory, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 1, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _txtCategory
            // 
            resources.ApplyResources(this._txtCategory, "_txtCategory");
            this._txtCategory.Name = "_txtCategory";
            this._txtCategory.TextChanged += new System.EventHandler(this._txtDescription_TextChanged);
            this._txtCategory.Validating += new System.ComponentModel.CancelEventHandler(this._txtName_Validating);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._radAssociateSubject);
            this.groupBox1.Controls.Add(this._radAssociateRecording);
            this.groupBox1.Controls.Add(this._radNoAssociation);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _radAssociateSubject
            // 
            resources.ApplyResources(this._radAssociateSubject, "_radAssociateSubject");
            this._radAssociateSubject.Name = "_radAssociateSubject";
            this._radAssociateSubject.UseVisualStyleBackColor = true;
            this._radAssociateSubject.CheckedChanged += new System.EventHandler(this._radRecording_CheckedChanged);
            // 
            // _radAssociateRecording
            // 
            resources.ApplyResources(this._radAssociateRecording, "_radAssociateRecording");
            this._radAssociateRecording.Name = "_radAssociateRecording";
            this._radAssociateRecording.UseVisualStyleBackColor = true;
            this._radAssociateRecording.CheckedChanged += new System.EventHandler(this._radRecording_CheckedChanged);
            // 
            // _radNoAssociation
            // 
            resources.ApplyResources(this._radNoAssociation, "_radNoAssociation");
            this._radNoAssociation.Checked = true;
            this._radNoAssociation.Name = "_radNoAssociation";
            this._radNoAssociation.TabStop = true;
            this._radNoAssociation.UseVisualStyleBackColor = true;
            this._radNoAssociation.CheckedChanged += new System.EventHandler(this._radRecording_CheckedChanged);
            // 
            // AnalysisProfileProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AnalysisProfileProperties";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.Label _lblNotes;
        private System.Windows.Forms.TextBox _txtName;
        private System.Windows.Forms.TextBox _txtDescription;
        private System.Windows.Forms.CheckBox _chkAllowFailures;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.CheckBox _chkAdvancedMenus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _txtCategory;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton _radAssociateSubject;
        private System.Windows.Forms.RadioButton _radAssociateRecording;
        private System.Windows.Forms.RadioButton _radNoAssociation;
    }
}
