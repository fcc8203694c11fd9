using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
    partial class SettingsDialog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
            this._aliasingToolStrip = new System.Windows.Forms.ToolStrip();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._controlContainerPanel = new System.Windows.Forms.Panel();
            this.dividerLine1 = new BraneRix.UI.Forms.DividerLine();
            this.SuspendLayout();
            // 
            // _aliasingToolStrip
            // 
            resources.ApplyResources(this._aliasingToolStrip, "_aliasingToolStrip");
            this._aliasingToolStrip.BackColor = System.Drawing.SystemColors.Window;
            this._aliasingToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._aliasingToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._aliasingToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._aliasingToolStrip.Name = "_aliasingToolStrip";
            this._aliasingToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._alaisingToolStrip_ItemClicked);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _controlContainerPanel
            // 
            resources.ApplyResources(this._controlContainerPanel, "_controlContainerPanel");
            this._controlContainerPanel.Name = "_controlContainerPanel";
            // 
            // dividerLine1
            // 
            resources.ApplyResources(this.dividerLine1, "dividerLine1");
            this.dividerLine1.BackColor = System.Drawing.Color.Transparent;
            this.dividerLine1.LineColor = System.Drawing.Color.CornflowerBlue;
            this.dividerLine1.Name = "dividerLine1";
            this.dividerLine1.PenWidth = 1;
            this.dividerLine1.UseGradient = false;
            // 
            // SettingsDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.dividerLine1);
            this.Controls.Add(this._controlContainerPanel);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._aliasingToolStrip);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsDialog_FormClosing);
            this.Load += new System.EventHandler(this.AliasingEditDialog_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettingsDialog_KeyUp);
            this.ResumeLayout(false);
        }

        #endregion

        private ToolStrip _aliasingToolStrip;
        private Button _cancelButton;
        private Button _okButton;
        private Panel _controlContainerPanel;

        private DividerLine dividerLine1;
    }
}
