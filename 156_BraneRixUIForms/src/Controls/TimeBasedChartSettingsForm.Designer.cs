namespace BraneRix.UI.Forms.Controls
{
    partial class TimeBasedChartSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeBasedChartSettings));
            this._eventGroupBox = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._entGroupLabel = new System.Windows.Forms.Label();
            this._markerGroupComboBox = new System.Windows.Forms.ComboBox();
            this._displayGroupBox = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._timeLabel = new System.Windows.Forms.Label();
            this._fixedTimeTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._minutesLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._showRecordingTimeRadioButton = new System.Windows.Forms.RadioButton();
            this._showOnlyScoringTimeRadioButton = new System.Windows.Forms.RadioButton();
            this._showFixedTimeRadioButton = new System.Windows.Forms.RadioButton();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this._eventGroupBox.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._displayGroupBox.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // _eventGroupBox
            // 
            this._eventGroupBox.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this._eventGroupBox, "_eventGroupBox");
            this._eventGroupBox.Name = "_eventGroupBox";
            this._eventGroupBox.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._entGroupLabel);
            this.flowLayoutPanel1.Controls.Add(this._markerGroupComboBox);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _entGroupLabel
            // 
            resources.ApplyResources(this._entGroupLabel, "_entGroupLabel");
            this._entGroupLabel.Name = "_entGroupLabel";
            // 
            // _markerGroupComboBox
            // 
            resources.ApplyResources(this._markerGroupComboBox, "_markerGroupComboBox");
            this._markerGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._markerGroupComboBox.DropDownWidth = 156;
            this._markerGroupComboBox.FormattingEnabled = true;
            this._markerGroupComboBox.Name = "_markerGroupComboBox";
            this._markerGroupComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedGroupChanged);
            // 
            // _displayGroupBox
            // 
            this._displayGroupBox.Controls.Add(this.flowLayoutPanel2);
            this._displayGroupBox.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this._displayGroupBox, "_displayGroupBox");
            this._displayGroupBox.Name = "_displayGroupBox";
            this._displayGroupBox.TabStop = false;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this._timeLabel);
            this.flowLayoutPanel2.Controls.Add(this._fixedTimeTextBox);
            this.flowLayoutPanel2.Controls.Add(this._minutesLabel);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _timeLabel
            // 
            resources.ApplyResources(this._timeLabel, "_timeLabel");
            this._timeLabel.Name = "_timeLabel";
            // 
            // _fixedTimeTextBox
            // 
            resources.ApplyResources(this._fixedTimeTextBox, "_fixedTimeTextBox");
            this._fixedTimeTextBox.Name = "_fixedTimeTextBox";
            this._fixedTimeTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._fixedTimeTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._fixedTimeTextBox_Validating);
            // 
            // _minutesLabel
            // 
            resources.ApplyResources(this._minutesLabel, "_minutesLabel");
            this._minutesLabel.Name = "_minutesLabel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._showRecordingTimeRadioButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._showOnlyScoringTimeRadioButton, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._showFixedTimeRadioButton, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _showRecordingTimeRadioButton
            // 
            resources.ApplyResources(this._showRecordingTimeRadioButton, "_showRecordingTimeRadioButton");
            this._showRecordingTimeRadioButton.Checked = true;
            this._showRecordingTimeRadioButton.Name = "_showRecordingTimeRadioButton";
            this._showRecordingTimeRadioButton.TabStop = true;
            this._showRecordingTimeRadioButton.UseVisualStyleBackColor = true;
            this._showRecordingTimeRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtonsChanged);
            // 
            // _showOnlyScoringTimeRadioButton
            // 
            resources.ApplyResources(this._showOnlyScoringTimeRadioButton, "_showOnlyScoringTimeRadioButton");
            this._showOnlyScoringTimeRadioButton.Name = "_showOnlyScoringTimeRadioButton";
            this._showOnlyScoringTimeRadioButton.UseVisualStyleBackColor = true;
            this._showOnlyScoringTimeRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtonsChanged);
            // 
            // _showFixedTimeRadioButton
            // 
            resources.ApplyResources(this._showFixedTimeRadioButton, "_showFixedTimeRadioButton");
            this._showFixedTimeRadioButton.Name = "_showFixedTimeRadioButton";
            this._showFixedTimeRadioButton.UseVisualStyleBackColor = true;
            this._showFixedTimeRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtonsChanged);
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
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this._eventGroupBox);
            this.flowLayoutPanel3.Controls.Add(this._displayGroupBox);
            this.flowLayoutPanel3.Controls.Add(this.flowLayoutPanel4);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // flowLayoutPanel4
            // 
            resources.ApplyResources(this.flowLayoutPanel4, "flowLayoutPanel4");
            this.flowLayoutPanel4.Controls.Add(this._cancelButton);
            this.flowLayoutPanel4.Controls.Add(this._okButton);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            // 
            // TimeBasedChartSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeBasedChartSettings";
            this._eventGroupBox.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._displayGroupBox.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox _eventGroupBox;
        private System.Windows.Forms.Label _entGroupLabel;
        private System.Windows.Forms.ComboBox _markerGroupComboBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.GroupBox _displayGroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton _showRecordingTimeRadioButton;
        private System.Windows.Forms.RadioButton _showOnlyScoringTimeRadioButton;
        private System.Windows.Forms.RadioButton _showFixedTimeRadioButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label _timeLabel;
        private NumericTextBox _fixedTimeTextBox;
        private System.Windows.Forms.Label _minutesLabel;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
    }
}
