/*
 * Records the value-axis range of every signal on a sheet, one Entry per signal in enumeration
 * order, and Undo reapplies each range to the view that the active sheet's canvas returns for the
 * saved signal.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Actions
{
    public class CenterSignalsAction : HistoryAction
    {
        /// <summary>
        /// Stores the signal itself rather than a view ID, so Undo looks up views through GetView
        /// on whichever sheet is active at that moment.
        /// </summary>
        List<Entry> _entries;
        public CenterSignalsAction(ISignalSheet sheet)
        {
            _entries = new List<Entry>();
            foreach (var signal in sheet.Signals)
            {
                var entry = new Entry();
                var view = sheet.SignalCanvas.GetView(signal);
                entry.Low = view.ValueAxis.Low;
                entry.High = view.ValueAxis.High;
                entry.Source = view.Signal;
                _entries.Add(entry);
            }
        }

        public override void Undo(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSignalSheet;
            foreach (var entry in _entries)
            {
                sheet.SignalCanvas.GetView(entry.Source).SetAxisLowHigh(entry.Low, entry.High);
            }
        }
        public override string Name => Strings.CenterSignals;

        /// <summary>
        /// Holds one signal together with the axis low and high it had when the action was built.
        /// </summary>
        class Entry
        {
            public ISignal Source;
            public double Low;
            public double High;
        }
    }
}
