/*
 * Marks the closing of a sheet in the history; CanUndo is false and Undo does nothing.
 */
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Actions
{
    class CloseSheetAction : HistoryAction
    {
        public override bool CanUndo => false;

        public CloseSheetAction()
        {
        }

        public override void Undo(IWorkspace workspace)
        {
        }
    }
}
