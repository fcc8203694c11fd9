/*
 * Centers the signals on the active signal sheet's canvas; UpdateUI enables the menu item only
 * when an active signal sheet exists and holds at least one signal.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
    public class CenterSignalsCommand : SignalSheetPropertiesCommand
    {
        public CenterSignalsCommand(ToolStripMenuItem menuItem) : base(menuItem)
        { }

        protected override void Execute(IWorkspace workspace)
        {
            workspace.ActiveSignalSheet.SignalCanvas.CenterSignals();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            if (sheet == null || sheet.Signals.Length == 0)
            {
                Enabled = false;
                return;
            }

            Enabled = true;
        }
    }
}
