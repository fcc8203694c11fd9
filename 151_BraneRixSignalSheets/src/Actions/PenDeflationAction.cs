/*
 * Saves a signal view's value-axis range under its view ID and restores it on Undo, redrawing the
 * view both before and after the change.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using System;

namespace BraneRix.SignalSheets.Actions
{
    public class PenDeflationAction : HistoryAction
    {
        public Guid _viewID;
        public double _low;
        public double _high;
        public PenDeflationAction(ISignalView view)
        {
            _low = view.ValueAxis.Low;
            _high = view.ValueAxis.High;
            _viewID = view.ID;
        }
        public override void Undo(IWorkspace workspace)
        {

            var view = (workspace.ActiveSignalSheet.SignalCanvas.FindSheetView(_viewID)) as ISignalView;
            if (view != null)
            {
                view.Redraw();
                view.SetAxisLowHigh(_low, _high);
                view.Redraw();
            }
        }
        public override string Name => Strings.ScaleSignal;

        /// <summary>
        /// Merges only with another PenDeflationAction on the same view and copies nothing from it,
        /// so the range this action saved remains the one Undo returns to.
        /// </summary>
        public override bool MergeAction(HistoryAction action)
        {
            return action is PenDeflationAction other && other._viewID == _viewID;
        }
    }
}
