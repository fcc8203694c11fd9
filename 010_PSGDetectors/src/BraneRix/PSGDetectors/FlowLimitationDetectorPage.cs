/*
 * Edits the single flow limitation threshold of a FlowLimitationDetectorSettings object. Setting
 * DataSource stores the object and fills the box. Reading DataSource calls Apply, which writes the
 * box back only when the text parses, so bad text leaves the stored threshold unchanged instead of
 * throwing. Leaving the box applies the value at once and raises DataSourceChanged, and every text
 * change raises the event too.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

#endregion

namespace BraneRix.PSGDetectors
{
    public class FlowLimitationDetectorPage : UserControl, ITaskControl, ITaskPaneActions
    {
        private FlowLimitationDetectorSettings settings;
        private IWorkspace workspace;
        private EventHandler dataSourceChanged;
        private IContainer components;
        private GroupBox groupThreshold;
        private FlowLayoutPanel panel;
        private Label lblThreshold;
        private UI.Forms.Controls.NumericTextBox txtThreshold;

        public FlowLimitationDetectorPage()
        {
            // The localized captions are assigned after InitializeComponent, so they replace the
            // designer's literal texts.
            InitializeComponent();
            groupThreshold.Text = Strings.FlowLimitation;
			lblThreshold.Text = Strings.Analysis_Threshold;
        }

        #region ITaskControl Members

        public event EventHandler DataSourceChanged
        {
            add { dataSourceChanged += value; }
            remove { dataSourceChanged -= value; }
        }

        public bool Closing()
        {
            return true;
        }

        public void Apply()
        {
            double threshold;
            // When parsing fails the assignment is skipped silently; for example, the text abc
            // keeps the previous threshold.
            if (settings != null && Utilities.TryParseInvariant(txtThreshold.Text, out threshold))
            {
                settings.FLThreshold = threshold;
            }
        }

        public object DataSource
        {
            get
            {
                Apply();
                return settings;
            }
            set
            {
                // References are compared before the cast, so handing back the same object does
                // not refill the box and overwrite what was typed.
                if (settings != value)
                {
                    settings = value as FlowLimitationDetectorSettings;
                    FillUI();
                }
            }
        }

        public IWorkspace Workspace
        {
            get { return workspace; }
            set { workspace = value; }
        }

        #endregion

        #region Public members

        public void RaiseDataSourceChangedEvent()
        {
            if (dataSourceChanged != null)
            {
                dataSourceChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ITaskPaneActions Members

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return true; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }

        #endregion

        #region Private members

        private void FillUI()
        {
            // A null or wrongly typed DataSource leaves the box as it was.
            if (settings == null)
            {
                return;
            }
            
            txtThreshold.Text = settings.FLThreshold.ToString();
        }

        private void txtThreshold_Validating(object sender, CancelEventArgs e)
        {
            // Validation never cancels; it applies whatever parses and then notifies the host.
            Apply();
            RaiseDataSourceChangedEvent();
        }

        private void txtThreshold_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void FlowLimitationDetectorPage_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No components container is created here, so Dispose finds it null and only disposes the
        /// base control.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupThreshold = new System.Windows.Forms.GroupBox();
            this.panel = new System.Windows.Forms.FlowLayoutPanel();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.txtThreshold = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.groupThreshold.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupThreshold
            // 
            this.groupThreshold.Controls.Add(this.panel);
            this.groupThreshold.Location = new System.Drawing.Point(3, 3);
            this.groupThreshold.Name = "groupThreshold";
            this.groupThreshold.Size = new System.Drawing.Size(373, 103);
            this.groupThreshold.TabIndex = 1;
            this.groupThreshold.TabStop = false;
            this.groupThreshold.Text = "Flow Limitation";
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Controls.Add(this.lblThreshold);
            this.panel.Controls.Add(this.txtThreshold);
            this.panel.Location = new System.Drawing.Point(6, 19);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(361, 26);
            this.panel.TabIndex = 0;
            // 
            // lblThreshold
            // 
            this.lblThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Location = new System.Drawing.Point(3, 6);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Size = new System.Drawing.Size(57, 13);
            this.lblThreshold.TabIndex = 0;
            this.lblThreshold.Text = "Threshold";
            // 
            // txtThreshold
            // 
            this.txtThreshold.Location = new System.Drawing.Point(66, 3);
            this.txtThreshold.Name = "txtThreshold";
            this.txtThreshold.Size = new System.Drawing.Size(67, 20);
            this.txtThreshold.TabIndex = 1;
            this.txtThreshold.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this.txtThreshold.TextChanged += new System.EventHandler(this.txtThreshold_TextChanged);
            this.txtThreshold.Validating += new System.ComponentModel.CancelEventHandler(this.txtThreshold_Validating);
            // 
            // FlowLimitationDetectorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupThreshold);
            this.Name = "FlowLimitationDetectorPage";
            this.Size = new System.Drawing.Size(581, 128);
            this.Load += new System.EventHandler(this.FlowLimitationDetectorPage_Load);
            this.groupThreshold.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
