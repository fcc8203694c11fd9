namespace BraneRix.DataEngine.DerivedSignals.UI
{
    partial class TransformEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransformEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this._operatorsListBox = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this._functionListBox = new System.Windows.Forms.ListBox();
            this._expressionTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._operatorsListBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._functionListBox);
            this.groupBox1.Controls.Add(this._expressionTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _operatorsListBox
            // 
            this._operatorsListBox.FormattingEnabled = true;
            resources.ApplyResources(this._operatorsListBox, "_operatorsListBox");
            this._operatorsListBox.Name = "_operatorsListBox";
            this._operatorsListBox.DoubleClick += new System.EventHandler(this._operatorsListBox_DoubleClick);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _functionListBox
            // 
            this._functionListBox.FormattingEnabled = true;
            resources.ApplyResources(this._functionListBox, "_functionListBox");
            this._functionListBox.Name = "_functionListBox";
            this._functionListBox.DoubleClick += new System.EventHandler(this._functionListBox_DoubleClick);
            // 
            // _expressionTextBox
            // 
            resources.ApplyResources(this._expressionTextBox, "_expressionTextBox");
            this._expressionTextBox.Name = "_expressionTextBox";
            this._expressionTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._expressionTextBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // TransformEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "TransformEditor";
            this.Load += new System.EventHandler(this.PowerlineFilterEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox _operatorsListBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox _functionListBox;
        private System.Windows.Forms.TextBox _expressionTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider _errorProvider;
    }
}
