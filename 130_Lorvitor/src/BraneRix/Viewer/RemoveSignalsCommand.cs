using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Removes the active signal, or the focused view when no signal is active.
    /// </summary>
    public class RemoveSignalsCommand : MenuCommand
    {
        public RemoveSignalsCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override void Execute(IWorkspace workspace)
        {
            //first, try to see if we're using signal selection...
            ISignal signal = Manager.Workspace.ActiveSignalSheet.ActiveSignal;
            // A selected signal is removed from the sheet itself, and the focused view is left
            // alone.
            if (signal != null)
            {
                Manager.Workspace.ActiveSignalSheet.Remove(Manager.Workspace.ActiveSignalSheet.ActiveSignal);
                return;
            }

            //if we're not using signal selection either there are no signals, or we're in sequential cursor mode,
            //in which case we need to do this
            Manager.Workspace.ActiveSignalSheet.SignalCanvas.RemoveView(Manager.Workspace.ActiveSignalSheet.SignalCanvas.FocusView);
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            // A sheet without a canvas is enabled only when it has an active signal, which Execute
            // removes without using the canvas.
            if (sheet == null || (sheet.SignalCanvas != null && sheet.SignalCanvas.FocusView == null)
                || (sheet.SignalCanvas == null && sheet.ActiveSignal == null))
            {
                Enabled = false;
                return;
            }

            Enabled = true;
        }
    }
}
