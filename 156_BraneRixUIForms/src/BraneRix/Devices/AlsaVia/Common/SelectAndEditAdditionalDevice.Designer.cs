using System;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using log4net;

namespace BraneRix.Devices.AlsaVia.Common
{
    public partial class SelectAndEditAdditionalDevice
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(SelectAndEditAdditionalDevice));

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAndEditAdditionalDevice));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._deviveNameLabel = new System.Windows.Forms.Label();
            this._pinLabel = new System.Windows.Forms.Label();
            this._bdaLabel = new System.Windows.Forms.Label();
            this._bdaTextBox = new System.Windows.Forms.MaskedTextBox();
            this._pinNumberTextBox = new System.Windows.Forms.MaskedTextBox();
            this._connectingPictureBox = new System.Windows.Forms.PictureBox();
            this._connectionStatusPictureBox = new System.Windows.Forms.PictureBox();
            this._connectionStatusLabel = new System.Windows.Forms.Label();
            this._pairButton = new System.Windows.Forms.Button();
            this._devicePictureBox = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._deviceLogoFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._connectingPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._connectionStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this._deviceLogoFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._deviveNameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._pinLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._bdaLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._bdaTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._pinNumberTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._connectingPictureBox, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._connectionStatusPictureBox, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._connectionStatusLabel, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this._pairButton, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _deviveNameLabel
            // 
            resources.ApplyResources(this._deviveNameLabel, "_deviveNameLabel");
            this.tableLayoutPanel1.SetColumnSpan(this._deviveNameLabel, 2);
            this._deviveNameLabel.Name = "_deviveNameLabel";
            // 
            // _pinLabel
            // 
            resources.ApplyResources(this._pinLabel, "_pinLabel");
            this._pinLabel.Name = "_pinLabel";
            // 
            // _bdaLabel
            // 
            resources.ApplyResources(this._bdaLabel, "_bdaLabel");
            this._bdaLabel.Name = "_bdaLabel";
            // 
            // _bdaTextBox
            // 
            this._bdaTextBox.AllowPromptAsInput = false;
            resources.ApplyResources(this._bdaTextBox, "_bdaTextBox");
            this._bdaTextBox.AsciiOnly = true;
            this._bdaTextBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this._bdaTextBox.Name = "_bdaTextBox";
            this._bdaTextBox.TextChanged += new System.EventHandler(OnBdaTextBoxTextChanged);
            this._bdaTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._bdaTextBox_KeyDown);
            this._bdaTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._bdaTextBox_KeyPress);
            // 
            // _pinNumberTextBox
            // 
            resources.ApplyResources(this._pinNumberTextBox, "_pinNumberTextBox");
            this._pinNumberTextBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this._pinNumberTextBox.Name = "_pinNumberTextBox";
            this._pinNumberTextBox.TextChanged += new System.EventHandler(this._pinNumberTextBox_TextChanged);
            // 
            // _connectingPictureBox
            // 
            resources.ApplyResources(this._connectingPictureBox, "_connectingPictureBox");
            this._connectingPictureBox.Name = "_connectingPictureBox";
            this._connectingPictureBox.TabStop = false;
            // 
            // _connectionStatusPictureBox
            // 
            resources.ApplyResources(this._connectionStatusPictureBox, "_connectionStatusPictureBox");
            this._connectionStatusPictureBox.Name = "_connectionStatusPictureBox";
            this._connectionStatusPictureBox.TabStop = false;
            // 
            // _connectionStatusLabel
            // 
            resources.ApplyResources(this._connectionStatusLabel, "_connectionStatusLabel");
            this.tableLayoutPanel1.SetColumnSpan(this._connectionStatusLabel, 2);
            this._connectionStatusLabel.Name = "_connectionStatusLabel";
            // 
            // _pairButton
            // 
            resources.ApplyResources(this._pairButton, "_pairButton");
            this._pairButton.Name = "_pairButton";
            this._pairButton.UseVisualStyleBackColor = true;
            this._pairButton.Click += new System.EventHandler(this.OnConnectButtonClick);
            // 
            // _devicePictureBox
            // 
            resources.ApplyResources(this._devicePictureBox, "_devicePictureBox");
            this._devicePictureBox.Name = "_devicePictureBox";
            this._devicePictureBox.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._deviceLogoFlowLayoutPanel, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _deviceLogoFlowLayoutPanel
            // 
            resources.ApplyResources(this._deviceLogoFlowLayoutPanel, "_deviceLogoFlowLayoutPanel");
            this._deviceLogoFlowLayoutPanel.Controls.Add(this._devicePictureBox);
            this._deviceLogoFlowLayoutPanel.Name = "_deviceLogoFlowLayoutPanel";
            // 
            // SelectAndEditAdditionalDevice
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "SelectAndEditAdditionalDevice";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._connectingPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._connectionStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this._deviceLogoFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
