// Written from its callers (SignalView is the older form over ResultView,
// with the signal and colour handed to its constructor): a trace row of the result views. Initialize takes the
// view's signal getter; the row shows only while it has a signal, and asks again when a signal is added.
using System.Collections.Generic;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStyles;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Polygons;

namespace BraneRix.PelmeRel
{
    public class SignalView : ResultView, IPolygonCacheOwnerF, INotifyAsynchWorkDone
    {
        /// <summary>
        /// Null while there is no signal; Draw, UpdateWithNewData, Clear and Dispose then skip
        /// their cache work.
        /// </summary>
        private PolygonCacheF _cache;
        private ISignal _signal;
        /// <summary>
        /// Kept so that NewSignalAdded can run Initialize again for a view that had no signal.
        /// </summary>
        private GetSignal _getSignal;

        internal SignalView(SleepPlotInfo info, int height)
            : base(info, height)
        {
            // The view owns its value axis; Draw resets the axis height to the view's bounds each
            // time.
            ValueAxis = new ValueAxis { Height = height };
        }

        public ValueAxis ValueAxis { get; }

        public ISignal Signal => _signal;

        public Color PenColor { get; set; } = Colors.Blue.Primary;

        /// <summary>
        /// Can be called again: the old cache is cleared, the signal is fetched anew, and a new
        /// cache is built only if a signal comes back; Visible follows whether one exists.
        /// </summary>
        internal void Initialize(GetSignal getSignal)
        {
            _getSignal = getSignal;
            _cache?.Clear();
            _signal = getSignal();
            // The cache computes in the background through the shared fetcher, with this view as
            // its owner receiving UpdatePart and work-done calls.
            _cache = _signal == null ? null : new PolygonCacheF(this, Info.TimeAxis, ValueAxis, _signal, Info.Fetcher) { CalculateInBackground = true };
            Visible = _signal != null;
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            if (_cache != null)
            {
                // Printing turns background calculation off for this cache, and nothing here turns
                // it back on.
                if (isPrinting) _cache.CalculateInBackground = false;
                Rectangle bounds = Bounds;
                ValueAxis.Height = bounds.Height;
                // Both the screen range and the requested polygon cover the view's width in
                // pixels, starting at 0.
                _cache.SetScreenRange(new Range(0, bounds.Width), null);
                DrawParts(canvas, _cache.GetPolygon(new Range(0, bounds.Width)), bounds);
            }
            base.Draw(canvas, isPrinting);
        }

        private void DrawParts(Graphics graphics, IEnumerable<PolygonPartF> parts, Rectangle bounds)
        {
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Points are relative to the view, and each part's points to its range start, so the
            // canvas is shifted by the bounds and then by each part's start; every shift is undone
            // afterwards.
            graphics.TranslateTransform(bounds.X, bounds.Y);
            using (Pen pen = new Pen(PenColor))
            {
                foreach (PolygonPartF part in parts)
                {
                    // Parts that are not ready or are empty are skipped; UpdatePart asks for a
                    // redraw once a part has content.
                    if (!part.IsReady || part.IsEmpty) continue;
                    graphics.TranslateTransform(part.Range.Start, 0);
                    // Consecutive points are joined by lines, so a part with fewer than two points
                    // draws nothing.
                    for (int x = 1; x < part.Points.Length; x++)
                        graphics.DrawLine(pen, part.Points[x - 1], part.Points[x]);
                    graphics.TranslateTransform(-part.Range.Start, 0);
                }
            }
            graphics.TranslateTransform(-bounds.X, -bounds.Y);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        }

        public override void NewSignalAdded(ISignal signal)
        {
            base.NewSignalAdded(signal);
            // Only a view that was initialized but got no signal retries; a view that already has
            // a signal keeps it.
            if (_signal == null && _getSignal != null) Initialize(_getSignal);
        }

        public override void UpdateWithNewData()
        {
            base.UpdateWithNewData();
            if (_cache == null) return;
            // Only parts marked as partial are updated with the new data; the other parts keep
            // their polygons.
            foreach (PolygonPartF part in _cache.Parts)
                if (part.IsPartialPart) _cache.UpdatePartWithNewData(part, null);
        }

        public override void Dispose()
        {
            // Dispose closes the cache, whereas Clear only clears it.
            _cache?.Close();
        }

        public override void Clear()
        {
            _cache?.Clear();
        }

        public void UpdatePart(PolygonPartF part)
        {
            // A part with content makes the plot redraw this view through SleepPlotInfo's
            // ViewNeedsRedrawing event.
            if (!part.IsEmpty) Info.RaiseViewNeedsRedraw(this);
        }

        public INotifyAsynchWorkDone NotifyAsynchWorkDone => this;

        /// <summary>
        /// The work item is passed straight to the receiver, on whatever thread makes this call.
        /// </summary>
        public void NotifyWorkDone(IWorkDone receiver, object workItem)
        {
            receiver.WorkDone(workItem);
        }
    }
}
