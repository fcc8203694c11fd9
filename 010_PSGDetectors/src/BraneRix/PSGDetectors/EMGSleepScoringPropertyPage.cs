/*
 * Presents a threshold and a minimum ratio for editing; the ratio is typed as a percent and kept
 * in the settings as a fraction. Assigning DataSource stores the object when it is an
 * EMGSleepScoringSettings and writes its values into the two boxes. Reading DataSource calls Apply
 * before returning, so the host receives what is typed now. Each box's Validating handler checks
 * that the text parses, marks failures on the error provider and holds focus, and text changes in
 * both boxes raise DataSourceChanged.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Forms.Controls;

#endregion

namespace BraneRix.PSGDetectors
{
    public class EMGSleepScoringPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        private IWorkspace workspace;
        private EMGSleepScoringSettings settings;
        private EventHandler dataSourceChanged;
        private IContainer components;
        private Label label3;
        private NumericTextBox txtThreshold;
        private Label label1;
        private NumericTextBox txtRatio;
        private Label label2;
        private Label label4;
        private ErrorProvider errorProvider;
        private TableLayoutPanel tableLayoutPanel1;

        public EMGSleepScoringPropertyPage()
        {
            InitializeComponent();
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

        /// <summary>
        /// Converts as validation parses, a comma read as the decimal point; text that does
        /// not parse throws here.
        /// </summary>
        public void Apply()
        {
            // If no settings object is held, for example because DataSource was set to an
            // unrelated type, nothing is written.
            if (settings != null)
            {
                settings.Threshold = Lorvitor.SystemUtilities.DoubleUtils.DoubleStringToValue(txtThreshold.Text);
                // The percent is turned into the stored fraction: a typed 25 is saved as 0.25.
                settings.MinimumRatio = Lorvitor.SystemUtilities.DoubleUtils.DoubleStringToValue(txtRatio.Text) / 100;
            }
        }

        public object DataSource
        {
            get
            {
                // Apply runs before returning, so the returned object carries the current text
                // rather than the values from the last assignment.
                Apply();
                return settings;
            }
            set
            {
                // A value of another type becomes null through the as cast; nothing is thrown
                // here.
                settings = value as EMGSleepScoringSettings;
                FillUI();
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
            txtThreshold.Text = settings.Threshold.ToString();
            // The fraction is scaled back to a percent for display, so a stored 0.25 appears as
            // 25.
            txtRatio.Text = (100 * settings.MinimumRatio).ToString();
        }

        private void txtThreshold_Validating(object sender, CancelEventArgs e)
        {
            double count;
            // The parse result is discarded; the check is only whether the text converts.
            if (!Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(txtThreshold.Text, out count))
            {
                errorProvider.SetError(txtThreshold, Strings.InvalidValue);
                // Setting Cancel keeps focus in the threshold box until the text parses.
                e.Cancel = true;
            }
            else
            {
                // Clear wipes every error the provider shows, including one set on the ratio box.
                errorProvider.Clear();
            }
            // Raised after both outcomes, whether the text parsed or not.
            RaiseDataSourceChangedEvent();
        }

        private void txtRatio_Validating(object sender, CancelEventArgs e)
        {
            double ratio;
            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(txtRatio.Text, out ratio))
            {
                // The accepted range is 0 to 100 inclusive, so 100 is allowed and 101 shows the
                // percent message.
                if (ratio > 100 || ratio < 0)
                {
                    errorProvider.SetError(txtRatio, Strings.ValuePercent);
                    e.Cancel = true;
                }
                else
                {
                    errorProvider.Clear();
                    // Only an in-range ratio raises the event here, while the threshold handler
                    // raises it in every case.
                    RaiseDataSourceChangedEvent();
                }
            }
            else
            {
                errorProvider.SetError(txtRatio, Strings.InvalidValue);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Both boxes route their TextChanged event to this handler, so typing in either box
        /// notifies the host.
        /// </summary>
        private void txtRatio_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EMGSleepScoringPropertyPage));
            this.label3 = new System.Windows.Forms.Label();
            this.txtThreshold = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRatio = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtThreshold
            // 
            resources.ApplyResources(this.txtThreshold, "txtThreshold");
            this.txtThreshold.Name = "txtThreshold";
            this.txtThreshold.Validating += new System.ComponentModel.CancelEventHandler(this.txtThreshold_Validating);
            this.txtThreshold.TextChanged += new System.EventHandler(this.txtRatio_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtRatio
            // 
            resources.ApplyResources(this.txtRatio, "txtRatio");
            this.txtRatio.Name = "txtRatio";
            this.txtRatio.Validating += new System.ComponentModel.CancelEventHandler(this.txtRatio_Validating);
            this.txtRatio.TextChanged += new System.EventHandler(this.txtRatio_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtRatio, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtThreshold, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // EMGSleepScoringPropertyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EMGSleepScoringPropertyPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
