/*
 * Lets the user tick which of the application's signal groups a validation task covers, and choose
 * whether to stop when validation fails. Assigning the task loads only the stop checkbox.
 * Assigning the workspace fills the list from the application's signal groups, ticking those named
 * in the task's semicolon-separated SignalGroups. The Task must therefore be set before the
 * Workspace. Every tick or checkbox change calls UpdateData, which writes the ticked names and the
 * checkbox state back to the task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
    public class SignalGroupValidationTaskEditor : UserControl, ITaskPaneActions, IWorkflowTaskEditor
    {
        SignalGroupValidationTask m_task;
        /// <summary>
        /// Set while the Task setter loads the checkbox, so the CheckedChanged handler's UpdateData
        /// call does not write back. Without it, SignalGroups would be rebuilt from a list that may
        /// not be filled yet.
        /// </summary>
        bool m_isLoading = false;

        public SignalGroupValidationTaskEditor()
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
        /// This returns early during loading. Otherwise, with a task present, it replaces both task
        /// fields from the controls.
        /// </summary>
        public void UpdateData()
        {
            if (m_isLoading)
                return;
            if (m_task != null)
            {
                m_task.SignalGroups = GetSignalNames();
                m_task.StopOnValidationFail = m_stopOnFail.Checked;
            }
        }

        //From the list return the checked signal groups delimited by a semicolon.
        private string GetSignalNames()
        {
            // Ticked items "EEG" and "EMG" build "EEG;EMG;", and TrimEnd then gives "EEG;EMG".
            // With nothing ticked, the result is an empty string.
            StringBuilder signalTypes = new StringBuilder();
            foreach (ListViewItem item in m_signalList.CheckedItems)
            {
                signalTypes.Append(item.Text);
                signalTypes.Append(';');
            }
            return signalTypes.ToString().TrimEnd(';');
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
                m_task = (SignalGroupValidationTask)value;
                //Set Up
                if (m_task != null)
                {
                    m_isLoading = true;
                    m_stopOnFail.Checked = m_task.StopOnValidationFail;
                    m_isLoading = false;
                }
            }
        }

        public BraneRix.ComponentModel.IWorkspace Workspace
        {
            set
            {
                if (value != null)
                {
                    // Copies the task's names before the loop, so items are matched against the
                    // value on entry even if ItemChecked handlers rewrite SignalGroups while the
                    // list fills.
                    List<string> activeSignalNames = new List<string>();
                    activeSignalNames.AddRange(m_task.SignalGroups.Split(';'));
                    foreach (ISignalGroup signalType in value.Application.SignalTypes.Groups)
                    {
                        bool contains = activeSignalNames.Contains(signalType.Name);
                        // An item is ticked only on an exact, case-sensitive name match with an
                        // entry of the split list. Names in the task with no matching group get no
                        // item.
                        m_signalList.Items.Add(signalType.Name).Checked = contains;
                    }
                }
            }
        }

        #endregion

        private void SignalValidationTaskEditor_Load(object sender, EventArgs e)
        {
        }

        private void m_validateFail_CheckedChanged(object sender, EventArgs e)
        {
            UpdateData();
        }

        private void m_signalList_ItemCheckedChanged(object sender, ItemCheckedEventArgs e)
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
            this.m_descriptionLabel = new System.Windows.Forms.Label();
            this.m_signalsLabel = new System.Windows.Forms.Label();
            this.m_stopOnFail = new System.Windows.Forms.CheckBox();
            this.m_signalList = new System.Windows.Forms.ListView();
            this.m_nameColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // m_descriptionLabel
            // 
            this.m_descriptionLabel.Location = new System.Drawing.Point(17, 10);
            this.m_descriptionLabel.Name = StringTable.GetString(2104460926);
            this.m_descriptionLabel.Size = new System.Drawing.Size(433, 48);
            this.m_descriptionLabel.TabIndex = 0;
            this.m_descriptionLabel.Text = StringTable.GetString(2104472431);
            // 
            // m_signalsLabel
            // 
            this.m_signalsLabel.AutoSize = true;
            this.m_signalsLabel.Location = new System.Drawing.Point(17, 68);
            this.m_signalsLabel.Name = StringTable.GetString(2104472464);
            this.m_signalsLabel.Size = new System.Drawing.Size(92, 16);
            this.m_signalsLabel.TabIndex = 1;
            this.m_signalsLabel.Text = StringTable.GetString(2104471783);
            // 
            // m_stopOnFail
            // 
            this.m_stopOnFail.AutoSize = true;
            this.m_stopOnFail.Location = new System.Drawing.Point(20, 211);
            this.m_stopOnFail.Name = StringTable.GetString(2104471327);
            this.m_stopOnFail.Size = new System.Drawing.Size(205, 20);
            this.m_stopOnFail.TabIndex = 3;
            this.m_stopOnFail.Text = StringTable.GetString(2104471329);
            this.m_stopOnFail.UseVisualStyleBackColor = true;
            this.m_stopOnFail.CheckedChanged += new System.EventHandler(this.m_validateFail_CheckedChanged);
            // 
            // m_signalList
            // 
            this.m_signalList.CheckBoxes = true;
            this.m_signalList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_nameColumn});
            this.m_signalList.FullRowSelect = true;
            this.m_signalList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_signalList.Location = new System.Drawing.Point(20, 88);
            this.m_signalList.MultiSelect = false;
            this.m_signalList.Name = StringTable.GetString(2104471794);
            this.m_signalList.Size = new System.Drawing.Size(381, 117);
            this.m_signalList.TabIndex = 4;
            this.m_signalList.UseCompatibleStateImageBehavior = false;
            this.m_signalList.View = System.Windows.Forms.View.Details;
            this.m_signalList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_signalList_ItemCheckedChanged);
            // 
            // m_nameColumn
            // 
            this.m_nameColumn.Width = 346;
            // 
            // SignalGroupValidationTaskEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_signalList);
            this.Controls.Add(this.m_stopOnFail);
            this.Controls.Add(this.m_descriptionLabel);
            this.Controls.Add(this.m_signalsLabel);
            this.Font = new System.Drawing.Font(StringTable.GetString(2104460139), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = StringTable.GetString(2104471703);
            this.Size = new System.Drawing.Size(529, 240);
            this.Load += new System.EventHandler(this.SignalValidationTaskEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_descriptionLabel;
        private System.Windows.Forms.Label m_signalsLabel;
        private System.Windows.Forms.CheckBox m_stopOnFail;
        private System.Windows.Forms.ListView m_signalList;
        private System.Windows.Forms.ColumnHeader m_nameColumn;
    }
}
