/*
 * Edits a validation task's signal types as free text, plus a stop-on-failure checkbox. The Task
 * setter loads both controls with m_isLoading set. After that, every text edit or checkbox change
 * calls UpdateData, which copies both values into the task. No workspace is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
    public class SignalValidationTaskEditor : UserControl, ITaskPaneActions, IWorkflowTaskEditor
    {
        SignalValidationTask m_task;
        /// <summary>
        /// Guards the Task setter. Setting the text there fires TextChanged, and without this flag
        /// UpdateData would store the checkbox's old state into StopOnValidationFail before the
        /// next line loads it.
        /// </summary>
        bool m_isLoading = false;

        public SignalValidationTaskEditor()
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

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Writes both fields together on any change, and skips the write entirely while loading or
        /// when no task is assigned.
        /// </summary>
        public void UpdateData()
        {
            if (m_isLoading)
                return;
            if (m_task != null)
            {
                m_task.SignalTypes = m_signalsText.Text;
                m_task.StopOnValidationFail = m_stopOnFail.Checked;
            }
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
                m_task = (SignalValidationTask)value;
                //Set Up
                if (m_task != null)
                {
                    // The flag must be set before either control is assigned, because both
                    // assignments raise events that reach UpdateData.
                    m_isLoading = true;
                    m_signalsText.Text = m_task.SignalTypes;
                    m_stopOnFail.Checked = m_task.StopOnValidationFail;
                    m_isLoading = false;
                }
            }
        }

        public BraneRix.ComponentModel.IWorkspace Workspace
        {
            set
            {
            }
        }

        #endregion

        private void m_text_TextChanged(object sender, EventArgs e)
        {
            UpdateData();
        }

        private void m_stopOnFail_CheckedChanged(object sender, EventArgs e)
        {
            UpdateData();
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
            this.m_stopOnFail = new System.Windows.Forms.CheckBox();
            this.m_signalsText = new System.Windows.Forms.TextBox();
            this.m_descriptionLabel = new System.Windows.Forms.Label();
            this.m_signalsLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_stopOnFail
            // 
            this.m_stopOnFail.AutoSize = true;
            this.m_stopOnFail.Location = new System.Drawing.Point(13, 126);
            this.m_stopOnFail.Name = StringTable.GetString(2104471327);
            this.m_stopOnFail.Size = new System.Drawing.Size(205, 20);
            this.m_stopOnFail.TabIndex = 7;
            this.m_stopOnFail.Text = StringTable.GetString(2104471329);
            this.m_stopOnFail.UseVisualStyleBackColor = true;
            this.m_stopOnFail.CheckedChanged += new System.EventHandler(this.m_stopOnFail_CheckedChanged);
            // 
            // m_signalsText
            // 
            this.m_signalsText.Location = new System.Drawing.Point(13, 88);
            this.m_signalsText.Name = StringTable.GetString(2104471629);
            this.m_signalsText.Size = new System.Drawing.Size(488, 23);
            this.m_signalsText.TabIndex = 6;
            this.m_signalsText.TextChanged += new System.EventHandler(this.m_text_TextChanged);
            // 
            // m_descriptionLabel
            // 
            this.m_descriptionLabel.Location = new System.Drawing.Point(10, 11);
            this.m_descriptionLabel.Name = StringTable.GetString(2104460926);
            this.m_descriptionLabel.Size = new System.Drawing.Size(433, 48);
            this.m_descriptionLabel.TabIndex = 4;
            this.m_descriptionLabel.Text = StringTable.GetString(2104471639);
            // 
            // m_signalsLabel
            // 
            this.m_signalsLabel.AutoSize = true;
            this.m_signalsLabel.Location = new System.Drawing.Point(10, 69);
            this.m_signalsLabel.Name = StringTable.GetString(2104472464);
            this.m_signalsLabel.Size = new System.Drawing.Size(187, 16);
            this.m_signalsLabel.TabIndex = 5;
            this.m_signalsLabel.Text = StringTable.GetString(2104472030);
            // 
            // SignalValidationTaskEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_stopOnFail);
            this.Controls.Add(this.m_signalsText);
            this.Controls.Add(this.m_descriptionLabel);
            this.Controls.Add(this.m_signalsLabel);
            this.Font = new System.Drawing.Font(StringTable.GetString(2104460139), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = StringTable.GetString(2104472052);
            this.Size = new System.Drawing.Size(516, 163);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox m_stopOnFail;
        private System.Windows.Forms.TextBox m_signalsText;
        private System.Windows.Forms.Label m_descriptionLabel;
        private System.Windows.Forms.Label m_signalsLabel;
    }
}
