/*
 * Shows a spinning loading circle centred in the control, with an info label placed directly below
 * it, for callers that use the IProgressPanel interface. The circle starts inactive. StartProgress
 * turns the spin on and StopProgress turns it off. Info reads and writes the label text. Every
 * size change moves the circle back to the centre and puts the label's top edge at the circle's
 * bottom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Summary description for LoadingProgressPanel.
    /// </summary>
    public class LoadingProgressPanel : System.Windows.Forms.UserControl, IProgressPanel
    {
        private System.Windows.Forms.Label _infoLabel;
        private LoadingCircle loadingCircle1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LoadingProgressPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            loadingCircle1.Active = false;

            // This runs after InitializeComponent, which sets the back colour to Transparent, so
            // the control ends up white.
            this.BackColor = Color.White;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Uses integer division. For example, a width of 200 and a circle width of 40 give X =
            // 100 - 20 = 80.
            loadingCircle1.Location = new Point(Width/2 - loadingCircle1.Width/2, Height/2 - loadingCircle1.Height/2);
            // Only the label's vertical position is changed; its X position keeps the value loaded
            // from resources.
            _infoLabel.Top = loadingCircle1.Bottom;
        }


        #region IProgressPanel Members

        /// <summary>
        /// Start progress
        /// </summary>
        /// <param name="e"></param>
        public void StartProgress(EventArgs e)
        {
            loadingCircle1.Active = true;
        }

        /// <summary>
        /// Stop progress
        /// </summary>
        public void StopProgress()
        {
            loadingCircle1.Active = false;
        }

        /// <summary>
        /// Info
        /// </summary>
        public string Info
        {
            get { return _infoLabel.Text; }
            set { _infoLabel.Text = value; }
        }

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IProgressPanel reference. It forwards to the control's own BringToFront.
        /// </summary>
        void IProgressPanel.BringToFront()
        {
            this.BringToFront();
        }

        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadingProgressPanel));
            this.loadingCircle1 = new BraneRix.UI.Forms.LoadingCircle();
            this._infoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            resources.ApplyResources(this.loadingCircle1, "loadingCircle1");
            this.loadingCircle1.BackColor = System.Drawing.Color.White;
            this.loadingCircle1.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 12;
            this.loadingCircle1.OuterCircleRadius = 11;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = BraneRix.UI.Forms.LoadingCircle.StylePresets.MacOSX;
            // 
            // _infoLabel
            // 
            resources.ApplyResources(this._infoLabel, "_infoLabel");
            this._infoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._infoLabel.Name = "_infoLabel";
            // 
            // LoadingProgressPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._infoLabel);
            this.Controls.Add(this.loadingCircle1);
            this.Name = "LoadingProgressPanel";
            this.ResumeLayout(false);
        }


        #endregion
    }
}
