namespace BraneRix.TXReportingSheets
{
    partial class PositionGraphEditorForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PositionGraphEditorForm));
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._showTimeGrid = new System.Windows.Forms.CheckBox();
            this._showTimeAxis = new System.Windows.Forms.CheckBox();
            this._showValueAxis = new System.Windows.Forms.CheckBox();
            this._showYLabel = new System.Windows.Forms.CheckBox();
            this._drawBorder = new System.Windows.Forms.CheckBox();
            this._highlightSupinePositionCheckBox = new System.Windows.Forms.CheckBox();
            this._showValueAxisGrid = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this._selectPeriodCombo = new BraneRix.UI.Forms.Controls.SelectPeriodCombo();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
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
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _showTimeGrid
            // 
            resources.ApplyResources(this._showTimeGrid, "_showTimeGrid");
            this._showTimeGrid.Name = "_showTimeGrid";
            this._showTimeGrid.UseVisualStyleBackColor = true;
            // 
            // _showTimeAxis
            // 
            resources.ApplyResources(this._showTimeAxis, "_showTimeAxis");
            this._showTimeAxis.Name = "_showTimeAxis";
            this._showTimeAxis.UseVisualStyleBackColor = true;
            // 
            // _showValueAxis
            // 
            resources.ApplyResources(this._showValueAxis, "_showValueAxis");
            this._showValueAxis.Name = "_showValueAxis";
            this._showValueAxis.UseVisualStyleBackColor = true;
            // 
            // _showYLabel
            // 
            resources.ApplyResources(this._showYLabel, "_showYLabel");
            this._showYLabel.Name = "_showYLabel";
            this._showYLabel.UseVisualStyleBackColor = true;
            // 
            // _drawBorder
            // 
            resources.ApplyResources(this._drawBorder, "_drawBorder");
            this._drawBorder.Name = "_drawBorder";
            this._drawBorder.UseVisualStyleBackColor = true;
            // 
            // _highlightSupinePositionCheckBox
            // 
            resources.ApplyResources(this._highlightSupinePositionCheckBox, "_highlightSupinePositionCheckBox");
            this._highlightSupinePositionCheckBox.Name = "_highlightSupinePositionCheckBox";
            this._highlightSupinePositionCheckBox.UseVisualStyleBackColor = true;
            // 
            // _showValueAxisGrid
            // 
            resources.ApplyResources(this._showValueAxisGrid, "_showValueAxisGrid");
            this._showValueAxisGrid.Name = "_showValueAxisGrid";
            this._showValueAxisGrid.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _selectPeriodCombo
            // 
            this._selectPeriodCombo.BackColor = System.Drawing.SystemColors.Control;
            this._selectPeriodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._selectPeriodCombo.FormattingEnabled = true;
            resources.ApplyResources(this._selectPeriodCombo, "_selectPeriodCombo");
            this._selectPeriodCombo.Name = "_selectPeriodCombo";
            // 
            // PositionGraphEditorForm
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._selectPeriodCombo);
            this.Controls.Add(this._highlightSupinePositionCheckBox);
            this.Controls.Add(this._drawBorder);
            this.Controls.Add(this._showValueAxisGrid);
            this.Controls.Add(this._showTimeGrid);
            this.Controls.Add(this._showYLabel);
            this.Controls.Add(this._showTimeAxis);
            this.Controls.Add(this._showValueAxis);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PositionGraphEditorForm";
            this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox _showTimeGrid;
        private System.Windows.Forms.CheckBox _showTimeAxis;
        private System.Windows.Forms.CheckBox _showValueAxis;
        private System.Windows.Forms.CheckBox _showYLabel;
        private System.Windows.Forms.CheckBox _drawBorder;
        private System.Windows.Forms.CheckBox _highlightSupinePositionCheckBox;
        private System.Windows.Forms.CheckBox _showValueAxisGrid;
        private System.Windows.Forms.Label label1;
        private BraneRix.UI.Forms.Controls.SelectPeriodCombo _selectPeriodCombo;
    }
}
