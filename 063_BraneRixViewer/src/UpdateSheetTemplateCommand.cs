using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using System;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Update a workspace sheet.
	/// </summary>
	public class UpdateSheetTemplateCommand : MenuCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		public UpdateSheetTemplateCommand(System.Windows.Forms.ToolStripMenuItem menuItem)
			: base(menuItem)
		{
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="workspace"></param>
		protected override void Execute(IWorkspace workspace)
		{
			// The active sheet is cast to ITemplateSheet, so an active sheet that is not a
			// template sheet throws an invalid cast here.
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			try
			{
				((ITemplateSheet)sheet).UpdateTemplate();
			}
			catch (UnauthorizedAccessException)
			{
				// File access failures are each reported with their own message instead of
				// propagating out of the command.
				AppUtilities.ErrorBox(null, Strings.Error_UnauthorizedAccessException);
			}
			catch (System.Security.SecurityException)
			{
				AppUtilities.ErrorBox(null, Strings.Error_SecurityExceptionIsufficientPermission);
			}
			catch (System.IO.IOException)
			{
				AppUtilities.ErrorBox(null, Strings.Error_CouldNotSaveSheetLayout);
			}
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		/// <param name="workspace"></param>
		protected override void UpdateUI(IWorkspace workspace)
		{
			// Always enabled before the base class applies its own state.
			Enabled = true;
			base.UpdateUI(workspace);
		}

	}
}
