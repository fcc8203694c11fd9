/*
 * Runs the sleep/wake marking as a workspace tool. It reads the active scoring and epoch size,
 * then wraps the marking in an action. With the UI suppressed, it runs that action directly.
 * Otherwise it passes the action to a wizard dialog owned by the workspace window.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.SleepTimeTool
{
	/// <summary>
	/// Adapter to User Action Interface.
	/// </summary>
	public class SleepTimePlugin : ToolPlugin
	{
		public SleepTimePlugin() { }

		public override string ID => "8a2af449-5de2-43d1-822f-9042dddf9e03";

		public override string Name => Strings.SleepTimeTool;
		public override bool IsWorkspacePlugin => true;

		public override void RunTool( IWorkspace workspace, bool supressUI = false )
		{
			// These values are read when RunTool is called, so the action uses them even if the
			// workspace changes later.
			var scoring = workspace.Recording.Scorings.Active;
			var epochSize = workspace.EpochSize;

			Action action = () =>
				{
					var tool = new SleepTimeTool( scoring, epochSize );
					tool.Process( SleepTimeToolHelper.GetValidEpochsFromWorkspace( workspace ) );
				};

			// Runs on the caller's thread with no dialog.
			if ( supressUI ) {
				action.Invoke();
				return;
			}

			using ( var dialog = new SleepTimeToolWizardDialog( action ) ) {
				// The 'as' cast yields null if the service is not a window.
				var owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
				dialog.ShowDialog( owner );
			}
		}
	}
}
