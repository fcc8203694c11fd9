/*
 * History entry for running an analysis; Undo does nothing and leaves all state unchanged.
 */
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Actions
{
    class RunAnalysisAction : HistoryAction
    {
        public RunAnalysisAction()
        {
        }

        public override void Undo(IWorkspace workspace)
        {
        }
    }
}
