// Written from its callers: TrendViewGenerator and SignalOverviewSubReport (SignalColor, Initialize(signal, period),
// YAxis.SetLowHigh, ShowXAxis, RenderTo), SignalOverviewControl, which derives from it (Signal, Period,
// NoSignalString, OnDrawContent, YAxisChanged), and the overview container (PolygonCache: it refreshes the partial
// parts of a live signal).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Polygons;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// The time graph of one signal: its samples over the period drawn as a line in SignalColor against the y axis
    /// range, through the polygon cache (where a pixel column holds several samples the line spans their minimum and maximum).
    /// </summary>
    public class SignalViewControl : TimeGraphBase, IPolygonCacheOwner, INotifyAsynchWorkDone
    {
        private PolygonCache _polygonCache;
        private Period _period = new Period(DateTime.MinValue.AddYears(100), DateTime.MinValue.AddYears(100).AddDays(1));

        public SignalViewControl()
        {
            Size = new Size(331, 129);
            base.Initialize();
            InitializeTimeAxis();
        }

        /// <summary>
        /// Shows the signal over the period; the y axis keeps its range (callers set it after).
        /// </summary>
        public void Initialize(ISignal signal, Period period)
        {
            Signal = signal;
            Period = period;
        }

        public Color SignalColor { get; set; } = Color.Black;

        /// <summary>
        /// Set by SignalOverviewControl; this control draws on the UI thread either way.
        /// </summary>
        public bool AsynchMode { get; set; }

        public virtual ISignal Signal { get; set; }

        /// <summary>
        /// The period the time axis spans.
        /// </summary>
        public Period Period
        {
            get { return _period; }
            set { _period = value; InitializeTimeAxis(); _polygonCache = null; Invalidate(); }
        }

        /// <summary>
        /// The signal's polygon over the time axis and y axis; made again when the signal or the period changes.
        /// </summary>
        public PolygonCache PolygonCache
        {
            get
            {
                if (_polygonCache == null || _polygonSignal != Signal)
                {
                    _polygonSignal = Signal;
                    _polygonCache = new PolygonCache(this, XAxis, YAxis, Signal, null);
                }
                return _polygonCache;
            }
        }

        private ISignal _polygonSignal;

        public void UpdatePart(PolygonPart part)
        {
            if (!part.IsEmpty)
                Invalidate();
        }

        public INotifyAsynchWorkDone NotifyAsyncWorkDone => this;

        public void NotifyWorkDone(IWorkDone receiver, object workItem)
        {
            receiver.WorkDone(workItem);
        }

        /// <summary>
        /// Written at the top left of the plot when there is no signal.
        /// </summary>
        protected virtual string NoSignalString
        {
            get { return Strings.NoSignalSelected; }
        }

        protected override ValueAxis CreateYAxis()
        {
            ValueAxis axis = base.CreateYAxis();
            axis.AxisChanged += (sender, e) => { _polygonCache?.Clear(); YAxisChanged(); };
            return axis;
        }

        /// <summary>
        /// Called when the y axis range changes.
        /// </summary>
        protected virtual void YAxisChanged()
        {
        }

        protected override string ContentLabel
        {
            get { return Signal == null ? NoSignalString : Signal.Info.Label; }
        }

        private void InitializeTimeAxis()
        {
            XAxis.SetMinMax(_period.From, _period.To);
            XAxis.Low = _period.From;
            XAxis.WindowSpan = _period.Duration;
        }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            if (Signal == null)
                return;
            if (YAxis.Height != bounds.Height)
            {
                // the cached points were scaled to the old height
                YAxis.Height = bounds.Height;
                _polygonCache?.Clear();
            }
            long offset = XAxis.DateToPixel(XAxis.Low);
            var range = new Lorvitor.ComponentModel.Range(offset, offset + bounds.Width);
            PolygonCache cache = PolygonCache;
            cache.SetScreenRange(range);
            using (Pen pen = new Pen(SignalColor, 1))
            {
                // One line per part; gaps between sessions stay empty.
                foreach (PolygonPart part in cache.GetPolygon(range))
                {
                    if (!part.IsReady)
                        continue;
                    var points = new List<Point>();
                    foreach (Point point in part.Points)
                    {
                        long x = part.Range.Start - offset + point.X;
                        if (x >= 0 && x <= bounds.Width)
                            points.Add(new Point((int)x + bounds.X, point.Y + bounds.Y));
                    }
                    if (points.Count > 1)
                        canvas.DrawLines(pen, points.ToArray());
                }
            }
        }

        public override void RenderTo(Graphics canvas)
        {
            OnPaint(new PaintEventArgs(canvas, Bounds));
        }
    }
}
