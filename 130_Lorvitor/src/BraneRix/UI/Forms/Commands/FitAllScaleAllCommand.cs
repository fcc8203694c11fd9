/*
 * Menu command that fits every signal on the active signal sheet into view and then rescales them.
 * It is enabled only when a sheet is active, holds at least one signal and has an active signal.
 */
using BraneRix.ComponentModel;
using BraneRix.Viewer;
using BraneRix.Viewer.Resources;

namespace BraneRix.UI.Forms.Commands
{
   public class FitAllScaleAllCommand : MenuCommand
   {
      public FitAllScaleAllCommand(System.Windows.Forms.ToolStripMenuItem findMenuItem)
         : base(findMenuItem)
      {
      }
      #region MenuCommand Members

      protected override void Execute(IWorkspace workspace)
      {
         ISignalSheet sheet = workspace.ActiveSignalSheet;
         if (sheet != null)
         {
            // Both canvas calls sit between BeginTransaction and EndTransaction, so the action
            // manager groups them as one entry under the AutoScaleSignals caption.
            sheet.Workspace.ActionManager.BeginTransaction(Strings.AutoScaleSignals, string.Empty);
            sheet.SignalCanvas.FitAllSignals();
            sheet.SignalCanvas.ScaleSignals();
            sheet.Workspace.ActionManager.EndTransaction();
         }
      }

      protected override void UpdateUI(IWorkspace workspace)
      {
         ISignalSheet sheet = workspace.ActiveSignalSheet;
         if (sheet == null ||
            sheet.Signals.Length == 0 ||
            sheet.ActiveSignal == null)
         {
            Enabled = false;
            return;
         }
         Enabled = true;
      }
      #endregion
   }
}
