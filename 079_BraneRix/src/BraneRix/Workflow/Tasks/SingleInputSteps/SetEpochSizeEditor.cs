/*
 * Edits a task's epoch size through a single text box. The Task setter shows EpochSize as text
 * through Utilities.TimeSpanToText, and every text change is converted back with
 * Utilities.TextToTimeSpan into the task. No workspace is used, and UpdateData does nothing, so
 * the display is filled only when the task is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
    public class SetEpochSizeEditor : UserControl, ITaskPaneActions, IWorkflowTaskEditor
    {
        SetEpochSizeTask m_task;

        public SetEpochSizeEditor()
        {
            InitializeComponent();
        }

        #region ITaskPaneActions Members

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return false; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        // ITaskPaneActions' later members, answered as the other task pages answer them
        public bool ShowNumber { get { return true; } }
        public bool CanCollapse { get { return true; } }

        public bool Closing()
        {
            return true;
        }

        public void UpdateData()
        {
        }

        #endregion

        #region IWorkflowTaskEditor Members

        public BraneRix.ComponentModel.WorkflowTask Task
        {
            get
            {
                return m_task;
            }
            set
            {
                m_task = (SetEpochSizeTask)value;

                //Set Up
                m_epochLength.Text = Utilities.TimeSpanToText(m_task.EpochSize);
            }
        }

        public IWorkspace Workspace
        {
            set
            {
            }
        }
        #endregion

        /// <summary>
        /// No null check is made on m_task. InitializeComponent attaches this handler only after
        /// setting the box's initial text, so that assignment never reaches here while the task is
        /// still null.
        /// </summary>
        void m_epochLength_TextChanged(object e, EventArgs s)
        {
            m_task.EpochSize= Utilities.TextToTimeSpan(m_epochLength.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_epochLength = new System.Windows.Forms.TextBox();
            this.m_descriptionLabel = new System.Windows.Forms.Label();
            this.m_epochLengthLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_epochLength
            // 
            this.m_epochLength.Location = new System.Drawing.Point(122, 75);
            this.m_epochLength.Name = StringTable.GetString(2104472156);
            this.m_epochLength.Size = new System.Drawing.Size(58, 23);
            this.m_epochLength.TabIndex = 5;
            this.m_epochLength.Text = StringTable.GetString(2104472164);
            this.m_epochLength.TextChanged += new System.EventHandler(this.m_epochLength_TextChanged);
            // 
            // m_descriptionLabel
            // 
            this.m_descriptionLabel.AutoSize = true;
            this.m_descriptionLabel.Location = new System.Drawing.Point(17, 10);
            this.m_descriptionLabel.Name = StringTable.GetString(2104460926);
            this.m_descriptionLabel.Size = new System.Drawing.Size(433, 48);
            this.m_descriptionLabel.TabIndex = 4;
            this.m_descriptionLabel.Text = StringTable.GetString(2104472190);
            // 
            // m_epochLengthLabel
            // 
            this.m_epochLengthLabel.AutoSize = true;
            this.m_epochLengthLabel.Location = new System.Drawing.Point(17, 78);
            this.m_epochLengthLabel.Name = StringTable.GetString(2104472464);
            this.m_epochLengthLabel.Size = new System.Drawing.Size(99, 16);
            this.m_epochLengthLabel.TabIndex = 3;
            this.m_epochLengthLabel.Text = StringTable.GetString(2104472510);
            // 
            // SetEpochSizeEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_epochLength);
            this.Controls.Add(this.m_descriptionLabel);
            this.Controls.Add(this.m_epochLengthLabel);
            this.Font = new System.Drawing.Font(StringTable.GetString(2104460139), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = StringTable.GetString(2104472388);
            this.Size = new System.Drawing.Size(460, 117);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox m_epochLength;
        private System.Windows.Forms.Label m_descriptionLabel;
        private System.Windows.Forms.Label m_epochLengthLabel;
    }
}
