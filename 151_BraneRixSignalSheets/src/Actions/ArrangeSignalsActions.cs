/*
 * Saves the vertical position and height of every signal view on the active sheet when it is
 * built, and Undo writes those values back to each signal view the active sheet holds at that
 * time.
 */
using System.Collections.Generic;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Actions
{
    class ArrangeSignalsActions : HistoryAction
    {
        /// <summary>
        /// Entries are keyed by signal type, and each Size is used as a pair: Width holds the
        /// view's Y position and Height holds its height. Signals of the same type share one entry,
        /// so the last one enumerated supplies the saved values.
        /// </summary>
        Dictionary<SignalType, Size> _tracesSizes;
        public ArrangeSignalsActions(IWorkspace workspace)
        {
            _tracesSizes = new Dictionary<SignalType, Size>();

            var sheet = workspace.ActiveSignalSheet;

            foreach (ISignal signal in sheet.Signals)
            {
                ISignalView view = sheet.SignalCanvas.GetView(signal);
                _tracesSizes[signal.Info.Type] = new Size(view.YPosition, view.Height);
            }
        }

        public override void Undo(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSignalSheet;

            foreach (ISignal signal in sheet.Signals)
            {
                ISignalView view = sheet.SignalCanvas.GetView(signal);
                var size = _tracesSizes[signal.Info.Type];
                view.SetPositionHeight(size.Width, size.Height);
            }
        }

        public override string Name => Strings.ArrangeSignals;
    }
}
