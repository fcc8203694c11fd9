/*
 * Wizard page that runs the processing action on a background worker when it is activated. When
 * the worker finishes, the page hides the running label and spinner. It then shows either the
 * error message or a completion text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.SleepTimeTool;
using BraneRix.UI.Forms;

namespace Lorvitor.SleepTimeTool
{
	public partial class SleepTimeToolResultsPage : WizardPage
	{
		private Action m_processingAction;

		public SleepTimeToolResultsPage( Action processingAction )
		{
			InitializeComponent();
			m_processingAction = processingAction;

			Title = Strings.SleepTimeTool;
			Description = Strings.SleepTimeInitialization;
			processLabel.Text = Strings.SleepTimeToolRunning;
			spinner.Image = Images.Spinner;
		}

		/// <summary>
		/// The user cannot cancel from this page.
		/// </summary>
		public override bool CanCancel => false;

		public override void OnSetActive()
		{
			ShowDescriptionTitle();
			// Handlers are detached before they are added, so activating the page again does not
			// attach them a second time.
			backgroundWorker.DoWork -= OnDoWork;
			backgroundWorker.RunWorkerCompleted -= OnRunWorkerCompleted;
			backgroundWorker.DoWork += OnDoWork;
			backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
			// If the worker is still running when the page is activated again, no second run
			// starts, because RunWorkerAsync throws while busy.
			if (!backgroundWorker.IsBusy)
			{
				backgroundWorker.RunWorkerAsync();
			}
		}

		private void OnRunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			flowLayoutPanel2.Visible = false;
			// An exception thrown by the action inside OnDoWork arrives here as e.Error.
			completedLabel.Text = e.Error != null ? e.Error.Message : Strings.SleepTimeToolComplete;
		}

		private void OnDoWork( object sender, DoWorkEventArgs doWorkEventArgs )
		{
			// Runs on a worker thread, not on the UI thread.
			m_processingAction();
		}
	}
}
