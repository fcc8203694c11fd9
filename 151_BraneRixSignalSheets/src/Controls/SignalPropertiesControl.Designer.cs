namespace BraneRix.SignalSheets.Controls
{
    partial class SignalPropertiesControl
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalPropertiesControl));
            this._signalLabel = new System.Windows.Forms.Label();
            this._signalLabelTextBox = new System.Windows.Forms.TextBox();
            this._clipTraceCheckbox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this._signalTypeTextBox = new System.Windows.Forms.TextBox();
            this._signalColorLabel = new System.Windows.Forms.Label();
            this._showValuesCheckbox = new System.Windows.Forms.CheckBox();
            this._fillSignalCheckBox = new System.Windows.Forms.CheckBox();
            this._drawAsStepPlotCheckbox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._signalColorFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._signalValueFontSizeLabel = new System.Windows.Forms.Label();
            this._signalValueFontSizeComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._signalColorButton = new BraneRix.UI.Forms.Controls.ColorButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _signalLabel
            // 
            resources.ApplyResources(this._signalLabel, "_signalLabel");
            this._signalLabel.Name = "_signalLabel";
            // 
            // _signalLabelTextBox
            // 
            resources.ApplyResources(this._signalLabelTextBox, "_signalLabelTextBox");
            this._signalLabelTextBox.Name = "_signalLabelTextBox";
            this._signalLabelTextBox.TextChanged += new System.EventHandler(this.OnSignalLabelTextChanged);
            this._signalLabelTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
            this._signalLabelTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnEditKeyPress);
            // 
            // _clipTraceCheckbox
            // 
            resources.ApplyResources(this._clipTraceCheckbox, "_clipTraceCheckbox");
            this._clipTraceCheckbox.Name = "_clipTraceCheckbox";
            this._clipTraceCheckbox.UseVisualStyleBackColor = true;
            this._clipTraceCheckbox.CheckedChanged += new System.EventHandler(this.OnSignalClipChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _signalTypeTextBox
            // 
            resources.ApplyResources(this._signalTypeTextBox, "_signalTypeTextBox");
            this._signalTypeTextBox.Name = "_signalTypeTextBox";
            this._signalTypeTextBox.ReadOnly = true;
            this._signalTypeTextBox.TextChanged += new System.EventHandler(this.OnSignalLabelTextChanged);
            // 
            // _signalColorLabel
            // 
            resources.ApplyResources(this._signalColorLabel, "_signalColorLabel");
            this._signalColorLabel.Name = "_signalColorLabel";
            // 
            // _showValuesCheckbox
            // 
            resources.ApplyResources(this._showValuesCheckbox, "_showValuesCheckbox");
            this._showValuesCheckbox.Name = "_showValuesCheckbox";
            this._showValuesCheckbox.UseVisualStyleBackColor = true;
            this._showValuesCheckbox.CheckedChanged += new System.EventHandler(this.OnShowValuesChanged);
            // 
            // _fillSignalCheckBox
            // 
            resources.ApplyResources(this._fillSignalCheckBox, "_fillSignalCheckBox");
            this._fillSignalCheckBox.Name = "_fillSignalCheckBox";
            this._fillSignalCheckBox.UseVisualStyleBackColor = true;
            this._fillSignalCheckBox.CheckedChanged += new System.EventHandler(this.OnFillPlotChanged);
            // 
            // _drawAsStepPlotCheckbox
            // 
            resources.ApplyResources(this._drawAsStepPlotCheckbox, "_drawAsStepPlotCheckbox");
            this._drawAsStepPlotCheckbox.Name = "_drawAsStepPlotCheckbox";
            this._drawAsStepPlotCheckbox.UseVisualStyleBackColor = true;
            this._drawAsStepPlotCheckbox.CheckedChanged += new System.EventHandler(this.OnDrawAsStepPlotChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._signalLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._signalLabelTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._signalTypeTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _signalColorFlowLayoutPanel
            // 
            resources.ApplyResources(this._signalColorFlowLayoutPanel, "_signalColorFlowLayoutPanel");
            this._signalColorFlowLayoutPanel.Name = "_signalColorFlowLayoutPanel";
            // 
            // _signalValueFontSizeLabel
            // 
            resources.ApplyResources(this._signalValueFontSizeLabel, "_signalValueFontSizeLabel");
            this._signalValueFontSizeLabel.Name = "_signalValueFontSizeLabel";
            // 
            // _signalValueFontSizeComboBox
            // 
            resources.ApplyResources(this._signalValueFontSizeComboBox, "_signalValueFontSizeComboBox");
            this._signalValueFontSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._signalValueFontSizeComboBox.FormattingEnabled = true;
            this._signalValueFontSizeComboBox.Items.AddRange(new object[] {
            resources.GetString("_signalValueFontSizeComboBox.Items"),
            resources.GetString("_signalValueFontSizeComboBox.Items1"),
            resources.GetString("_signalValueFontSizeComboBox.Items2"),
            resources.GetString("_signalValueFontSizeComboBox.Items3"),
            resources.GetString("_signalValueFontSizeComboBox.Items4"),
            resources.GetString("_signalValueFontSizeComboBox.Items5"),
            resources.GetString("_signalValueFontSizeComboBox.Items6"),
            resources.GetString("_signalValueFontSizeComboBox.Items7"),
            resources.GetString("_signalValueFontSizeComboBox.Items8"),
            resources.GetString("_signalValueFontSizeComboBox.Items9")});
            this._signalValueFontSizeComboBox.Name = "_signalValueFontSizeComboBox";
            this._signalValueFontSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSignalValueFontSizeChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this._signalValueFontSizeComboBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this._signalColorButton, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._signalValueFontSizeLabel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._signalColorLabel, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this._clipTraceCheckbox, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._showValuesCheckbox, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this._drawAsStepPlotCheckbox, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this._fillSignalCheckBox, 0, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // _signalColorButton
            // 
            resources.ApplyResources(this._signalColorButton, "_signalColorButton");
            this._signalColorButton.DefaultColor = System.Drawing.Color.Black;
            this._signalColorButton.Image = ((System.Drawing.Image)(resources.GetObject("_signalColorButton.Image")));
            this._signalColorButton.Name = "_signalColorButton";
            this._signalColorButton.SelectedColor = System.Drawing.Color.Black;
            this._signalColorButton.ColorChanged += new System.EventHandler(this.OnSignalColorChanged);
            // 
            // SignalPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this._signalColorFlowLayoutPanel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SignalPropertiesControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _signalLabel;
        private System.Windows.Forms.TextBox _signalLabelTextBox;
        private System.Windows.Forms.CheckBox _clipTraceCheckbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _signalTypeTextBox;
        private BraneRix.UI.Forms.Controls.ColorButton _signalColorButton;
        private System.Windows.Forms.Label _signalColorLabel;
        private System.Windows.Forms.CheckBox _showValuesCheckbox;
        private System.Windows.Forms.CheckBox _fillSignalCheckBox;
        private System.Windows.Forms.CheckBox _drawAsStepPlotCheckbox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel _signalColorFlowLayoutPanel;
        private System.Windows.Forms.Label _signalValueFontSizeLabel;
        private System.Windows.Forms.ComboBox _signalValueFontSizeComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
}
