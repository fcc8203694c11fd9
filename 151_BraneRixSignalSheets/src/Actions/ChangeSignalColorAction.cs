/*
 * Keeps a view ID and the color handed in as the one to return to; Undo sets that color on the
 * matching signal view of the active sheet, and skips the step when the view is gone or is not a
 * signal view.
 */
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Actions
{
    class ChangeSignalColorAction : HistoryAction
    {
        private Color _savedColor;
        private System.Guid _viewID;
        public ChangeSignalColorAction(ISheetView view, Color savedColor)
        {
            _viewID = view.ID;
            _savedColor = savedColor;
        }
        public override void Undo(IWorkspace workspace)
        {
            var view = (workspace.ActiveSignalSheet.SignalCanvas.FindSheetView(_viewID)) as ISignalView;
            if (view != null)
            {
                view.SignalColor = _savedColor;
            }
        }
        public override string Name => Strings.ChangeSignalColor;
    }
}
