/*
 * Centres the signals on the active signal sheet's canvas. The command is enabled only when there
 * is an active sheet with at least one signal.
 */
using System.Windows.Forms;
using System.Threading.Tasks;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

using Lorvitor.Dalbevik.Resources;
using BraneRix.UI.Forms.Controls;
using Lorvitor.Dalbevik.Docking;
using Lorvitor.Dalbevik.Dialogs;

namespace Lorvitor.Dalbevik.Commands
{
    public class CenterSignalsCommand : SignalSheetPropertiesCommand
    {
        public CenterSignalsCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // No null check here. Execute depends on UpdateUI having disabled the command when no
            // sheet is active.
            workspace.ActiveSignalSheet.SignalCanvas.CenterSignals();
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            // An empty sheet gives nothing to centre, so a sheet with zero signals disables the
            // command just as a missing sheet does.
            if (sheet == null || sheet.Signals.Length == 0)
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
