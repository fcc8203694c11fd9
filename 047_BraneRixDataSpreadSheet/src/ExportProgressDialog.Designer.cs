using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    partial class ExportProgressDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProgressDialog));
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._exportingLabel = new System.Windows.Forms.Label();
            this._cancelButton = new System.Windows.Forms.Button();
            this._exportWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // _progressBar
            // 
            resources.ApplyResources(this._progressBar, "_progressBar");
            this._progressBar.Name = "_progressBar";
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // _exportingLabel
            // 
            resources.ApplyResources(this._exportingLabel, "_exportingLabel");
            this._exportingLabel.Name = "_exportingLabel";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _exportWorker
            // 
            this._exportWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._exportWorker_DoWork);
            this._exportWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._exportWorker_RunWorkerCompleted);
            // 
            // ExportProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._exportingLabel);
            this.Controls.Add(this._progressBar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportProgressDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ExportProgressDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.Label _exportingLabel;
        private System.Windows.Forms.Button _cancelButton;
        private System.ComponentModel.BackgroundWorker _exportWorker;
    }
}
