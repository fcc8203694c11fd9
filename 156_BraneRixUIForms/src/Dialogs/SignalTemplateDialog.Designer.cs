using Lorvitor.ApplicationModel.ViewModels;

namespace BraneRix.UI.Forms.Dialogs
{
    partial class SignalTemplateDialog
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalTemplateDialog));
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._labelTextyBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._unitTextBox = new System.Windows.Forms.TextBox();
            this._autoMagnitudeCheckBox = new System.Windows.Forms.CheckBox();
            this._magnitudeComboBox = new System.Windows.Forms.ComboBox();
            this._autoDecimalsCheckBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this._decimalsTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._unit4Label = new System.Windows.Forms.Label();
            this._unit3Label = new System.Windows.Forms.Label();
            this._unit2Label = new System.Windows.Forms.Label();
            this._unit1Label = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this._signalTypeTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._axisHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._axisLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._axisMaxTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._axisMinTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._labelTextyBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this._unitTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._autoMagnitudeCheckBox, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this._magnitudeComboBox, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this._autoDecimalsCheckBox, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this._decimalsTextBox, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this._unit4Label, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this._unit3Label, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this._unit2Label, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this._unit1Label, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._signalTypeTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._axisHighTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._axisLowTextBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this._axisMaxTextBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this._axisMinTextBox, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 11);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _labelTextyBox
            // 
            resources.ApplyResources(this._labelTextyBox, "_labelTextyBox");
            this.tableLayoutPanel1.SetColumnSpan(this._labelTextyBox, 2);
            this._labelTextyBox.Name = "_labelTextyBox";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // _unitTextBox
            // 
            resources.ApplyResources(this._unitTextBox, "_unitTextBox");
            this.tableLayoutPanel1.SetColumnSpan(this._unitTextBox, 2);
            this._unitTextBox.Name = "_unitTextBox";
            this._unitTextBox.TextChanged += new System.EventHandler(this._unitTextBox_TextChanged);
            // 
            // _autoMagnitudeCheckBox
            // 
            resources.ApplyResources(this._autoMagnitudeCheckBox, "_autoMagnitudeCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this._autoMagnitudeCheckBox, 2);
            this._autoMagnitudeCheckBox.Name = "_autoMagnitudeCheckBox";
            this._autoMagnitudeCheckBox.UseVisualStyleBackColor = true;
            // 
            // _magnitudeComboBox
            // 
            resources.ApplyResources(this._magnitudeComboBox, "_magnitudeComboBox");
            this._magnitudeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._magnitudeComboBox.FormattingEnabled = true;
            this._magnitudeComboBox.Items.AddRange(new object[] {
            resources.GetString("_magnitudeComboBox.Items"),
            resources.GetString("_magnitudeComboBox.Items1"),
            resources.GetString("_magnitudeComboBox.Items2"),
            resources.GetString("_magnitudeComboBox.Items3"),
            resources.GetString("_magnitudeComboBox.Items4"),
            resources.GetString("_magnitudeComboBox.Items5"),
            resources.GetString("_magnitudeComboBox.Items6"),
            resources.GetString("_magnitudeComboBox.Items7")});
            this._magnitudeComboBox.Name = "_magnitudeComboBox";
            // 
            // _autoDecimalsCheckBox
            // 
            resources.ApplyResources(this._autoDecimalsCheckBox, "_autoDecimalsCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this._autoDecimalsCheckBox, 2);
            this._autoDecimalsCheckBox.Name = "_autoDecimalsCheckBox";
            this._autoDecimalsCheckBox.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // _decimalsTextBox
            // 
            resources.ApplyResources(this._decimalsTextBox, "_decimalsTextBox");
            this._decimalsTextBox.Name = "_decimalsTextBox";
            this._decimalsTextBox.Type = NumericType.Floating;
            // 
            // _unit4Label
            // 
            resources.ApplyResources(this._unit4Label, "_unit4Label");
            this._unit4Label.Name = "_unit4Label";
            // 
            // _unit3Label
            // 
            resources.ApplyResources(this._unit3Label, "_unit3Label");
            this._unit3Label.Name = "_unit3Label";
            // 
            // _unit2Label
            // 
            resources.ApplyResources(this._unit2Label, "_unit2Label");
            this._unit2Label.Name = "_unit2Label";
            // 
            // _unit1Label
            // 
            resources.ApplyResources(this._unit1Label, "_unit1Label");
            this._unit1Label.Name = "_unit1Label";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // _signalTypeTextBox
            // 
            resources.ApplyResources(this._signalTypeTextBox, "_signalTypeTextBox");
            this.tableLayoutPanel1.SetColumnSpan(this._signalTypeTextBox, 2);
            this._signalTypeTextBox.Name = "_signalTypeTextBox";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _axisHighTextBox
            // 
            resources.ApplyResources(this._axisHighTextBox, "_axisHighTextBox");
            this._axisHighTextBox.Name = "_axisHighTextBox";
            this._axisHighTextBox.Type = NumericType.Floating;
            // 
            // _axisLowTextBox
            // 
            resources.ApplyResources(this._axisLowTextBox, "_axisLowTextBox");
            this._axisLowTextBox.Name = "_axisLowTextBox";
            this._axisLowTextBox.Type = NumericType.Floating;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // _axisMaxTextBox
            // 
            resources.ApplyResources(this._axisMaxTextBox, "_axisMaxTextBox");
            this._axisMaxTextBox.Name = "_axisMaxTextBox";
            this._axisMaxTextBox.Type = NumericType.Floating;
            // 
            // _axisMinTextBox
            // 
            resources.ApplyResources(this._axisMinTextBox, "_axisMinTextBox");
            this._axisMinTextBox.Name = "_axisMinTextBox";
            this._axisMinTextBox.Type = NumericType.Floating;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.tableLayoutPanel1.SetColumnSpan(this.label9, 3);
            this.label9.Name = "label9";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // SignalTemplateDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignalTemplateDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SignalTemplateDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _labelTextyBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox _unitTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _axisLowTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _axisHighTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _axisMinTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _axisMaxTextBox;
        private System.Windows.Forms.CheckBox _autoMagnitudeCheckBox;
        private System.Windows.Forms.ComboBox _magnitudeComboBox;
        private System.Windows.Forms.CheckBox _autoDecimalsCheckBox;
        private System.Windows.Forms.Label label7;
        private BraneRix.UI.Forms.Controls.NumericTextBox _decimalsTextBox;
        private System.Windows.Forms.Label _unit4Label;
        private System.Windows.Forms.Label _unit3Label;
        private System.Windows.Forms.Label _unit2Label;
        private System.Windows.Forms.Label _unit1Label;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox _signalTypeTextBox;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label label9;
    }
}
