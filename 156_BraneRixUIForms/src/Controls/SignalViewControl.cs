// Written for this build (SignalViewControl stood in no part), from its callers: 156's TrendViewGenerator and 053's
// SignalOverviewSubReport (SignalColor, Initialize(signal, period), YAxis.SetLowHigh, ShowXAxis, RenderTo) and 151's
// SignalOverviewControl, which derives from it (Signal, Period, NoSignalString, OnDrawContent, YAxisChanged).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// The time graph of one signal: its samples over the period drawn as a line in SignalColor against the y axis
    /// range. Where a pixel column holds several samples the line spans their minimum and maximum.
    /// </summary>
    public class SignalViewControl : TimeGraphBase
    {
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
        /// Set by 151's SignalOverviewControl; this control draws on the UI thread either way.
        /// </summary>
        public bool AsynchMode { get; set; }

        public virtual ISignal Signal { get; set; }

        /// <summary>
        /// The period the time axis spans.
        /// </summary>
        public Period Period
        {
            get { return _period; }
            set { _period = value; InitializeTimeAxis(); Invalidate(); }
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
            axis.AxisChanged += (sender, e) => YAxisChanged();
            return axis;
        }

        /// <summary>
        /// Called when the y axis range changes (151's SignalOverviewControl redraws).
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
            YAxis.Height = bounds.Height;
            canvas.TranslateTransform(bounds.X, bounds.Y);
            using (Pen pen = new Pen(SignalColor, 1))
            {
                // One line per session; gaps between sessions stay empty.
                foreach (ISession session in Signal.Sessions.FromTimeRange(_period.From, _period.To, false))
                {
                    var points = new List<PointF>();
                    long first = Math.Max(0, XAxis.DateToPixel(session.StartTime > _period.From ? session.StartTime : _period.From));
                    long last = Math.Min(bounds.Width, XAxis.DateToPixel(session.StopTime < _period.To ? session.StopTime : _period.To));
                    for (long x = first; x < last; x++)
                    {
                        long from = Math.Max(0, session.DateToIndex(XAxis.PixelToDate(x)));
                        long to = Math.Min(session.NumberOfSamples, session.DateToIndex(XAxis.PixelToDate(x + 1)));
                        double min = double.MaxValue, max = double.MinValue;
                        double[] samples = to > from ? session.ReadSamples(from, to - from, ReadOptions.None) : new double[0];
                        foreach (double sample in samples)
                        {
                            if (double.IsNaN(sample))
                                continue;
                            min = Math.Min(min, sample);
                            max = Math.Max(max, sample);
                        }
                        // A column with no (valid) sample is bridged by the line.
                        if (min > max)
                            continue;
                        points.Add(new PointF(x, YAxis.ValueToPixel(max)));
                        points.Add(new PointF(x, YAxis.ValueToPixel(min)));
                    }
                    if (points.Count > 1)
                        canvas.DrawLines(pen, points.ToArray());
                }
            }
            canvas.TranslateTransform(-bounds.X, -bounds.Y);
        }

        public override void RenderTo(Graphics canvas)
        {
            OnPaint(new PaintEventArgs(canvas, Bounds));
        }
    }
}
