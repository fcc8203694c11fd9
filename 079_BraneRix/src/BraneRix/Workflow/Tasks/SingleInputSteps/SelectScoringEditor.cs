/*
 * Lets the user choose how a scoring is picked: first available, most recently modified, or by a
 * regular-expression pattern typed into a text box. UpdateData copies the task's method and
 * pattern into the radio buttons and text box, with m_isInitializing set so the radio
 * CheckedChanged events do not write back. A user change to a radio button enables or disables the
 * pattern box and stores the pattern and the method read back from the radios. Edits to the
 * pattern text rewrite the task's Pattern and Name according to the task's current method. The
 * task must be assigned first, because the handlers read it without a null check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
    public class SelectScoringEditor : UserControl, ITaskPaneActions, IWorkflowTaskEditor
    {
        SelectScoringTask m_task;
        IWorkspace m_spi;
        /// <summary>
        /// Set while UpdateData pushes task values into the controls. The shared CheckedChanged
        /// path returns early while it is set, so loading does not rewrite the task's method.
        /// </summary>
        bool m_isInitializing;

        public SelectScoringEditor()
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

        // ITaskPaneActions' later members, answered as the other task pages answer them
        public bool ShowNumber { get { return true; } }
        public bool CanCollapse { get { return true; } }

        public int HelpID
        {
            get { return 0; }
        }

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// The text is assigned before the radio buttons. Its TextChanged handler is not guarded by
        /// m_isInitializing, so it already rewrites Pattern and Name from the task's own
        /// SelectionMethod. When the task is null, nothing is copied, but the flag is still
        /// cleared.
        /// </summary>
        public void UpdateData()
        {
            m_isInitializing = true;
            if (m_task != null)
            {
                m_selectionText.Text = m_task.Pattern;
                // An unrecognised method falls back to checking first available, matching the
                // fallback in the TextChanged handler.
                switch (m_task.SelectionMethod)
                {
                    case SelectScoringTask.ScoringSelectionMethod.FirstAvailable:
                        m_firstAvailable.Checked = true;
                        break;
                    case SelectScoringTask.ScoringSelectionMethod.LastModified:
                        m_lastModified.Checked = true;
                        break;
                    case SelectScoringTask.ScoringSelectionMethod.RegularExpressions:
                        m_regEx.Checked = true;
                        break;
                    default:
                        m_firstAvailable.Checked = true;
                        break;
                }
            }
            m_isInitializing = false;
        }

        #endregion

        #region IWorkflowTaskEditor Members

        public BraneRix.ComponentModel.WorkflowTask Task
        {
            get
            {
                return m_task;
            }
            // Calls UpdateData immediately, so the controls match a newly assigned task without
            // waiting for Load.
            set
            {
                m_task = (SelectScoringTask)value;
                UpdateData();
            }
        }

        public IWorkspace Workspace
        {
            set
            {
                m_spi = value;
            }
        }

        #endregion

        void SelectScoringEditor_Load(object e, EventArgs s)
        {
            UpdateData();
        }

        /// <summary>
        /// Derives the task's Name from its method. Only the regular-expression method keeps the
        /// typed text: pattern "abc" gives the name "Select scoring using pattern abc". Every other
        /// method stores an empty Pattern and a fixed name.
        /// </summary>
        void m_selectionText_TextChanged(object sender, EventArgs e)
        {
            switch(m_task.SelectionMethod)
            {
                case SelectScoringTask.ScoringSelectionMethod.FirstAvailable:
                    m_task.Pattern = string.Empty;
                    m_task.Name = "Select first available scoring.";
                    break;
                case SelectScoringTask.ScoringSelectionMethod.LastModified:
                    m_task.Pattern = string.Empty;
                    m_task.Name = "Select most recent scoring.";
                    break;
                case SelectScoringTask.ScoringSelectionMethod.RegularExpressions:
                    m_task.Pattern = m_selectionText.Text;
                    m_task.Name = string.Format("Select scoring using pattern {0}", m_task.Pattern);
                    break;
                default:
                    m_task.Pattern = string.Empty;
                    m_task.Name = "Select scoring for analysis.";
                    break;
            }
        }

        /// <summary>
        /// This is the common tail of all three radio handlers. It stores the box text as the
        /// pattern, then the method read back from the radio buttons.
        /// </summary>
        void m_useScorer_CheckedChanged()
        {
            if (m_isInitializing)
                return;

            m_task.Pattern = m_selectionText.Text;
            m_task.SelectionMethod = GetNewMethod();
        }

        /// <summary>
        /// The checks run in a fixed order, so regular expressions is returned whenever neither of
        /// the first two radios is checked, including when none is checked.
        /// </summary>
        SelectScoringTask.ScoringSelectionMethod GetNewMethod()
        {
            if (m_firstAvailable.Checked)
            {
                return SelectScoringTask.ScoringSelectionMethod.FirstAvailable;
            }
            else if (m_lastModified.Checked)
            {
                return SelectScoringTask.ScoringSelectionMethod.LastModified;
            }
            else
            {
                return SelectScoringTask.ScoringSelectionMethod.RegularExpressions;
            }
        }

        /// <summary>
        /// The enabled state is set before the m_isInitializing guard is checked, so it still
        /// follows the radios while UpdateData is loading them. Only regular expressions enables
        /// the pattern box.
        /// </summary>
        private void m_firstAvailable_CheckedChanged(object sender, EventArgs e)
        {
            m_selectionText.Enabled = false;
            m_useScorer_CheckedChanged();
        }

        private void m_lastModified_CheckedChanged(object sender, EventArgs e)
        {
            m_selectionText.Enabled = false;
            m_useScorer_CheckedChanged();
        }

        private void m_regEx_CheckedChanged(object sender, EventArgs e)
        {
            m_selectionText.Enabled = true;
            m_useScorer_CheckedChanged();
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
            this.m_selectionText = new System.Windows.Forms.TextBox();
            this.m_firstAvailable = new System.Windows.Forms.RadioButton();
            this.m_lastModified = new System.Windows.Forms.RadioButton();
            this.m_regEx = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_selectionText
            // 
            this.m_selectionText.Enabled = false;
            this.m_selectionText.Location = new System.Drawing.Point(278, 69);
            this.m_selectionText.Name = StringTable.GetString(2104473017);
            this.m_selectionText.Size = new System.Drawing.Size(249, 23);
            this.m_selectionText.TabIndex = 3;
            this.m_selectionText.Text = StringTable.GetString(2104472925);
            this.m_selectionText.TextChanged += new System.EventHandler(this.m_selectionText_TextChanged);
            // 
            // m_firstAvailable
            // 
            this.m_firstAvailable.AutoSize = true;
            this.m_firstAvailable.Location = new System.Drawing.Point(21, 18);
            this.m_firstAvailable.Name = StringTable.GetString(2104472939);
            this.m_firstAvailable.Size = new System.Drawing.Size(105, 20);
            this.m_firstAvailable.TabIndex = 0;
            this.m_firstAvailable.TabStop = true;
            this.m_firstAvailable.Text = StringTable.GetString(2104472835);
            this.m_firstAvailable.UseVisualStyleBackColor = true;
            this.m_firstAvailable.CheckedChanged += new System.EventHandler(this.m_firstAvailable_CheckedChanged);
            // 
            // m_lastModified
            // 
            this.m_lastModified.AutoSize = true;
            this.m_lastModified.Location = new System.Drawing.Point(21, 44);
            this.m_lastModified.Name = StringTable.GetString(2104472878);
            this.m_lastModified.Size = new System.Drawing.Size(147, 20);
            this.m_lastModified.TabIndex = 1;
            this.m_lastModified.TabStop = true;
            this.m_lastModified.Text = StringTable.GetString(2104472260);
            this.m_lastModified.UseVisualStyleBackColor = true;
            this.m_lastModified.CheckedChanged += new System.EventHandler(this.m_lastModified_CheckedChanged);
            // 
            // m_regEx
            // 
            this.m_regEx.AutoSize = true;
            this.m_regEx.Location = new System.Drawing.Point(21, 70);
            this.m_regEx.Name = StringTable.GetString(2104472296);
            this.m_regEx.Size = new System.Drawing.Size(251, 20);
            this.m_regEx.TabIndex = 2;
            this.m_regEx.TabStop = true;
            this.m_regEx.Text = StringTable.GetString(2104472196);
            this.m_regEx.UseVisualStyleBackColor = true;
            this.m_regEx.CheckedChanged += new System.EventHandler(this.m_regEx_CheckedChanged);
            // 
            // SelectScoringEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_regEx);
            this.Controls.Add(this.m_lastModified);
            this.Controls.Add(this.m_firstAvailable);
            this.Controls.Add(this.m_selectionText);
            this.Font = new System.Drawing.Font(StringTable.GetString(2104460139), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = StringTable.GetString(2104472250);
            this.Size = new System.Drawing.Size(693, 121);
            this.Load += new System.EventHandler(this.SelectScoringEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox m_selectionText;
        private System.Windows.Forms.RadioButton m_firstAvailable;
        private System.Windows.Forms.RadioButton m_lastModified;
        private System.Windows.Forms.RadioButton m_regEx;
    }
}
