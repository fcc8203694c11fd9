/*
 * Wizard page that shows an analysis protocol's name and description, the task's status and a Run
 * button. Assigning Step detaches handlers from the previous task, then hooks the new task's
 * StateChanged event. It looks up the protocol by the task's ProtocolName and subscribes to
 * analysis progress. If the workspace is not loaded yet, that subscription waits for
 * LoadingFinished. Progress events are moved onto the UI thread before the status label is
 * written.
 */
#region using
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
#endregion

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
	public class RunAnalysisPage : UserControl, IWorkflowWizardPage
	{
		System.ComponentModel.IContainer components = null;
		Label m_protocolCaption;
		Button m_run;
		Label m_protocol;
		Label m_descriptionCaption;
		Label m_statusCaption;
		Label m_status;
		DividerLine m_divider;
		Label m_protoDescrip;

		public RunAnalysisPage()
		{
			InitializeComponent();
		}

		public string Title
		{ 
			get
			{
				return LabelStrings.RunAnalysis_Title();
			}
		}

		public string Description
		{
			get
			{
				return LabelStrings.RunAnalysis_Help();
			}
		}

		public Image Image
		{
			get
			{
				return AssetResources.RunningAnalysis();
			}
		}

		/// <summary>
		/// The task this page shows. It is null when Step is given null or a WorkflowTask that is
		/// not a RunAnalysisTask.
		/// </summary>
		RunAnalysisTask m_task;

		public WorkflowTask Step
		{
			get
			{
				return m_task;
			}
			set
			{
				// Handlers on the previous task come off first, so a page pointed at another task
				// stops reacting to the old task's state and progress.
				if (m_task != null)
				{
					m_task.StateChanged -= new EventHandler(m_task_StateChanged);

					if (m_task.Instance.Workspace.Analysis != null)
						m_task.Instance.Workspace.Analysis.ProgressUpdate -= new AnalysisEventHandler(m_task_ProgressUpdate);
				}

				m_task = value as RunAnalysisTask;

				if (m_task != null)
				{
					m_task.StateChanged += new EventHandler(m_task_StateChanged);

					IAnalysisProtocol proto = m_task.Instance.Workspace.Application.AnalysisProtocolManager.Protocols.Find(m_task.ProtocolName);

					// Progress can only be hooked once the workspace is loaded; until then the
					// hook is handed to OnLoadingFinished.
					if (m_task.Instance.Workspace.IsLoaded)
						m_task.Instance.Workspace.Analysis.ProgressUpdate += new AnalysisEventHandler(m_task_ProgressUpdate);
					else						
						m_task.Instance.Workspace.LoadingFinished += new EventHandler<RecordingArgs>(OnLoadingFinished);

					// If no protocol matches ProtocolName, both labels keep their current text.
					if (proto != null)
					{
						m_protoDescrip.Text = proto.Description;
						m_protocol.Text = proto.Name;
					}
				}

				m_task_StateChanged();
			}
		}

		/// <summary>
		/// Hooks progress, then detaches itself, so this deferred step runs once for the first load
		/// only.
		/// </summary>
		void OnLoadingFinished(object sender, RecordingArgs e)
		{
			m_task.Instance.Workspace.Analysis.ProgressUpdate += new AnalysisEventHandler(m_task_ProgressUpdate);
			m_task.Instance.Workspace.LoadingFinished -= new EventHandler<RecordingArgs>(OnLoadingFinished);
		}

		void m_task_StateChanged(object sender, EventArgs e)
		{
			m_task_StateChanged();
		}

		void m_task_ProgressUpdate(object sender, AnalysisEventArgs e)
		{
			// Progress can be raised off the UI thread, so the call is re-posted to the control's
			// thread before the label is touched. The value is scaled to percent and rounded to
			// one decimal: 0.4567 becomes "Progress: 45.7 %".
			if (this.InvokeRequired)
				this.BeginInvoke(new AnalysisEventHandler(m_task_ProgressUpdate), sender, e);
			else
				m_status.Text = "Progress: " + Math.Round(e.Analysis.Progress * 100, 1).ToString() + " %";
		}

		/// <summary>
		/// Shared by the StateChanged handler and the Step setter. The status label shows the
		/// TaskState member name.
		/// </summary>
		void m_task_StateChanged()
		{
			m_run.Enabled = m_task.Status == TaskState.Running;

			m_status.Text = m_task.Status.ToString();
		}

		void m_run_Click(object sender, EventArgs e)
		{
			m_task.RunProtocol(m_task.Instance.Workspace);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.m_protocolCaption = new Label();
			this.m_run = new Button();
			this.m_protocol = new Label();
			this.m_descriptionCaption = new Label();
			this.m_protoDescrip = new Label();
			this.m_statusCaption = new Label();
			this.m_status = new Label();
			this.m_divider = new DividerLine();
			this.SuspendLayout();

			this.m_protocolCaption.AutoSize = true;
			this.m_protocolCaption.Font = new Font(StringTable.Get(2104460139), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_protocolCaption.Location = new Point(21, 9);
			this.m_protocolCaption.Name = StringTable.Get(2104460926);
			this.m_protocolCaption.Size = new Size(125, 16);
			this.m_protocolCaption.TabIndex = 1;
			this.m_protocolCaption.Text = StringTable.Get(2104470884);

			this.m_run.Enabled = false;
			this.m_run.Font = new Font(StringTable.Get(2104460139), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_run.Location = new Point(24, 124);
			this.m_run.Margin = new Padding(3, 4, 3, 4);
			this.m_run.Name = StringTable.Get(2104470161);
			this.m_run.Size = new Size(87, 26);
			this.m_run.TabIndex = 2;
			this.m_run.Text = StringTable.Get(2104470176);
			this.m_run.UseVisualStyleBackColor = true;
			this.m_run.Click += new EventHandler(m_run_Click);

			this.m_protocol.AutoSize = true;
			this.m_protocol.Location = new Point(203, 9);
			this.m_protocol.Name = StringTable.Get(2104470202);
			this.m_protocol.Size = new Size(41, 16);
			this.m_protocol.TabIndex = 1;
			this.m_protocol.Text = StringTable.Get(2104461081);

			this.m_descriptionCaption.AutoSize = true;
			this.m_descriptionCaption.Font = new Font(StringTable.Get(2104460139), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_descriptionCaption.Location = new Point(21, 34);
			this.m_descriptionCaption.Name = StringTable.Get(2104470111);
			this.m_descriptionCaption.Size = new Size(86, 16);
			this.m_descriptionCaption.TabIndex = 1;
			this.m_descriptionCaption.Text = StringTable.Get(2104470119);

			this.m_protoDescrip.AutoSize = true;
			this.m_protoDescrip.Location = new Point(203, 34);
			this.m_protoDescrip.Name = StringTable.Get(2104470128);
			this.m_protoDescrip.Size = new Size(71, 16);
			this.m_protoDescrip.TabIndex = 1;
			this.m_protoDescrip.Text = StringTable.Get(2104459949);

			this.m_statusCaption.AutoSize = true;
			this.m_statusCaption.Font = new Font(StringTable.Get(2104460139), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_statusCaption.Location = new Point(21, 60);
			this.m_statusCaption.Name = StringTable.Get(2104468517);
			this.m_statusCaption.Size = new Size(56, 16);
			this.m_statusCaption.TabIndex = 1;
			this.m_statusCaption.Text = StringTable.Get(2104468534);

			this.m_status.AutoSize = true;
			this.m_status.Location = new Point(203, 60);
			this.m_status.Name = StringTable.Get(2104470033);
			this.m_status.Size = new Size(44, 16);
			this.m_status.TabIndex = 1;
			this.m_status.Text = StringTable.Get(2104470075);

			this.m_divider.BackColor = Color.Transparent;
			this.m_divider.Location = new Point(24, 106);
			this.m_divider.Margin = new Padding(3, 4, 3, 4);
			this.m_divider.Name = StringTable.Get(2104470478);
			this.m_divider.Size = new Size(260, 17);
			this.m_divider.TabIndex = 3;
			this.m_divider.UseGradient = true;

			this.AutoScaleDimensions = new SizeF(7F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_divider);
			this.Controls.Add(this.m_run);
			this.Controls.Add(this.m_status);
			this.Controls.Add(this.m_protoDescrip);
			this.Controls.Add(this.m_protocol);
			this.Controls.Add(this.m_statusCaption);
			this.Controls.Add(this.m_descriptionCaption);
			this.Controls.Add(this.m_protocolCaption);
			this.Font = new Font(StringTable.Get(2104460139), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new Padding(3, 4, 3, 4);
			this.Name = StringTable.Get(2104470491);
			this.Size = new Size(622, 444);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
