namespace BraneRix.DataSpreadSheet
{
    partial class SignalGridFormulaEditorUI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalGridFormulaEditorUI));
            this.label1 = new System.Windows.Forms.Label();
            this._formulaTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this._insertOperatorComboBox = new System.Windows.Forms.ComboBox();
            this._insertFunctionComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this._insertColumnComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this._validationTimer = new System.Windows.Forms.Timer(this.components);
            this._formulaValidPicture = new System.Windows.Forms.PictureBox();
            this._formulaValidLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._formulaValidPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _formulaTextBox
            // 
            this._formulaTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this._formulaTextBox, "_formulaTextBox");
            this._formulaTextBox.Name = "_formulaTextBox";
            this._formulaTextBox.TextChanged += new System.EventHandler(this._formulaTextBox_TextChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._insertOperatorComboBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._insertFunctionComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._insertColumnComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _insertOperatorComboBox
            // 
            resources.ApplyResources(this._insertOperatorComboBox, "_insertOperatorComboBox");
            this._insertOperatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._insertOperatorComboBox.FormattingEnabled = true;
            this._insertOperatorComboBox.Name = "_insertOperatorComboBox";
            this._insertOperatorComboBox.TextChanged += new System.EventHandler(this._insertOperatorComboBox_TextUpdate);
            // 
            // _insertFunctionComboBox
            // 
            resources.ApplyResources(this._insertFunctionComboBox, "_insertFunctionComboBox");
            this._insertFunctionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._insertFunctionComboBox.FormattingEnabled = true;
            this._insertFunctionComboBox.Name = "_insertFunctionComboBox";
            this._insertFunctionComboBox.Sorted = true;
            this._insertFunctionComboBox.TextChanged += new System.EventHandler(this._insertFunctionComboBox_TextUpdate);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _insertColumnComboBox
            // 
            resources.ApplyResources(this._insertColumnComboBox, "_insertColumnComboBox");
            this._insertColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._insertColumnComboBox.FormattingEnabled = true;
            this._insertColumnComboBox.Name = "_insertColumnComboBox";
            this._insertColumnComboBox.Sorted = true;
            this._insertColumnComboBox.TextChanged += new System.EventHandler(this._insertColumnComboBox_TextUpdate);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _validationTimer
            // 
            this._validationTimer.Interval = 500;
            this._validationTimer.Tick += new System.EventHandler(this._validationTimer_Tick);
            // 
            // _formulaValidPicture
            // 
            this._formulaValidPicture.Image = global::Lorvitor.CommonImages.Images.Warning_Dark;
            resources.ApplyResources(this._formulaValidPicture, "_formulaValidPicture");
            this._formulaValidPicture.Name = "_formulaValidPicture";
            this._formulaValidPicture.TabStop = false;
            // 
            // _formulaValidLabel
            // 
            resources.ApplyResources(this._formulaValidLabel, "_formulaValidLabel");
            this._formulaValidLabel.Name = "_formulaValidLabel";
            // 
            // SignalGridFormulaEditorUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._formulaValidLabel);
            this.Controls.Add(this._formulaValidPicture);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._formulaTextBox);
            this.Controls.Add(this.label1);
            this.Name = "SignalGridFormulaEditorUI";
            this.Load += new System.EventHandler(this.SignalGridFormulaEditorUI_Load);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._formulaValidPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _formulaTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox _insertOperatorComboBox;
        private System.Windows.Forms.ComboBox _insertFunctionComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox _insertColumnComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer _validationTimer;
        private System.Windows.Forms.PictureBox _formulaValidPicture;
        private System.Windows.Forms.Label _formulaValidLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
