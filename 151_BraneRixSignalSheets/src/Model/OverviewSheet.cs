/*
 * A sheet that always shows its whole period. Auto-centering and the navigation bar report false
 * and ignore assignments, and SetTime fits the time axis to the period.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Model
{
    [Serializable]
    public class OverviewSheet : SignalSheet
    {

        public OverviewSheet()
        {
        }

        public OverviewSheet(ISignalSheet source)
            : base(source)
        {
        }

        public override bool AutoCenterAfterScroll { get { return false; } set { } }
        public override bool NavigationBarVisible { get { return false; } set { } }

        protected override void SetTime(ISignalSheet sheet, ITimeAxis timeAxis, Period period, DateTime windowStart, TimeSpan windowSpan)
        {
	        // Limits change with notifications off, and Low and WindowSpan then raise them. For
	        // 10:00–12:00, Low becomes 10:00 and the span two hours.
	        timeAxis.NotifyChanges = false;
	        timeAxis.SetMinMax(period.From, period.To);
	        timeAxis.NotifyChanges = true;
	        timeAxis.Low = period.From;
	        timeAxis.WindowSpan = period.To - period.From;
        }
    }
}
