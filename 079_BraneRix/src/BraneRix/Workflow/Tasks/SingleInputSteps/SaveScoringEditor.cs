/*
 * Editor for a save-scoring task that keeps a text box and the task's ScoringName in step.
 * UpdateData copies the name into the box on Load. Each edit writes it back and renames the task.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
	public class SaveScoringEditor : UserControl, ITaskPaneActions, IWorkflowTaskEditor
	{
		SaveScoringTask m_task;
		IWorkspace m_app;
		System.ComponentModel.IContainer components = null;
		Label m_scoringNameLabel;
		TextBox m_scoringName;

		public SaveScoringEditor()
		{
			InitializeComponent();
		}

		public bool CanClose
		{
			get
			{
				return true;
			}
		}

		public bool HasInfo
		{
			get
			{
				return false;
			}
		}

		// ITaskPaneActions' later members, answered as the other task pages answer them
		public bool ShowNumber { get { return true; } }
		public bool CanCollapse { get { return true; } }

		public int HelpID
		{
			get
			{
				return 0;
			}
		}

		public bool Closing()
		{
			return true;
		}

		/// <summary>
		/// Setting the text raises TextChanged, so OnChange runs here too, writes the same name
		/// back and rebuilds the task name.
		/// </summary>
		public void UpdateData()
		{
			if (m_task != null)
				m_scoringName.Text = m_task.ScoringName;
		}

		public WorkflowTask Task
		{
			get
			{
				return m_task;
			}
			set
			{
				// The cast throws InvalidCastException for any other task type. Null passes, and
				// UpdateData then does nothing.
				m_task = (SaveScoringTask) value;
			}
		}

		public IWorkspace Workspace
		{
			set
			{
				m_app = value;
			}
		}

		void OnLoad(object sender, EventArgs e)
		{
			UpdateData();
		}

		/// <summary>
		/// Runs on every edit: typing "Final" sets Name to "Save Scoring: Final". It needs a task
		/// to be set first.
		/// </summary>
		void OnChange(object sender, EventArgs e)
		{
			m_task.ScoringName = m_scoringName.Text;
			m_task.Name = String.Format("Save Scoring: {0}", m_task.ScoringName);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// The default text is assigned before TextChanged is hooked, so OnChange does not run
		/// while no task is set.
		/// </summary>
		void InitializeComponent()
		{
			this.m_scoringNameLabel = new Label();
			this.m_scoringName = new TextBox();
			this.SuspendLayout();

			this.m_scoringNameLabel.AutoSize = true;
			this.m_scoringNameLabel.Location = new Point(28, 23);
			this.m_scoringNameLabel.Name = StringTable.Get(2104460926);
			this.m_scoringNameLabel.Size = new Size(143, 16);
			this.m_scoringNameLabel.TabIndex = 0;
			this.m_scoringNameLabel.Text = StringTable.Get(2104469554);

			this.m_scoringName.Location = new Point(177, 20);
			this.m_scoringName.Name = StringTable.Get(2104469969);
			this.m_scoringName.Size = new Size(249, 23);
			this.m_scoringName.TabIndex = 1;
			this.m_scoringName.Text = StringTable.Get(2104470014);
			this.m_scoringName.TextChanged += new EventHandler(OnChange);

			this.AutoScaleDimensions = new SizeF(7F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_scoringName);
			this.Controls.Add(this.m_scoringNameLabel);
			this.Font = new Font(StringTable.Get(2104460139), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new Padding(3, 4, 3, 4);
			this.Name = StringTable.Get(2104469893);
			this.Size = new Size(693, 91);
			this.Load += new EventHandler(OnLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
