/*
 * A fixed dialog, with no control box, that shows a head control while an impedance check runs. It
 * keeps the device and workspace from its constructor, hands the workspace to the head panel on
 * load, and draws a gray separator below the panel. Its only way out is the close button, which
 * stops the device's check and returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.Devices.AlsaVia.Common
{
    public class SleepHeadForm : System.Windows.Forms.Form
    {
        private IDevice _device;
        private IWorkspace _workspace;

        public SleepHeadForm(IDevice device, IWorkspace workspace)
        {
            _device = device;
            _workspace = workspace;
            InitializeComponent();
            // Repaints the whole form on resize, so the separator is redrawn across the new width.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnLoad(EventArgs e)
        {
            _headPanel.Initialize(_workspace, false, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The line sits one pixel below the panel and spans the form's width, so a panel
            // ending at y 300 gives a line at y 301.
            e.Graphics.DrawLine(Pens.LightGray, 0, this._headPanel.Bottom + 1, this.Width, this._headPanel.Bottom + 1);
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            // Any exception from stopping the check is swallowed, so the dialog always closes.
            try
            {
                (this._device as IImpedanceCheckDevice)?.StopImpedanceCheck();
            }
            catch { }

            // Setting DialogResult ends the caller's ShowDialog with OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private BraneRix.UI.Forms.Controls.SleepHeadControl _headPanel;
		private System.Windows.Forms.Button _closeButton;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SleepHeadForm));
            this._closeButton = new System.Windows.Forms.Button();
            this._headPanel = new BraneRix.UI.Forms.Controls.SleepHeadControl();
            this.SuspendLayout();
            // 
            // _closeButton
            // 
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // _headPanel
            // 
            resources.ApplyResources(this._headPanel, "_headPanel");
            this._headPanel.BackColor = System.Drawing.Color.White;
            this._headPanel.Name = "_headPanel";
            // 
            // SleepHeadForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._headPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SleepHeadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
