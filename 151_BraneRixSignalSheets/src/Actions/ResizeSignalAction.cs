/*
 * Stores a view ID together with the height and position it had before a resize, as the caller
 * passes them; Undo restores both on the matching signal view and skips the step if the ID no
 * longer resolves to a signal view.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Actions
{
    public class ResizeSignalAction : HistoryAction
    {
        private System.Guid _viewID;
        private int _savedHeight;
        private int _savedPosition;

        public ResizeSignalAction(ISheetView sourceView, int savedHeight, int savedPosition)
        {
            _viewID = sourceView.ID;
            _savedHeight = savedHeight;
            _savedPosition = savedPosition;
        }

        public override void Undo(IWorkspace workspace)
        {
            var view = (workspace.ActiveSignalSheet.SignalCanvas.FindSheetView(_viewID)) as ISignalView;
            if (view != null)
                view.SetPositionHeight(_savedPosition, _savedHeight);
        }

        public override string Name => Strings.ResizeSignal;
    }
}
