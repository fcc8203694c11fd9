using System.Windows;
using System.Windows.Forms;

namespace QuadeZo.ZentevikDevicesUI
{
    /// <summary>
    /// LoFloDeviceSettingsControl class.
    /// </summary>
    public partial class LoFloDeviceSettingsControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label barometricPressureLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private BraneRix.UI.Forms.Controls.NumericTextBox pressureInput;
        private System.Windows.Forms.Label pressureLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.ErrorProvider errorProvider;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.barometricPressureLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.pressureLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pressureInput = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.tableLayoutPanel.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.45308F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59.54692F));
            this.tableLayoutPanel.Controls.Add(this.barometricPressureLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanel, 1, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(321, 30);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // barometricPressureLabel
            // 
            this.barometricPressureLabel.AutoSize = true;
            this.barometricPressureLabel.CausesValidation = false;
            this.barometricPressureLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.barometricPressureLabel.Location = new System.Drawing.Point(3, 7);
            this.barometricPressureLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 5);
            this.barometricPressureLabel.Name = "barometricPressureLabel";
            this.barometricPressureLabel.Size = new System.Drawing.Size(107, 18);
            this.barometricPressureLabel.TabIndex = 0;
            this.barometricPressureLabel.Text = "Barometric Pressure";
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.pressureInput);
            this.flowLayoutPanel.Controls.Add(this.pressureLabel);
            this.flowLayoutPanel.Location = new System.Drawing.Point(129, 0);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(184, 28);
            this.flowLayoutPanel.TabIndex = 4;
            // 
            // pressureLabel
            // 
            this.pressureLabel.CausesValidation = false;
            this.pressureLabel.Location = new System.Drawing.Point(60, 7);
            this.pressureLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 5);
            this.pressureLabel.Name = "pressureLabel";
            this.pressureLabel.Size = new System.Drawing.Size(74, 13);
            this.pressureLabel.TabIndex = 4;
            this.pressureLabel.Text = "mm of Mercury";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // pressureInput
            // 
            this.pressureInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pressureInput.Location = new System.Drawing.Point(10, 5);
            this.pressureInput.Margin = new System.Windows.Forms.Padding(10, 5, 3, 5);
            this.pressureInput.Name = "pressureInput";
            this.pressureInput.Size = new System.Drawing.Size(44, 20);
            this.pressureInput.TabIndex = 3;
            this.pressureInput.Text = "0";
            this.pressureInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.pressureInput.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            this.pressureInput.TextChanged += new System.EventHandler(this.PressureInputTextChanged);
            // 
            // LoFloDeviceSettingsControl
            // 
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "LoFloDeviceSettingsControl";
            this.Size = new System.Drawing.Size(321, 30);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
