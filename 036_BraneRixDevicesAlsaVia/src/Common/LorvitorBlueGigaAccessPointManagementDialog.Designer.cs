using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.Devices.AlsaVia.Common
{
    partial class LorvitorBlueGigaAccessPointManagementDialog
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Button _cancelButton;
        private Button _okButton;
        private TableLayoutPanel tableLayoutPanel2;
        private Button button1;
        private ListView _bdaListView;
        private ColumnHeader _deviceTypeColumn;
        private Label label1;
        private FlowLayoutPanel flowLayoutPanel1;
        private RadioButton _serialNumberRadioButton;
        private NumericTextBox _serialNumberTextBox;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel3;
        private RadioButton _searchForRadioButton;
        private ErrorProvider _errorProvider;
        private RadioButton _bdaRadioButton;
        private MaskedTextBox _bdaTextBox;
        private ColumnHeader _serialNumberColumn;
        private ColumnHeader _deviceNameColumn;
        private TableLayoutPanel tableLayoutPanel3;
        private PictureBox _progressPictureBox;
        private Label _progressLabel;
        private Timer _progressTimer;
        private ColumnHeader _bdaColumn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvitorBlueGigaAccessPointManagementDialog));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label1 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._serialNumberRadioButton = new RadioButton();
            this._serialNumberTextBox = new NumericTextBox();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this._bdaRadioButton = new RadioButton();
            this._bdaTextBox = new MaskedTextBox();
            this.flowLayoutPanel3 = new FlowLayoutPanel();
            this._searchForRadioButton = new RadioButton();
            this._bdaListView = new ListView();
            this._deviceTypeColumn = new ColumnHeader();
            this._deviceNameColumn = new ColumnHeader();
            this._serialNumberColumn = new ColumnHeader();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.button1 = new Button();
            this._progressPictureBox = new PictureBox();
            this._progressLabel = new Label();
            this._cancelButton = new Button();
            this._okButton = new Button();
            this._errorProvider = new ErrorProvider(this.components);
            this._progressTimer = new Timer(this.components);
            this._bdaColumn = new ColumnHeader();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)(this._progressPictureBox)).BeginInit();
            ((ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel3, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this._bdaListView, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._serialNumberRadioButton);
            this.flowLayoutPanel1.Controls.Add(this._serialNumberTextBox);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _serialNumberRadioButton
            // 
            resources.ApplyResources(this._serialNumberRadioButton, "_serialNumberRadioButton");
            this._serialNumberRadioButton.Name = "_serialNumberRadioButton";
            this._serialNumberRadioButton.TabStop = true;
            this._serialNumberRadioButton.UseVisualStyleBackColor = true;
            this._serialNumberRadioButton.CheckedChanged += new System.EventHandler(this._serialNumberRadioButton_CheckedChanged);
            // 
            // _serialNumberTextBox
            // 
            resources.ApplyResources(this._serialNumberTextBox, "_serialNumberTextBox");
            this._serialNumberTextBox.Name = "_serialNumberTextBox";
            this._serialNumberTextBox.Type = NumericType.Integer;
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._bdaRadioButton);
            this.flowLayoutPanel2.Controls.Add(this._bdaTextBox);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _bdaRadioButton
            // 
            resources.ApplyResources(this._bdaRadioButton, "_bdaRadioButton");
            this._bdaRadioButton.Name = "_bdaRadioButton";
            this._bdaRadioButton.TabStop = true;
            this._bdaRadioButton.UseVisualStyleBackColor = true;
            this._bdaRadioButton.CheckedChanged += new System.EventHandler(this._bdaRadioButton_CheckedChanged);
            // 
            // _bdaTextBox
            // 
            resources.ApplyResources(this._bdaTextBox, "_bdaTextBox");
            this._bdaTextBox.Name = "_bdaTextBox";
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this._searchForRadioButton);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // _searchForRadioButton
            // 
            resources.ApplyResources(this._searchForRadioButton, "_searchForRadioButton");
            this._searchForRadioButton.Name = "_searchForRadioButton";
            this._searchForRadioButton.TabStop = true;
            this._searchForRadioButton.UseVisualStyleBackColor = true;
            this._searchForRadioButton.CheckedChanged += new System.EventHandler(this._searchForRadioButton_CheckedChanged);
            // 
            // _bdaListView
            // 
            resources.ApplyResources(this._bdaListView, "_bdaListView");
            this._bdaListView.Columns.AddRange(new ColumnHeader[] {
                this._deviceTypeColumn,
                this._deviceNameColumn,
                this._serialNumberColumn,
                this._bdaColumn});
            this._bdaListView.FullRowSelect = true;
            this._bdaListView.HideSelection = false;
            this._bdaListView.Name = "_bdaListView";
            this._bdaListView.UseCompatibleStateImageBehavior = false;
            this._bdaListView.View = View.Details;
            // 
            // _deviceTypeColumn
            // 
            resources.ApplyResources(this._deviceTypeColumn, "_deviceTypeColumn");
            // 
            // _deviceNameColumn
            // 
            resources.ApplyResources(this._deviceNameColumn, "_deviceNameColumn");
            // 
            // _serialNumberColumn
            // 
            resources.ApplyResources(this._serialNumberColumn, "_serialNumberColumn");
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.button1, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this._progressPictureBox, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._progressLabel, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // _progressPictureBox
            // 
            this._progressPictureBox.Image = BraneRix.Devices.AlsaVia.Properties.Resources.spinner;
            resources.ApplyResources(this._progressPictureBox, "_progressPictureBox");
            this._progressPictureBox.Name = "_progressPictureBox";
            this._progressPictureBox.TabStop = false;
            // 
            // _progressLabel
            // 
            resources.ApplyResources(this._progressLabel, "_progressLabel");
            this._progressLabel.Name = "_progressLabel";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _progressTimer
            // 
            this._progressTimer.Interval = 1000;
            this._progressTimer.Tick += new System.EventHandler(this._progressTimer_Tick);
            // 
            // _bdaColumn
            // 
            resources.ApplyResources(this._bdaColumn, "_bdaColumn");
            // 
            // LorvitorBlueGigaAccessPointManagementDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LorvitorBlueGigaAccessPointManagementDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.LorvitorBlueGigaAccessPointManagementDialog_FormClosing);
            this.Load += new System.EventHandler(this.LorvitorBlueGigaAccessPointManagementDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((ISupportInitialize)(this._progressPictureBox)).EndInit();
            ((ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
