using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.ReportingSheets.Options
{
    partial class ReportOptionsPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label _avalableOptionsLabel;
        private TextBox _availableOptionsDescriptionLabel;
        private BraneRix.UI.Forms.Controls.LabelWithUnderline _reportNameLabel;
        private System.Windows.Forms.TableLayoutPanel FilenameAndLocationTLP;
        private System.Windows.Forms.Label _reportFilenameLabel;
        private System.Windows.Forms.Label _exportLocationLabel;
        private System.Windows.Forms.TextBox _reportFilenameTextBox;
        private System.Windows.Forms.TextBox _saveLocationTextBox;
        private System.Windows.Forms.CheckBox _saveToRecordingFolderCheckBox;
        private System.Windows.Forms.CheckBox _showReportExportUICheckBox;
        private ErrorProvider _errorProvider;
        private FlowLayoutPanel _reportsSettingsFlowPanel;
        private Button _browseSaveLocationButton;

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
            this.components = new System.ComponentModel.Container();
            this._avalableOptionsLabel = new System.Windows.Forms.Label();
            this._availableOptionsDescriptionLabel = new System.Windows.Forms.TextBox();
            this._reportNameLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.FilenameAndLocationTLP = new System.Windows.Forms.TableLayoutPanel();
            this._reportFilenameLabel = new System.Windows.Forms.Label();
            this._exportLocationLabel = new System.Windows.Forms.Label();
            this._reportFilenameTextBox = new System.Windows.Forms.TextBox();
            this._browseSaveLocationButton = new System.Windows.Forms.Button();
            this._showReportExportUICheckBox = new System.Windows.Forms.CheckBox();
            this._saveLocationTextBox = new System.Windows.Forms.TextBox();
            this._saveToRecordingFolderCheckBox = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._reportsSettingsFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.FilenameAndLocationTLP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._reportsSettingsFlowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _avalableOptionsLabel
            // 
            this._avalableOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._avalableOptionsLabel.AutoSize = true;
            this._avalableOptionsLabel.Location = new System.Drawing.Point(3, 130);
            this._avalableOptionsLabel.Name = "_avalableOptionsLabel";
            this._avalableOptionsLabel.Size = new System.Drawing.Size(92, 13);
            this._avalableOptionsLabel.TabIndex = 4;
            this._avalableOptionsLabel.Text = "Available Options:";
            // 
            // _availableOptionsDescriptionLabel
            // 
            this._availableOptionsDescriptionLabel.BackColor = System.Drawing.Color.White;
            this._availableOptionsDescriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._availableOptionsDescriptionLabel.Location = new System.Drawing.Point(3, 146);
            this._availableOptionsDescriptionLabel.Multiline = true;
            this._availableOptionsDescriptionLabel.Name = "_availableOptionsDescriptionLabel";
            this._availableOptionsDescriptionLabel.ReadOnly = true;
            this._availableOptionsDescriptionLabel.Size = new System.Drawing.Size(550, 130);
            this._availableOptionsDescriptionLabel.TabIndex = 5;
            this._availableOptionsDescriptionLabel.Text = "-";
            // 
            // _reportNameLabel
            // 
            this._reportNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._reportNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this._reportNameLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._reportNameLabel.ImeMode = ImeMode.NoControl;
            this._reportNameLabel.Location = new System.Drawing.Point(3, 0);
            this._reportNameLabel.Name = "_reportNameLabel";
            this._reportNameLabel.Size = new System.Drawing.Size(565, 23);
            this._reportNameLabel.TabIndex = 0;
            this._reportNameLabel.Text = "Report Name and Save Location";
            this._reportNameLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // FilenameAndLocationTLP
            // 
            this.FilenameAndLocationTLP.AutoSize = true;
            this.FilenameAndLocationTLP.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.FilenameAndLocationTLP.ColumnCount = 3;
            this.FilenameAndLocationTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.FilenameAndLocationTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.FilenameAndLocationTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.FilenameAndLocationTLP.Controls.Add(this._reportFilenameLabel, 0, 0);
            this.FilenameAndLocationTLP.Controls.Add(this._exportLocationLabel, 0, 2);
            this.FilenameAndLocationTLP.Controls.Add(this._reportFilenameTextBox, 1, 0);
            this.FilenameAndLocationTLP.Controls.Add(this._browseSaveLocationButton, 2, 2);
            this.FilenameAndLocationTLP.Controls.Add(this._showReportExportUICheckBox, 1, 3);
            this.FilenameAndLocationTLP.Controls.Add(this._saveLocationTextBox, 1, 2);
            this.FilenameAndLocationTLP.Controls.Add(this._saveToRecordingFolderCheckBox, 1, 1);
            this.FilenameAndLocationTLP.Location = new System.Drawing.Point(3, 26);
            this.FilenameAndLocationTLP.Name = "FilenameAndLocationTLP";
            this.FilenameAndLocationTLP.RowCount = 4;
            this.FilenameAndLocationTLP.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.FilenameAndLocationTLP.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.FilenameAndLocationTLP.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.FilenameAndLocationTLP.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.FilenameAndLocationTLP.Size = new System.Drawing.Size(565, 101);
            this.FilenameAndLocationTLP.TabIndex = 1;
            // 
            // _reportFilenameLabel
            // 
            this._reportFilenameLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._reportFilenameLabel.AutoSize = true;
            this._reportFilenameLabel.Location = new System.Drawing.Point(3, 6);
            this._reportFilenameLabel.Name = "_reportFilenameLabel";
            this._reportFilenameLabel.Size = new System.Drawing.Size(92, 13);
            this._reportFilenameLabel.TabIndex = 0;
            this._reportFilenameLabel.Text = "Report File Name:";
            this._reportFilenameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _exportLocationLabel
            // 
            this._exportLocationLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._exportLocationLabel.AutoSize = true;
            this._exportLocationLabel.Location = new System.Drawing.Point(16, 57);
            this._exportLocationLabel.Name = "_exportLocationLabel";
            this._exportLocationLabel.Size = new System.Drawing.Size(79, 13);
            this._exportLocationLabel.TabIndex = 3;
            this._exportLocationLabel.Text = "Save Location:";
            this._exportLocationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _reportFilenameTextBox
            // 
            this._reportFilenameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._reportFilenameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._reportFilenameTextBox.Location = new System.Drawing.Point(101, 3);
            this._reportFilenameTextBox.Name = "_reportFilenameTextBox";
            this._reportFilenameTextBox.Size = new System.Drawing.Size(429, 20);
            this._reportFilenameTextBox.TabIndex = 1;
            this._reportFilenameTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _browseSaveLocationButton
            // 
            this._browseSaveLocationButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._browseSaveLocationButton.AutoSize = true;
            this._browseSaveLocationButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._browseSaveLocationButton.Location = new System.Drawing.Point(536, 52);
            this._browseSaveLocationButton.Name = "_browseSaveLocationButton";
            this._browseSaveLocationButton.Size = new System.Drawing.Size(26, 23);
            this._browseSaveLocationButton.TabIndex = 7;
            this._browseSaveLocationButton.Text = "...";
            this._browseSaveLocationButton.UseVisualStyleBackColor = true;
            this._browseSaveLocationButton.Click += new System.EventHandler(this._browseSaveLocationButton_Click);
            // 
            // _showReportExportUICheckBox
            // 
            this._showReportExportUICheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._showReportExportUICheckBox.AutoSize = true;
            this._showReportExportUICheckBox.Location = new System.Drawing.Point(101, 81);
            this._showReportExportUICheckBox.Name = "_showReportExportUICheckBox";
            this._showReportExportUICheckBox.Size = new System.Drawing.Size(429, 17);
            this._showReportExportUICheckBox.TabIndex = 5;
            this._showReportExportUICheckBox.Text = "Automatically export to:";
            this._showReportExportUICheckBox.UseVisualStyleBackColor = true;
            this._showReportExportUICheckBox.CheckedChanged += new System.EventHandler(this.SaveToRecordingFolderChecked);
            // 
            // _saveLocationTextBox
            // 
            this._saveLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._saveLocationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._saveLocationTextBox.Location = new System.Drawing.Point(101, 53);
            this._saveLocationTextBox.Name = "_saveLocationTextBox";
            this._saveLocationTextBox.Size = new System.Drawing.Size(429, 20);
            this._saveLocationTextBox.TabIndex = 0;
            this._saveLocationTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _saveToRecordingFolderCheckBox
            // 
            this._saveToRecordingFolderCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._saveToRecordingFolderCheckBox.AutoSize = true;
            this._saveToRecordingFolderCheckBox.Location = new System.Drawing.Point(101, 29);
            this._saveToRecordingFolderCheckBox.Name = "_saveToRecordingFolderCheckBox";
            this._saveToRecordingFolderCheckBox.Size = new System.Drawing.Size(429, 17);
            this._saveToRecordingFolderCheckBox.TabIndex = 2;
            this._saveToRecordingFolderCheckBox.Text = "To recording folder";
            this._saveToRecordingFolderCheckBox.UseVisualStyleBackColor = true;
            this._saveToRecordingFolderCheckBox.CheckedChanged += new System.EventHandler(this.SaveToRecordingFolderChecked);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _reportsSettingsFlowPanel
            // 
            this._reportsSettingsFlowPanel.AutoScroll = true;
            this._reportsSettingsFlowPanel.AutoSize = true;
            this._reportsSettingsFlowPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._reportsSettingsFlowPanel.Controls.Add(this._reportNameLabel);
            this._reportsSettingsFlowPanel.Controls.Add(this.FilenameAndLocationTLP);
            this._reportsSettingsFlowPanel.Controls.Add(this._avalableOptionsLabel);
            this._reportsSettingsFlowPanel.Controls.Add(this._availableOptionsDescriptionLabel);
            this._reportsSettingsFlowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._reportsSettingsFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._reportsSettingsFlowPanel.Location = new System.Drawing.Point(0, 0);
            this._reportsSettingsFlowPanel.Name = "_reportsSettingsFlowPanel";
            this._reportsSettingsFlowPanel.Size = new System.Drawing.Size(584, 625);
            this._reportsSettingsFlowPanel.TabIndex = 7;
            // 
            // ReportOptionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this._reportsSettingsFlowPanel);
            this.Name = "ReportOptionsPage";
            this.Size = new System.Drawing.Size(584, 625);
            this.FilenameAndLocationTLP.ResumeLayout(false);
            this.FilenameAndLocationTLP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._reportsSettingsFlowPanel.ResumeLayout(false);
            this._reportsSettingsFlowPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
