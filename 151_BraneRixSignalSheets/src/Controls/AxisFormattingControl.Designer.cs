namespace BraneRix.SignalSheets.Controls
{
    partial class AxisFormattingControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisFormattingControl));
            this._axisLowTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._axisHighTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._roundingPlacesTextBox = new System.Windows.Forms.TextBox();
            this._axisLowUnitLabel = new System.Windows.Forms.Label();
            this._axisHighUnitLabel = new System.Windows.Forms.Label();
            this._axisHighErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._axisLowErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._unitsCombo = new System.Windows.Forms.ComboBox();
            this._autoPrefixCheckBox = new System.Windows.Forms.CheckBox();
            this._prefixLabel = new System.Windows.Forms.Label();
            this._autoDecimals = new System.Windows.Forms.CheckBox();
            this._axisHeightTextBox = new System.Windows.Forms.TextBox();
            this._heightLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._axisGridCheckBox = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._lockAxisCheckBox = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._axisHighErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._axisLowErrorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _axisLowTextBox
            // 
            resources.ApplyResources(this._axisLowTextBox, "_axisLowTextBox");
            this._axisLowTextBox.Name = "_axisLowTextBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _axisHighTextBox
            // 
            resources.ApplyResources(this._axisHighTextBox, "_axisHighTextBox");
            this._axisHighTextBox.Name = "_axisHighTextBox";
            this._axisHighTextBox.TextChanged += new System.EventHandler(this.AxisHighTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this._axisLowErrorProvider.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this._axisHighErrorProvider.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment1"))));
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _roundingPlacesTextBox
            // 
            resources.ApplyResources(this._roundingPlacesTextBox, "_roundingPlacesTextBox");
            this._roundingPlacesTextBox.Name = "_roundingPlacesTextBox";
            // 
            // _axisLowUnitLabel
            // 
            resources.ApplyResources(this._axisLowUnitLabel, "_axisLowUnitLabel");
            this._axisLowUnitLabel.Name = "_axisLowUnitLabel";
            // 
            // _axisHighUnitLabel
            // 
            resources.ApplyResources(this._axisHighUnitLabel, "_axisHighUnitLabel");
            this._axisHighUnitLabel.Name = "_axisHighUnitLabel";
            // 
            // _axisHighErrorProvider
            // 
            this._axisHighErrorProvider.ContainerControl = this;
            // 
            // _axisLowErrorProvider
            // 
            this._axisLowErrorProvider.ContainerControl = this;
            // 
            // _unitsCombo
            // 
            resources.ApplyResources(this._unitsCombo, "_unitsCombo");
            this._unitsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._unitsCombo.FormattingEnabled = true;
            this._unitsCombo.Items.AddRange(new object[] {
            resources.GetString("_unitsCombo.Items"),
            resources.GetString("_unitsCombo.Items1"),
            resources.GetString("_unitsCombo.Items2"),
            resources.GetString("_unitsCombo.Items3"),
            resources.GetString("_unitsCombo.Items4"),
            resources.GetString("_unitsCombo.Items5"),
            resources.GetString("_unitsCombo.Items6"),
            resources.GetString("_unitsCombo.Items7")});
            this._unitsCombo.Name = "_unitsCombo";
            this._unitsCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedUnitComboItemChanged);
            // 
            // _autoPrefixCheckBox
            // 
            resources.ApplyResources(this._autoPrefixCheckBox, "_autoPrefixCheckBox");
            this._autoPrefixCheckBox.Name = "_autoPrefixCheckBox";
            this._autoPrefixCheckBox.UseVisualStyleBackColor = true;
            // 
            // _prefixLabel
            // 
            resources.ApplyResources(this._prefixLabel, "_prefixLabel");
            this._prefixLabel.Name = "_prefixLabel";
            // 
            // _autoDecimals
            // 
            resources.ApplyResources(this._autoDecimals, "_autoDecimals");
            this._autoDecimals.Name = "_autoDecimals";
            this._autoDecimals.UseVisualStyleBackColor = true;
            this._autoDecimals.CheckedChanged += new System.EventHandler(this._autoDecimals_CheckedChanged);
            // 
            // _axisHeightTextBox
            // 
            resources.ApplyResources(this._axisHeightTextBox, "_axisHeightTextBox");
            this._axisHeightTextBox.Name = "_axisHeightTextBox";
            // 
            // _heightLabel
            // 
            resources.ApplyResources(this._heightLabel, "_heightLabel");
            this._heightLabel.Name = "_heightLabel";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._prefixLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._axisLowUnitLabel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._axisHighUnitLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._unitsCombo, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._heightLabel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._roundingPlacesTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._axisHighTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._axisLowTextBox, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this._axisHeightTextBox);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _axisGridCheckBox
            // 
            resources.ApplyResources(this._axisGridCheckBox, "_axisGridCheckBox");
            this._axisGridCheckBox.Name = "_axisGridCheckBox";
            this._axisGridCheckBox.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._autoPrefixCheckBox);
            this.flowLayoutPanel2.Controls.Add(this._autoDecimals);
            this.flowLayoutPanel2.Controls.Add(this._lockAxisCheckBox);
            this.flowLayoutPanel2.Controls.Add(this._axisGridCheckBox);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _lockAxisCheckBox
            // 
            resources.ApplyResources(this._lockAxisCheckBox, "_lockAxisCheckBox");
            this._lockAxisCheckBox.Name = "_lockAxisCheckBox";
            this._lockAxisCheckBox.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this.tableLayoutPanel1);
            this.flowLayoutPanel3.Controls.Add(this.flowLayoutPanel2);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // AxisFormattingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel3);
            this.Name = "AxisFormattingControl";
            ((System.ComponentModel.ISupportInitialize)(this._axisHighErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._axisLowErrorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox _axisLowTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _axisHighTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _roundingPlacesTextBox;
        private System.Windows.Forms.Label _axisLowUnitLabel;
        private System.Windows.Forms.Label _axisHighUnitLabel;
        private System.Windows.Forms.ErrorProvider _axisHighErrorProvider;
        private System.Windows.Forms.ErrorProvider _axisLowErrorProvider;
        private System.Windows.Forms.ComboBox _unitsCombo;
        private System.Windows.Forms.CheckBox _autoPrefixCheckBox;
        private System.Windows.Forms.Label _prefixLabel;
        private System.Windows.Forms.CheckBox _autoDecimals;
        private System.Windows.Forms.Label _heightLabel;
        private System.Windows.Forms.TextBox _axisHeightTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.CheckBox _axisGridCheckBox;
        private System.Windows.Forms.CheckBox _lockAxisCheckBox;
    }
}
