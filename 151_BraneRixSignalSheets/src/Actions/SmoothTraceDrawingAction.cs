/*
 * Keeps the smooth-drawing flag value given by the caller; Undo writes it back to the active
 * signal sheet's SmoothTraceDrawing setting.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Actions
{
    class SmoothTraceDrawingAction : HistoryAction
    {
        private bool _smoothValue;

        public SmoothTraceDrawingAction(bool smoothValue)
        {
            _smoothValue = smoothValue;
        }

        public override void Undo(IWorkspace workspace)
        {
            workspace.ActiveSignalSheet.SmoothTraceDrawing = _smoothValue;
        }

        public override string Name => Strings.SmootTraceDrawing;
    }
}
