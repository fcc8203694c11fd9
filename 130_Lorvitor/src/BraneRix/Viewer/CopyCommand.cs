using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Dialogs;
using BraneRix.Viewer;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Implements a command that copies the selection of the active signal sheet.
	/// </summary>
	public class CopyCommand : MenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the command class.
		/// </summary>
		public CopyCommand(
			ToolStripMenuItem menuItem) :
			base(menuItem)
		{
		}

		/// <summary>
		/// Invokes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
            // ActiveSignalSheet is dereferenced without a check. This relies on UpdateUI keeping
            // the item disabled when there is no sheet.
            ISignal signal = workspace.ActiveSignalSheet.ActiveSignal;
            // With a signal selected, only that signal's view is copied. Otherwise the whole sheet
            // copies its selection.
            if (signal != null)
            {
                workspace.ActiveSignalSheet.SignalCanvas.GetView(signal).Copy();
            }
            else
            {
                workspace.ActiveSignalSheet.Copy();
            }
		}

        /// <summary>
        /// Updates the command UI.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet signalSheet = workspace.ActiveSignalSheet;

            if (signalSheet == null)
            {
                Enabled = false;
            }
            else
            {
                Enabled = true;
            }
        }
    }
}
