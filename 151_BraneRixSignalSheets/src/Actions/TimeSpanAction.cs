/*
 * Records a time-axis window span from before and after a change, plus a center time; Undo
 * restores the earlier span and that center on the active signal sheet, and does nothing when no
 * signal sheet is active.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using System;

namespace BraneRix.SignalSheets.Actions
{
    public class TimeSpanAction : HistoryAction
    {
        TimeSpan _savedSpan;
        TimeSpan _newSpan;
        DateTime _centerTime;
        public TimeSpanAction(TimeSpan savedSpan, TimeSpan newSpan, DateTime centerTime)
        {
            _savedSpan = savedSpan;
            _newSpan = newSpan;
            _centerTime = centerTime;
        }
        public override void Undo(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSignalSheet;
            if (sheet != null)
            {

                sheet.TimeAxis.WindowSpan = _savedSpan;
                sheet.TimeAxis.Center = _centerTime;
            }
        }

        public override string Name => Strings.ChangeTimeSpan;

        /// <summary>
        /// Absorbs any other TimeSpanAction: this action keeps its saved span but takes the new
        /// span and center from the other one, so after merging Undo returns to the first span
        /// around the latest center.
        /// </summary>
        public override bool MergeAction(HistoryAction action)
        {
            TimeSpanAction ta = action as TimeSpanAction;
            if (ta != null)
            {
                _newSpan = ta._newSpan;
                _centerTime = ta._centerTime;
                return true;
            }
            return false;
        }
    }
}
