/*
 * Edits a relative-period task's duration and time offset as hour counts in two numeric boxes.
 * UpdateData copies the task's Duration and TimeOffset into the boxes as total hours. Each later
 * edit is parsed back through TimeSpan.FromHours into the task. The boxes' ExamineKeyDown events
 * drive the direction label next to each box: an H key code shows "backwards" and an M key code
 * shows "forwards". The Workspace value is stored but is not read anywhere in this class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
    public class SelectRelativePeriodEditor : UserControl, ITaskPaneActions, IWorkflowTaskEditor
    {
        /// <summary>
        /// The Task setter casts the incoming WorkflowTask to this type, so assigning a task of any
        /// other type throws InvalidCastException.
        /// </summary>
        SelectRelatvePeriodTask m_task;
        IWorkspace m_spi;

        public SelectRelativePeriodEditor()
        {
            InitializeComponent();
            // The handlers below act only when the sender is a boxed int key code, not the usual
            // source control.
            m_durationText.ExamineKeyDown += new EventHandler(m_durationText_ExamineKeyDown);
            m_intervalText.ExamineKeyDown += new EventHandler(m_intervalText_ExamineKeyDown);
        }

        /// <summary>
        /// Only two key codes change the label: H sets "backwards" and M sets "forwards". Any other
        /// key, or a sender that is not an int, leaves the label unchanged, and InitializeComponent
        /// starts it at "backwards".
        /// </summary>
        void m_durationText_ExamineKeyDown(object sender, EventArgs e)
        {
            if (sender is int)
            {
                int keyCode = (int)sender;
                int at = (int)Keys.M;

                if (keyCode == (int)Keys.H)
                {
                    m_direction.Text = "backwards";
                }
                if (keyCode == at)
                {
                    m_direction.Text = "forwards";
                }
            }
        }

        /// <summary>
        /// Applies the same H and M rule as the duration box, but to the offset box's own direction
        /// label.
        /// </summary>
        void m_intervalText_ExamineKeyDown(object sender, EventArgs e)
        {
            if(sender is int)
            {
                int keyCode = (int)sender;
                int at = (int)Keys.M;

                if(keyCode == (int)Keys.H)
                {
                    m_intervalDirection.Text = "backwards";
                }
                if (keyCode == at)
                {
                    m_intervalDirection.Text = "forwards";
                }
            }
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

        /// <summary>
        /// Shows both spans as total hours, so a 90-minute span becomes "1.5". These assignments
        /// fire the TextChanged handlers, which parse the text straight back into the task.
        /// </summary>
        public void UpdateData()
        {
            if (m_task != null)
            {
                m_durationText.Text = m_task.Duration.TotalHours.ToString();
                m_intervalText.Text = m_task.TimeOffset.TotalHours.ToString();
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
                m_task = (SelectRelatvePeriodTask)value;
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

        /// <summary>
        /// Fills the boxes when the control first loads, so a task assigned before then is shown.
        /// </summary>
        private void SelectAbsoluteTimeEditor_Load(object sender, EventArgs e)
        {
            UpdateData();
        }

        /// <summary>
        /// Empty text is skipped, so clearing the box keeps the last Duration. Text that
        /// double.Parse rejects throws and is swallowed, which also keeps the old value. For
        /// example, "2.5" becomes 2 h 30 min.
        /// </summary>
        private void m_text_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(m_durationText.Text))
                {
                    m_task.Duration = TimeSpan.FromHours(double.Parse(m_durationText.Text));
                }
            }
            catch { 
            }
        }

        /// <summary>
        /// Uses the same rule for TimeOffset: "-1" gives an offset of minus one hour, while empty
        /// or unparsable text keeps the previous offset.
        /// </summary>
        private void m_intervalText_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(m_intervalText.Text))
                {
                    m_task.TimeOffset = TimeSpan.FromHours(double.Parse(m_intervalText.Text));
                }
            }
            catch { 
            }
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
            this.m_durationLabel = new System.Windows.Forms.Label();
            this.m_durationText = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.m_direction = new System.Windows.Forms.Label();
            this.m_groupBox = new System.Windows.Forms.GroupBox();
            this.m_intervalLabel = new System.Windows.Forms.Label();
            this.m_intervalText = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.m_intervalDirection = new System.Windows.Forms.Label();
            this.m_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_durationLabel
            // 
            this.m_durationLabel.AutoSize = true;
            this.m_durationLabel.Location = new System.Drawing.Point(18, 90);
            this.m_durationLabel.Name = StringTable.GetString(2104459806);
            this.m_durationLabel.Size = new System.Drawing.Size(96, 16);
            this.m_durationLabel.TabIndex = 0;
            this.m_durationLabel.Text = StringTable.GetString(2104472724);
            // 
            // m_durationText
            // 
            this.m_durationText.Location = new System.Drawing.Point(21, 109);
            this.m_durationText.Name = StringTable.GetString(2104473360);
            this.m_durationText.Size = new System.Drawing.Size(46, 23);
            this.m_durationText.TabIndex = 1;
            this.m_durationText.TextChanged += new System.EventHandler(this.m_text_TextChanged);
            // 
            // m_direction
            // 
            this.m_direction.AutoSize = true;
            this.m_direction.Location = new System.Drawing.Point(68, 112);
            this.m_direction.Name = StringTable.GetString(2104473401);
            this.m_direction.Size = new System.Drawing.Size(15, 16);
            this.m_direction.TabIndex = 0;
            this.m_direction.Text = "backwards";
            // 
            // m_groupBox
            // 
            this.m_groupBox.Controls.Add(this.m_intervalLabel);
            this.m_groupBox.Controls.Add(this.m_durationLabel);
            this.m_groupBox.Controls.Add(this.m_intervalText);
            this.m_groupBox.Controls.Add(this.m_durationText);
            this.m_groupBox.Controls.Add(this.m_intervalDirection);
            this.m_groupBox.Controls.Add(this.m_direction);
            this.m_groupBox.Location = new System.Drawing.Point(20, 17);
            this.m_groupBox.Name = StringTable.GetString(2104472807);
            this.m_groupBox.Size = new System.Drawing.Size(295, 154);
            this.m_groupBox.TabIndex = 0;
            this.m_groupBox.TabStop = false;
            this.m_groupBox.Text = StringTable.GetString(2104472738);
            // 
            // m_intervalLabel
            // 
            this.m_intervalLabel.AutoSize = true;
            this.m_intervalLabel.Location = new System.Drawing.Point(18, 36);
            this.m_intervalLabel.Name = StringTable.GetString(2104460926);
            this.m_intervalLabel.Size = new System.Drawing.Size(105, 16);
            this.m_intervalLabel.TabIndex = 0;
            this.m_intervalLabel.Text = StringTable.GetString(2104472647);
            // 
            // m_intervalText
            // 
            this.m_intervalText.Location = new System.Drawing.Point(21, 60);
            this.m_intervalText.Name = StringTable.GetString(2104472687);
            this.m_intervalText.Size = new System.Drawing.Size(46, 23);
            this.m_intervalText.TabIndex = 1;
            this.m_intervalText.TextChanged += new System.EventHandler(this.m_intervalText_TextChanged);
            // 
            // m_intervalDirection
            // 
            this.m_intervalDirection.AutoSize = true;
            this.m_intervalDirection.Location = new System.Drawing.Point(68, 63);
            this.m_intervalDirection.Name = StringTable.GetString(2104460261);
            this.m_intervalDirection.Size = new System.Drawing.Size(15, 16);
            this.m_intervalDirection.TabIndex = 0;
            this.m_intervalDirection.Text = "backwards";
            // 
            // SelectRelativePeriodEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBox);
            this.Font = new System.Drawing.Font(StringTable.GetString(2104460139), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = StringTable.GetString(2104472589);
            this.Size = new System.Drawing.Size(332, 185);
            this.Load += new System.EventHandler(this.SelectAbsoluteTimeEditor_Load);
            this.m_groupBox.ResumeLayout(false);
            this.m_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_durationLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox m_durationText;
        private System.Windows.Forms.Label m_direction;
        private System.Windows.Forms.GroupBox m_groupBox;
        private System.Windows.Forms.Label m_intervalLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox m_intervalText;
        private System.Windows.Forms.Label m_intervalDirection;
    }
}
