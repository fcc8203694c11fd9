/*
 * Menu command that fits and then scales all signals of the active signal sheet inside one
 * ActionManager transaction titled Strings.AutoScaleSignals.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Resources;

namespace Lorvitor.Dalbevik.Commands
{
    public class FitAllScaleAllCommand : MenuCommand
    {
        public FitAllScaleAllCommand(ToolStripMenuItem findMenuItem) : base(findMenuItem)
        {
        }

        protected override Task Execute(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSignalSheet;
            if (sheet != null)
            {
                // Both canvas changes happen between BeginTransaction and EndTransaction, so they
                // fall in the same transaction.
                sheet.Workspace.ActionManager.BeginTransaction(Strings.AutoScaleSignals, string.Empty);
                sheet.SignalCanvas.FitAllSignals();
                sheet.SignalCanvas.ScaleSignals();
                sheet.Workspace.ActionManager.EndTransaction();
            }
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var ss = workspace.ActiveSignalSheet;
            // Enabled only with an active signal sheet that has at least one signal and an active
            // signal.
            if (ss == null || ss.Signals.Length == 0 || ss.ActiveSignal == null)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }
    }
}
