/*
 * Stores a view ID and its earlier vertical location; Undo moves the matching signal view back to
 * that location while keeping its current height, and does nothing when the view cannot be found.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Actions
{
    public class MoveSignalAction : HistoryAction
    {
        private System.Guid _viewID;
        /// <summary>
        /// Supplied by the caller rather than read from the view.
        /// </summary>
        private int _savedLocation;
        private int _newLocation;
        public MoveSignalAction(ISheetView sourceView, int savedLocation, int newLocation)
        {
            _viewID = sourceView.ID;
            _savedLocation = savedLocation;
            _newLocation = newLocation;
        }
        public override void Undo(IWorkspace workspace)
        {
            var view = (workspace.ActiveSignalSheet.SignalCanvas.FindSheetView(_viewID)) as ISignalView;
            if (view != null)
            {
                view.SetPositionHeight(_savedLocation, view.Height);
            }
        }
        public override string Name => Strings.MoveSignal;
    }
}
