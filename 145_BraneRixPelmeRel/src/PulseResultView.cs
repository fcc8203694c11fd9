/*
 * Shows a pulse trace in its own group and marks the lowest and highest pulse of the in-bed period
 * with small circles drawn over the trace. UpdateResultValues stores the two extremes and their
 * times, and the two bounds properties turn them into pixel squares through the shared time axis
 * and the trace's value axis. MouseMove tracks whether the pointer is over either circle, and
 * DrawInTopLayer draws a hovered circle green and any other gold. MouseDown then moves the
 * workspace sync time to the hovered extreme. Circles appear only after both extreme times have
 * been set away from DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using BraneRix.UI.Core;
using BraneRix.UI.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;

using Strings = Lorvitor.CommonStrings.Strings;
using Images = Lorvitor.CommonImages.Images;
using Colors = Lorvitor.CommonStyles.Colors;


namespace BraneRix.PelmeRel
{
    internal class PulseResultView : GroupView
    {
        private SignalView _pulseView;

        /// <summary>
        /// Both times start at DateTime.MinValue, which DrawInTopLayer reads as "no result yet".
        /// </summary>
        private DateTime _maxValueTime;
        private DateTime _minValueTime;

        /// <summary>
        /// Hover flags are written only by MouseMove and read by MouseDown and DrawInTopLayer.
        /// </summary>
        private bool _mouseInMin;
        private bool _mouseInMax;

        private double _aveValue;
        private double _minValue;
        private double _maxValue;

        /// <summary>
        /// Each indicator's bounds are a square of twice this radius, 8 by 8 pixels, centred on the
        /// extreme point.
        /// </summary>
        private const int _indicatorRadius = 4;
        private const int _indicatorThickness = 2;

        public PulseResultView(SleepPlotInfo info)
            : base(info)
        {
            AxisLabel = Strings.Label_Pulse;
            AxisImage = Images.Pulse_24;

            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            _pulseView = new SignalView(Info, 40);
            // The value axis spans 40 to 100, the same values the axis tick labels show.
            _pulseView.ValueAxis.SetLowHigh(40, 100);
            AddChild(_pulseView);

            AxisTicks = new List<(string, double)>
            {
                (100.ToString(), 0.2),
                (40.ToString(), 0.8)
            };

            // The trace fetches its signal through GetSignal.
            _pulseView.Initialize(GetSignal);
        }

        private ISignal GetSignal()
        {
            return SignalUtility.GetPulseSignal(Info.Workspace);
        }

        public override bool MouseDown(Point pt, MouseButtons whichButton)
        {
            // Min is tested first, so where the two circles overlap a click goes to the minimum;
            // returning true marks the click as handled.
            if (_mouseInMin)
            {
                Info.Workspace.SetSyncTime(null, _minValueTime);
                return true;
            }
            else if (_mouseInMax)
            {
                Info.Workspace.SetSyncTime(null, _maxValueTime);
                return true;
            }

            return false;
        }

        public override void MouseMove(Point pt)
        {
            // A redraw is requested only when a flag changes, not on every move.
            if (MinValueBounds.Contains(pt))
            {
                if (!_mouseInMin)
                {
                    _mouseInMin = true;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
            else if (_mouseInMin)
            {
                _mouseInMin = false;
                Info.RaiseViewNeedsRedraw(this);
            }

            if (MaxValueBounds.Contains(pt))
            {
                if (!_mouseInMax)
                {
                    _mouseInMax = true;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
            else if (_mouseInMax)
            {
                _mouseInMax = false;
                Info.RaiseViewNeedsRedraw(this);
            }
        }

        private Rectangle MinValueBounds
        {
            get
            {
                var layoutBounds = _pulseView.LayoutBounds;
                var x = (int)Info.TimeAxis.DateToPixel(_minValueTime);
                var y = (int)_pulseView.ValueAxis.ValueToPixel(_minValue);

                // For x = 200, a value pixel of 30 and a layout top of 50, this gives (196, 76, 8,
                // 8), centred on (200, 80).
                var rect = new Rectangle((x - _indicatorRadius), (layoutBounds.Y - _indicatorRadius) + y, (_indicatorRadius * 2), (_indicatorRadius * 2));

                // A point below the trace is clamped so the square's top sits 4 pixels above the
                // bottom edge. For example, with a bottom of 150 and a top of 160, Y becomes 146.
                if (rect.Top > layoutBounds.Bottom - _indicatorRadius)
                {
                    rect.Y = (layoutBounds.Bottom - _indicatorRadius);
                }

                return rect;
            }
        }

        /// <summary>
        /// Built the same way as MinValueBounds, from the maximum's time and value.
        /// </summary>
        private Rectangle MaxValueBounds
        {
            get
            {
                var layoutBounds = _pulseView.LayoutBounds;
                var x = (int)Info.TimeAxis.DateToPixel(_maxValueTime);
                var y = (int)_pulseView.ValueAxis.ValueToPixel(_maxValue);

                var rect = new Rectangle((x - _indicatorRadius), (layoutBounds.Y - _indicatorRadius) + y, (_indicatorRadius * 2), (_indicatorRadius * 2));

                if (rect.Top > layoutBounds.Bottom - _indicatorRadius)
                {
                    rect.Y = (layoutBounds.Bottom - _indicatorRadius);
                }

                return rect;
            }
        }

        public override void DrawInTopLayer(Graphics canvas)
        {
            base.DrawInTopLayer(canvas);
            try
            {
                canvas.SmoothingMode = SmoothingMode.AntiAlias;

                // Draw min value indicator circle
                if (_minValueTime != DateTime.MinValue && _maxValueTime != DateTime.MinValue)
                {
                    var indicatorMin = _mouseInMin ? Colors.Green.Primary : Colors.Gold.Primary;
                    var layoutBounds = LayoutBounds;
                    using (var pen = new Pen(indicatorMin, _indicatorThickness))
                    {
                        // The trace bounds are grown by the radius above and below. This keeps
                        // circles at the top or bottom edge drawable, and the same rectangle is
                        // reused for the max circle.
                        layoutBounds = _pulseView.LayoutBounds;
                        layoutBounds.Inflate(0, _indicatorRadius);
                        var rectMin = MinValueBounds;

                        // Circles scrolled outside the trace are skipped.
                        if (layoutBounds.IntersectsWith(rectMin))
                        {
                            canvas.DrawEllipse(pen, rectMin);
                        }
                    }

                    // Draw max value indicator circle
                    var indicatorMax = _mouseInMax ? Colors.Green.Primary : Colors.Gold.Primary;
                    using (var pen = new Pen(indicatorMax, _indicatorThickness))
                    {
                        var rectMax = MaxValueBounds;

                        if (layoutBounds.IntersectsWith(rectMax))
                        {
                            canvas.DrawEllipse(pen, rectMax);
                        }
                    }

                    // Smoothing is reset only when indicators were drawn.
                    canvas.SmoothingMode = SmoothingMode.Default;
                }
            }
            catch
            {
            }
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod reportStats)
        {
            // With no signal loaded, the stored extremes stay as they were and the base update is
            // skipped.
            if (_pulseView.Signal == null)
                return;

            // Min, max and average are computed over the in-bed period of the report.
            var ss = SignalDisplayUtilities.GetSpO2SignalStatistics(reportStats.InBed, _pulseView.Signal);
            var min = ss.Min;
            var max = ss.Max;
            var ave = ss.Average;

            _minValueTime = min.Time; // for adjusting pointer location
            _maxValueTime = max.Time; // for adjusting pointer location
            _minValue = min.Value;
            _maxValue = max.Value;
            _aveValue = ave;

            // The fields are set before the base update runs.
            base.UpdateResultValues(interpreter, parameters, reportStats);
        }
    }
}
