/*
 * Edits a device's montage settings through an embedded montage control: the constructor keeps the
 * device information, builds the child control, then loads it from the device properties. Save
 * writes the child's properties back onto the device information, and changes made in the child
 * are passed on as this control's own data-changed notification.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls.ConnectionTypes;
using BraneRix.UI.Forms.Controls.DeviceManager;

namespace QuadeZo.ObtaVoUI
{
    public class LifelinesR40MontageControl : DeviceConnectionControl
    {
        private readonly DeviceInformation deviceInfo;
        private IContainer components;
        private EEGMontageConnectionControl montageControl;

        public LifelinesR40MontageControl(DeviceInformation deviceInformation)
        {
            deviceInfo = deviceInformation;
            this.InitializeComponent();
            // This must follow InitializeComponent, because that call creates the montage control
            // this step uses.
            this.InitializeControls();
        }

        private void InitializeControls()
        {
            this.montageControl.Initialize(deviceInfo.Properties);
        }

        public override void Save()
        {
            // This replaces the whole property set with the child's values rather than merging
            // them.
            deviceInfo.Properties = this.montageControl.GetProperties();
        }

        public override bool DataValid()
        {
            // No checks are made here, so Save always accepts what the montage control returns.
            return true;
        }

        [ExcludeFromCodeCoverage]
        private void property_TextChanged(object sender, EventArgs e)
        {
            // This runs from the child's DataChanged event, which is wired in InitializeComponent,
            // not from a text box.
            this.OnDataChanged(sender, e);
        }

        #region Designer stuff
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InitializeComponent()
        {
            this.montageControl = new EEGMontageConnectionControl();
            this.SuspendLayout();
            // 
            // montageControl
            // 
            this.montageControl.AutoSize = true;
            this.montageControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.montageControl.BackColor = System.Drawing.Color.Transparent;
            this.montageControl.Location = new System.Drawing.Point(4, 4);
            this.montageControl.Name = "montageControl";
            this.montageControl.Size = new System.Drawing.Size(213, 44);
            this.montageControl.TabIndex = 0;
            this.montageControl.DataChanged += new System.EventHandler(this.property_TextChanged);
            // 
            // LifelinesR40MontageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.montageControl);
            this.Name = "LifelinesR40MontageControl";
            this.Size = new System.Drawing.Size(220, 51);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
