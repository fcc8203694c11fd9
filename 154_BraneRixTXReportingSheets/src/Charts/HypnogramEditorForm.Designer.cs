namespace BraneRix.TXReportingSheets.Charts
{
    partial class HypnogramEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( HypnogramEditorForm ) );
            this.label3 = new System.Windows.Forms.Label();
            this._markerGroupListBox = new System.Windows.Forms.ComboBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider( this.components );
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._showTimeGrid = new System.Windows.Forms.CheckBox();
            this._showTimeAxis = new System.Windows.Forms.CheckBox();
            this._showValueAxis = new System.Windows.Forms.CheckBox();
            this._showYLabel = new System.Windows.Forms.CheckBox();
            this._drawBorder = new System.Windows.Forms.CheckBox();
            this._showValueGrid = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this._selectPeriodCombo = new BraneRix.UI.Forms.Controls.SelectPeriodCombo();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources( this.label3, "label3" );
            this.label3.Name = "label3";
            // 
            // _markerGroupListBox
            // 
            this._markerGroupListBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._markerGroupListBox.FormattingEnabled = true;
            resources.ApplyResources( this._markerGroupListBox, "_markerGroupListBox" );
            this._markerGroupListBox.Name = "_markerGroupListBox";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _cancelButton
            // 
            resources.ApplyResources( this._cancelButton, "_cancelButton" );
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources( this._okButton, "_okButton" );
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources( this.flowLayoutPanel1, "flowLayoutPanel1" );
            this.flowLayoutPanel1.Controls.Add( this._cancelButton );
            this.flowLayoutPanel1.Controls.Add( this._okButton );
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _showTimeGrid
            // 
            resources.ApplyResources( this._showTimeGrid, "_showTimeGrid" );
            this._showTimeGrid.Name = "_showTimeGrid";
            this._showTimeGrid.UseVisualStyleBackColor = true;
            // 
            // _showTimeAxis
            // 
            resources.ApplyResources( this._showTimeAxis, "_showTimeAxis" );
            this._showTimeAxis.Name = "_showTimeAxis";
            this._showTimeAxis.UseVisualStyleBackColor = true;
            // 
            // _showValueAxis
            // 
            resources.ApplyResources( this._showValueAxis, "_showValueAxis" );
            this._showValueAxis.Name = "_showValueAxis";
            this._showValueAxis.UseVisualStyleBackColor = true;
            // 
            // _showYLabel
            // 
            resources.ApplyResources( this._showYLabel, "_showYLabel" );
            this._showYLabel.Name = "_showYLabel";
            this._showYLabel.UseVisualStyleBackColor = true;
            // 
            // _drawBorder
            // 
            resources.ApplyResources( this._drawBorder, "_drawBorder" );
            this._drawBorder.Name = "_drawBorder";
            this._drawBorder.UseVisualStyleBackColor = true;
            // 
            // _showValueGrid
            // 
            resources.ApplyResources( this._showValueGrid, "_showValueGrid" );
            this._showValueGrid.Name = "_showValueGrid";
            this._showValueGrid.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // _selectPeriodCombo
            // 
            this._selectPeriodCombo.BackColor = System.Drawing.SystemColors.Control;
            this._selectPeriodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._selectPeriodCombo.FormattingEnabled = true;
            resources.ApplyResources( this._selectPeriodCombo, "_selectPeriodCombo" );
            this._selectPeriodCombo.Name = "_selectPeriodCombo";
            // 
            // HypnogramEditorForm
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add( this.label1 );
            this.Controls.Add( this._selectPeriodCombo );
            this.Controls.Add( this._drawBorder );
            this.Controls.Add( this._showValueGrid );
            this.Controls.Add( this._showTimeGrid );
            this.Controls.Add( this._showYLabel );
            this.Controls.Add( this._showTimeAxis );
            this.Controls.Add( this._showValueAxis );
            this.Controls.Add( this.flowLayoutPanel1 );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this._markerGroupListBox );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HypnogramEditorForm";
            this.Load += new System.EventHandler( this.SignalOverviewSubReportEditor_Load );
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox _markerGroupListBox;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox _showTimeGrid;
        private System.Windows.Forms.CheckBox _showTimeAxis;
        private System.Windows.Forms.CheckBox _showValueAxis;
        private System.Windows.Forms.CheckBox _showYLabel;
        private System.Windows.Forms.CheckBox _drawBorder;
        private System.Windows.Forms.CheckBox _showValueGrid;
        private System.Windows.Forms.Label label1;
        private BraneRix.UI.Forms.Controls.SelectPeriodCombo _selectPeriodCombo;
    }
}
