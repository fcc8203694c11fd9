/*
 * Menu command that removes the active signal from the active signal sheet or, with none active,
 * the canvas view that has focus.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;

namespace Lorvitor.Dalbevik.Commands
{
    public class RemoveSignalsCommand : MenuCommand
    {
        #region Init

        public RemoveSignalsCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        #endregion

        #region Overrides

        protected override Task Execute(IWorkspace workspace)
        {
            // An active signal takes priority over the focused view.
            if (Manager.Workspace.ActiveSignalSheet.ActiveSignal != null)
            {
                Manager.Workspace.ActiveSignalSheet.Remove(Manager.Workspace.ActiveSignalSheet.ActiveSignal);
            }
            else
            {
                Manager.Workspace.ActiveSignalSheet.SignalCanvas.RemoveView(Manager.Workspace.ActiveSignalSheet.SignalCanvas.FocusView);
            }
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Disabled with no sheet, with a canvas that has no focused view even when a signal is
            // active, or with neither a canvas nor an active signal; a canvas with a focused view
            // enables it with or without an active signal.
            var sheet = workspace.ActiveSignalSheet;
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

        #endregion
    }
}
