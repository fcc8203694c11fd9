/*
 * Menu command that auto-scales the active signal on the active signal sheet as a single
 * action-manager transaction. It is enabled only when the sheet has signals and an active signal.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.Viewer;
using System.Windows.Forms;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
   public class ScaleSignalCommand : MenuCommand
   {
      public ScaleSignalCommand(ToolStripMenuItem item)
         : base(item)
      {
      }
      #region MenuCommand Members

      protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
      {
         ISignalSheet sheet = workspace.ActiveSignalSheet;
         if (sheet != null)
         {
            // The view is looked up for the sheet's active signal, which UpdateUI requires to be
            // non-null before enabling the item.
            ISheetView view = sheet.SignalCanvas.GetView(sheet.ActiveSignal);
            // If the canvas returns no view, or a view that is not a signal view, no transaction
            // is opened and nothing changes.
            if (view is ISignalView)
            {
               sheet.Workspace.ActionManager.BeginTransaction(Strings.AutoScaleSignal, string.Empty);
               ((ISignalView)view).AutoScale();
               sheet.Workspace.ActionManager.EndTransaction();
            }
         }
          return System.Threading.Tasks.Task.CompletedTask;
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
