// Written from its callers: SignalGridIdentityEditorUI.Designer (the identity format's editor page), for MarkerIdentityFormat.
namespace BraneRix.MarkerGridSheet.Formats
{
    partial class MarkerIdentityFormatUI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerIdentityFormatUI));
            this.label1 = new System.Windows.Forms.Label();
            this._identifierTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._labelTextBox = new System.Windows.Forms.TextBox();
            this._unitTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _identifierTextBox
            // 
            resources.ApplyResources(this._identifierTextBox, "_identifierTextBox");
            this._identifierTextBox.Name = "_identifierTextBox";
            this._identifierTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._identifierTextBox_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _labelTextBox
            // 
            resources.ApplyResources(this._labelTextBox, "_labelTextBox");
            this._labelTextBox.Name = "_labelTextBox";
            // 
            // _unitTextBox
            // 
            resources.ApplyResources(this._unitTextBox, "_unitTextBox");
            this._unitTextBox.Name = "_unitTextBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._unitTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._identifierTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._labelTextBox, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // MarkerIdentityFormatUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MarkerIdentityFormatUI";
            this.Load += new System.EventHandler(this.SignalGridIdentityEditorUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _identifierTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _labelTextBox;
        private System.Windows.Forms.TextBox _unitTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
