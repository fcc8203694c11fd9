/*
 * Saves a signal view's value-axis low and high under its view ID; Undo finds the view on the
 * active canvas, restores that range between two redraws, and skips the step when the view is
 * missing.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using System;

namespace BraneRix.SignalSheets.Actions
{
    public class ShiftSignalAction : HistoryAction
    {
        public Guid _viewID;
        public double _low;
        public double _high;
        public ShiftSignalAction(ISignalView view)
        {
            _low = view.ValueAxis.Low;
            _high = view.ValueAxis.High;
            _viewID = view.ID;
        }
        public override void Undo(IWorkspace workspace)
        {

            ISignalView view = (workspace.ActiveSignalSheet.SignalCanvas.FindSheetView(_viewID)) as ISignalView;
            if (view != null)
            {
                view.Redraw();
                view.SetAxisLowHigh(_low, _high);
                view.Redraw();
            }
        }
        public override string Name => Strings.ScaleSignal;

        /// <summary>
        /// Merges only with another ShiftSignalAction on the same view and copies nothing from it,
        /// so after merging Undo still restores the range this action saved.
        /// </summary>
        public override bool MergeAction(HistoryAction action)
        {
            return action is ShiftSignalAction other && other._viewID == _viewID;
        }
    }
}
