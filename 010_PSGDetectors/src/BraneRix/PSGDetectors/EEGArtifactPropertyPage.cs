/*
 * Edits the EEG artifact threshold through a text box that shows the stored value multiplied by
 * one million. Setting DataSource fills that box. Reading DataSource calls Apply, which scales the
 * text back down and stores it. The page's three numeric boxes raise DataSourceChanged when
 * edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Controls;
using BraneRix.CommonStrings;


namespace BraneRix.PSGDetectors
{
    public class EEGArtifactPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        private IWorkspace workspace;
        /// <summary>
        /// Null unless DataSource receives an EEGArtifactSettings, because the setter uses the as
        /// operator.
        /// </summary>
        private EEGArtifactSettings settings;
        private EventHandler onDataSourceChanged;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Label label4;
        private NumericTextBox thresholdText;
        private Label label2;
        private GroupBox groupBox2;
        private Label label5;
        private NumericTextBox numericTextBox2;
        private Label label6;
        private Label label3;
        private NumericTextBox numericTextBox1;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        
        #region Windows Form Designer generated code

        public EEGArtifactPropertyPage()
	    {
	        //
            // Required for Windows Form Designer support
            //
		    InitializeComponent();
	    }

        #endregion

        #region ITaskUI members

        /// <summary>
        /// The add and remove accessors retry CompareExchange until the field still holds the
        /// snapshot they combined with, so concurrent subscriptions are not lost.
        /// </summary>
        public event EventHandler DataSourceChanged
        {
            add
            {
                EventHandler handler = onDataSourceChanged;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedValue =
                        (EventHandler)Delegate.Combine(comparand, value);
                        handler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                            ref onDataSourceChanged, updatedValue, comparand);
                }
                while ((Object)handler != (Object)comparand);

            }
            remove
            {
                EventHandler handler = onDataSourceChanged;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedValue =
                        (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                        ref onDataSourceChanged, updatedValue, comparand);
                }
                while ((Object)handler != (Object)comparand);
            }
        }

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Example: the text "1000" stores 1000 × 0.000001 = 0.001, the settings default.
        /// Unparsable text, or no settings, leaves Threshold unchanged and shows no error.
        /// </summary>
        public void Apply()
        {
            double value;
            if (settings != null && double.TryParse(thresholdText.Text, out value))
            {
                settings.Threshold = 0.000001 * value;
            }
        }

        /// <summary>
        /// Reading DataSource applies the threshold box first. A read can therefore change the
        /// settings; unparsable text is skipped.
        /// </summary>
        public object DataSource
        {
            get
            {
                Apply();
                return settings;
            }
            set
            {
                settings = value as EEGArtifactSettings;
                UpdateUI();
            }
        }

        public IWorkspace Workspace
        {
            get
            {
                return workspace;
            }
            set
            {
                workspace = value;
            }
        }

        public void RaiseDataSourceChangedEvent()
        {
            if (onDataSourceChanged != null)
                onDataSourceChanged(this, EventArgs.Empty);
        }

        private void UpdateUI()
        {
            if (settings == null)
                return;
            // Multiplies by 1000000, the inverse of Apply's factor, so the default 0.001 maps to
            // 1000; this assignment also raises DataSourceChanged through TextChanged.
            thresholdText.Text = (settings.Threshold * 1000000).ToString();
        }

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


        /// <summary>
        /// Fires for each of the three numeric boxes, including the programmatic assignment in
        /// UpdateUI.
        /// </summary>
        private void OnTextBoxTextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// thresholdText sits in the first group's flow panel; the two other numeric boxes sit in a
        /// two-row table in the second group, and each of the three is wired to
        /// OnTextBoxTextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EEGArtifactPropertyPage));
            this.groupBox1 = new GroupBox();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label2 = new Label();
            this.thresholdText = new NumericTextBox();
            this.label4 = new Label();
            this.groupBox2 = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label5 = new Label();
            this.label1 = new Label();
            this.label3 = new Label();
            this.numericTextBox2 = new NumericTextBox();
            this.label6 = new Label();
            this.numericTextBox1 = new NumericTextBox();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.thresholdText);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // thresholdText
            // 
            resources.ApplyResources(this.thresholdText, "thresholdText");
            this.thresholdText.Name = "thresholdText";
            this.thresholdText.TextChanged += new EventHandler(this.OnTextBoxTextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label5, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.numericTextBox2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.numericTextBox1, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // numericTextBox2
            // 
            resources.ApplyResources(this.numericTextBox2, "numericTextBox2");
            this.numericTextBox2.Name = "numericTextBox2";
            this.numericTextBox2.TextChanged += new EventHandler(this.OnTextBoxTextChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // numericTextBox1
            // 
            resources.ApplyResources(this.numericTextBox1, "numericTextBox1");
            this.numericTextBox1.Name = "numericTextBox1";
            this.numericTextBox1.TextChanged += new EventHandler(this.OnTextBoxTextChanged);
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.groupBox1);
            this.flowLayoutPanel2.Controls.Add(this.groupBox2);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // EEGArtifactPropertyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Name = "EEGArtifactPropertyPage";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
