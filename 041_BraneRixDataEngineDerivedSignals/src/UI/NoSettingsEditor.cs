/*
 * A placeholder editor for signals with no options. It implements IDerivedSignalEditor with
 * members that ignore every value and do nothing. It shows only one label, whose text comes from
 * its resources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    [DesignTimeVisible(false)]
    public class NoSettingsEditor : UserControl, IDerivedSignalEditor
    {
        public NoSettingsEditor()
        {
            InitializeComponent();
        }

        #region IDerivedSignalEditor Members

        public void Apply()
        {
        }

        public ISignal[] DerivedSignals
        {
            set
            {
            }
        }

        public ISignal[] InputSignals { set { } }

        public TimeSpan EpochDuration
        {
            set { }
        }

        public bool IsFixedEpochDuration
        {
            set { }
        }

        public void Initialize()
        {
        }

        public bool SynchronizeEpochs
        {
            set { }
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the label is created. No component container is made, so components stays null and
        /// Dispose skips it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoSettingsEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // NoSettingsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "NoSettingsEditor";
            this.ResumeLayout(false);

        }
    }
}
