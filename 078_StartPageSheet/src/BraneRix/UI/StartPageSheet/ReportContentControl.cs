/*
 * Lists the application's recent reports and keeps that list current as the workspace loads and
 * reports are saved. SetWorkspace passes the workspace to the list panel. If the recording is
 * already loaded, it fills the list at once; if not, it disables the control until
 * LoadingFinished. After each report save the list is refilled, and OnPaint draws a thin border
 * around it.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace BraneRix.UI.StartPageSheet
{
    public class ReportContentControl : UserControl, IWorkspaceProvider
    {
        #region Fields (6) 

        private BlueMarkControl blueMarkControl1;
        private IWorkspace _workspace = null;
        private System.ComponentModel.IContainer components;
        private Label label3;
        private ReportListPanel lstReports;
        private Label label4;

        #endregion Fields 

        #region Constructors (1) 

        public ReportContentControl()
        {
            this.InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (6) 

        // Protected Methods (2) 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);

            // Detaches the save handler added in SetWorkspace so the report manager stops calling
            // into this control.
            if (_workspace != null)
                _workspace.Application.ReportManager.SaveComplete -= new EventHandler(_workspace_ReportSaveComplete);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Rectangle borderRectangle = lstReports.Bounds;
            // Grows the rectangle by one pixel on each side so the border sits just outside the
            // list; bounds at (71,94) sized 594x287 become (70,93) sized 596x289.
            borderRectangle.Inflate(1, 1);
            e.Graphics.DrawRectangle(System.Drawing.Pens.Gainsboro, borderRectangle);
        }

        /// <summary>
        /// Every non-null workspace passed here subscribes SaveComplete again, while Dispose
        /// removes a single subscription.
        /// </summary>
        public void SetWorkspace(IWorkspace workspace)
        {
            _workspace = workspace;
            lstReports.SetWorkspace(_workspace);
            
            if (_workspace != null)
            {
                if (!_workspace.IsLoaded)
                {
                    this.Enabled = false;
                    _workspace.LoadingFinished += new EventHandler<RecordingArgs>(_workspace_LoadingFinished);
                }
                else
                {
                    this.lstReports.SetReports(_workspace.Application.ReportManager.Reports);
                }

                _workspace.Application.ReportManager.SaveComplete += new EventHandler(_workspace_ReportSaveComplete);
            }
        }

        private void _workspace_ReportSaveComplete(object sender, EventArgs e)
        {
            // Takes the report manager's current collection each time, so the list reflects the
            // latest save.
            this.lstReports.SetReports(_workspace.Application.ReportManager.Reports);
        }

        private void _workspace_LoadingFinished(object sender, RecordingArgs e)
        {
            // Unhooks itself first, so the list is filled and the control re-enabled only on the
            // first finished load.
            _workspace.LoadingFinished -= new EventHandler<RecordingArgs>(_workspace_LoadingFinished);
            this.lstReports.SetReports(_workspace.Application.ReportManager.Reports);
            this.Enabled = true;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportContentControl));
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.blueMarkControl1 = new BraneRix.UI.StartPageSheet.BlueMarkControl();
            this.lstReports = new ReportListPanel();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label3.Location = new System.Drawing.Point(84, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(166, 18);
            this.label3.TabIndex = 8;
            this.label3.Text = "Recent Reports";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(84, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(581, 39);
            this.label4.TabIndex = 17;
            this.label4.Text = "Reports on a recording can be generated from the \"Final Sheet\" within a new recor" +
                "ding template. The final sheet is automatically named after the recording";
            // 
            // blueMarkControl1
            // 
            this.blueMarkControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("blueMarkControl1.BackgroundImage")));
            this.blueMarkControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.blueMarkControl1.FillColor = System.Drawing.Color.RoyalBlue;
            this.blueMarkControl1.Location = new System.Drawing.Point(71, 12);
            this.blueMarkControl1.Margin = new System.Windows.Forms.Padding(4);
            this.blueMarkControl1.Name = "blueMarkControl1";
            this.blueMarkControl1.Size = new System.Drawing.Size(10, 10);
            this.blueMarkControl1.TabIndex = 16;
            // 
            // lstReports
            // 
            this.lstReports.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstReports.AutoScroll = true;
            this.lstReports.BackColor = System.Drawing.Color.Transparent;
            this.lstReports.Location = new System.Drawing.Point(71, 94);
            this.lstReports.Name = "lstReports";
            this.lstReports.SetReports(new BraneRix.ComponentModel.IReportDescription[0]);
            this.lstReports.Size = new System.Drawing.Size(594, 287);
            this.lstReports.TabIndex = 7;
            this.lstReports.SetWorkspace(null);
            // 
            // ReportContentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.blueMarkControl1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lstReports);
            this.Name = "ReportContentControl";
            this.Size = new System.Drawing.Size(757, 397);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Methods 

        #region IWorkspaceProvider Members

        public string Title
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }
}
