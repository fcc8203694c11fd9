/*
 * Scales the active signal sheet's signals from a menu item, through the base command, or from a
 * toolbar button. The action is recorded as one undoable transaction, and the application service
 * is then notified. UpdateUI shows the button only when a signal sheet is active. It disables the
 * command when there is no sheet or the sheet has no signals, and the Enabled setter mirrors the
 * state onto the button. Close detaches the button's click handler.
 */
using System;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Core;

using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
	public class ScaleSignalsCommand : SignalSheetPropertiesCommand
	{
		ToolStripButton _toolbarButton;

		public ScaleSignalsCommand(ToolStripMenuItem menuItem, ToolStripButton button)
			: base(menuItem)
		{
			_toolbarButton = button;
			// A button click goes through Invoke, the same path as the menu item.
			_toolbarButton.Click += new EventHandler(Click);

		}

		void Click(object sender, EventArgs e)
		{
			Invoke();
		}

		public override void Close()
		{
			base.Close();
			_toolbarButton.Click -= new EventHandler(Click);
		}

		protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		{
			var sheet = workspace.ActiveSignalSheet;
			if(sheet != null)
			{
				((ISheet)sheet).Workspace.ActionManager.BeginTransaction(Strings.AutoScaleSignals, string.Empty);
				// Begin/EndTransaction on the sheet's action manager group the scaling into one
				// action with the AutoScaleSignals caption.
				sheet.SignalCanvas.ScaleSignals();
				((ISheet)sheet).Workspace.ActionManager.EndTransaction();

				//inform everyone that someone scaled signals
				var app = (IAppService)((IServiceProvider)((ISheet)sheet).Workspace).GetService(typeof(IAppService));
				// The service is looked up through the workspace's IServiceProvider; without it,
				// no notification is sent.
				if (app != null)
					app.ScaleAllSignalsInProgress(sheet);
			}
			// All work is done synchronously, so an already completed task is returned.
			return System.Threading.Tasks.Task.CompletedTask;
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			var sheet = workspace.ActiveSignalSheet;
			// Visibility depends only on whether a sheet exists, so a sheet with zero signals
			// shows a disabled button.
			_toolbarButton.Visible = sheet != null;
			if (sheet == null || sheet.Signals.Length == 0)
			{
				Enabled = false;
				return;
			}

			Enabled = true;
		}

		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				_toolbarButton.Enabled = value;
				base.Enabled = value;
			}
		}
	}
}
