namespace BraneRix.MarkerGridSheet.Formats
{
    partial class MarkerNumberFormatUI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerNumberFormatUI));
            this._numberFormatComboBox = new System.Windows.Forms.ComboBox();
            this._numberFormatLabel = new System.Windows.Forms.Label();
            this._decimalPlacesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._decimalPlacesLabel = new System.Windows.Forms.Label();
            this._displayScaleComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._decimalPlacesNumericUpDown)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _numberFormatComboBox
            // 
            resources.ApplyResources(this._numberFormatComboBox, "_numberFormatComboBox");
            this._numberFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._numberFormatComboBox.FormattingEnabled = true;
            this._numberFormatComboBox.Name = "_numberFormatComboBox";
            // 
            // _numberFormatLabel
            // 
            resources.ApplyResources(this._numberFormatLabel, "_numberFormatLabel");
            this._numberFormatLabel.Name = "_numberFormatLabel";
            // 
            // _decimalPlacesNumericUpDown
            // 
            resources.ApplyResources(this._decimalPlacesNumericUpDown, "_decimalPlacesNumericUpDown");
            this._decimalPlacesNumericUpDown.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this._decimalPlacesNumericUpDown.Name = "_decimalPlacesNumericUpDown";
            this._decimalPlacesNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // _decimalPlacesLabel
            // 
            resources.ApplyResources(this._decimalPlacesLabel, "_decimalPlacesLabel");
            this._decimalPlacesLabel.Name = "_decimalPlacesLabel";
            // 
            // _displayScaleComboBox
            // 
            resources.ApplyResources(this._displayScaleComboBox, "_displayScaleComboBox");
            this._displayScaleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._displayScaleComboBox.FormattingEnabled = true;
            this._displayScaleComboBox.Name = "_displayScaleComboBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._numberFormatLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._displayScaleComboBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._decimalPlacesNumericUpDown, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._numberFormatComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._decimalPlacesLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // MarkerNumberFormatUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MarkerNumberFormatUI";
            this.Load += new System.EventHandler(this.MarkerIdentityFormatUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this._decimalPlacesNumericUpDown)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _numberFormatComboBox;
        private System.Windows.Forms.Label _numberFormatLabel;
        private System.Windows.Forms.NumericUpDown _decimalPlacesNumericUpDown;
        private System.Windows.Forms.Label _decimalPlacesLabel;
        private System.Windows.Forms.ComboBox _displayScaleComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
