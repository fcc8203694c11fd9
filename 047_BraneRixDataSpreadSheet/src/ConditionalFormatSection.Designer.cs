namespace BraneRix.DataSpreadSheet
{
    partial class ConditionalFormatSection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionalFormatSection));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._textColorButton = new BraneRix.UI.Forms.Controls.ColorButton();
            this.label4 = new System.Windows.Forms.Label();
            this._changeComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this._highValue = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._lowValue = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._conditionComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._displayTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._textColorButton);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this._changeComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._highValue);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._lowValue);
            this.groupBox1.Controls.Add(this._conditionComboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._displayTextBox);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _textColorButton
            // 
            this._textColorButton.DefaultColor = System.Drawing.Color.Black;
            this._textColorButton.Image = ((System.Drawing.Image)(resources.GetObject("_textColorButton.Image")));
            resources.ApplyResources(this._textColorButton, "_textColorButton");
            this._textColorButton.Name = "_textColorButton";
            this._textColorButton.SelectedColor = System.Drawing.Color.Black;
            this._textColorButton.ColorChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _changeComboBox
            // 
            this._changeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._changeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._changeComboBox, "_changeComboBox");
            this._changeComboBox.Name = "_changeComboBox";
            this._changeComboBox.SelectedIndexChanged += new System.EventHandler(this._changeComboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _highValue
            // 
            resources.ApplyResources(this._highValue, "_highValue");
            this._highValue.Name = "_highValue";
            this._highValue.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _lowValue
            // 
            resources.ApplyResources(this._lowValue, "_lowValue");
            this._lowValue.Name = "_lowValue";
            this._lowValue.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _conditionComboBox
            // 
            this._conditionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._conditionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._conditionComboBox, "_conditionComboBox");
            this._conditionComboBox.Name = "_conditionComboBox";
            this._conditionComboBox.SelectedIndexChanged += new System.EventHandler(this._conditionComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _displayTextBox
            // 
            resources.ApplyResources(this._displayTextBox, "_displayTextBox");
            this._displayTextBox.Name = "_displayTextBox";
            this._displayTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // ConditionalFormatSection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ConditionalFormatSection";
            this.Load += new System.EventHandler(this.ConditionalFormatSection_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox _conditionComboBox;
        private System.Windows.Forms.Label label1;
        private BraneRix.UI.Forms.Controls.NumericTextBox _lowValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox _changeComboBox;
        private System.Windows.Forms.Label label3;
        private BraneRix.UI.Forms.Controls.NumericTextBox _highValue;
        private System.Windows.Forms.Label label2;
        private BraneRix.UI.Forms.Controls.ColorButton _textColorButton;
        private System.Windows.Forms.TextBox _displayTextBox;
    }
}
