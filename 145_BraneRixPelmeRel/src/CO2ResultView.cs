/*
 * Shows a CO2 signal track 32 pixels high on a fixed 30 to 80 value axis, and marks the highest
 * in-bed reading with an orange circle. UpdateResultValues reads the peak value and its time from
 * the filtered CO2 statistics and stores them in two fields. DrawInTopLayer later reads those
 * fields to place the marker, so no marker appears until an update has found statistics.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ParameterLibrary;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BraneRix.UI.Forms.ResultView;
using BraneRix.PelmeRel.Properties;


namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Represents a view for displaying CO2 results in a TelmeTec Sheet.
    /// </summary>
    ///<see cref="GroupView"/>
    internal class CO2ResultView : GroupView
    {
        private readonly SignalView _co2view;

        /// <summary>
        /// Circle radius in pixels; the marker's bounding square has a side of twice this and must
        /// fit inside the track bounds to be drawn.
        /// </summary>
        private const int _indicatorRadius = 4;
        private const int _indicatorThickness = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="CO2ResultView"/> class.
        /// </summary>
        /// <param name="info">The information about the sleep plot.</param>
        public CO2ResultView(SleepPlotInfo info) : base(info)
        {

            AxisLabel = "CO2";
            AxisImage = Properties.Resources.co2;

            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            _co2view = new SignalView(Info, 32);

            _co2view.ValueAxis.SetLowHigh(30, 80);
            _co2view.YMargin += 5;

            AddChild(_co2view);

            // Labels for the two ends of the fixed 30 to 80 range, placed as fractions of the axis
            // height measured from the top, so 80 sits higher than 30.
            AxisTicks = new System.Collections.Generic.List<(string, double)>()
            {
                ("80", .2),
                ("30", .8),
            };

            // The signal is supplied through a callback rather than fetched here; GetSignal looks
            // up the workspace's CO2 signal whenever the view calls it.
            _co2view.Initialize(GetSignal);
        }

        private ISignal GetSignal()
        {
            return SignalUtility.GetCO2Signal(Info.Workspace);
        }

        /// <summary>
        /// NaN and DateTime.MinValue mean no peak has been found yet; DrawInTopLayer tests the time
        /// field to decide whether to draw.
        /// </summary>
        private double _etCO2MaximumAll = double.NaN;
        private DateTime _etCO2MaxTime = DateTime.MinValue;


        /// <summary>
        /// Draws the view in the top layer.
        /// </summary>
        /// <param name="canvas">The Graphics object used for drawing.</param>

        public override void DrawInTopLayer(Graphics canvas)
        {
            base.DrawInTopLayer(canvas);
            try
            {
                canvas.SmoothingMode = SmoothingMode.AntiAlias;

                if (_etCO2MaxTime != DateTime.MinValue)
                {
                    using (var pen = new Pen(Colors.Orange.Primary, _indicatorThickness))
                    {
                        var layoutBounds = _co2view.LayoutBounds;
                        // X comes from the shared time axis, while Y is relative to the track, so
                        // the track's top edge is added when the rectangle is built. Example: with
                        // the track at Y=100 and the value mapping to 20 pixels, the circle spans
                        // 116 to 124 vertically.
                        int x = (int)Info.TimeAxis.DateToPixel(_etCO2MaxTime);
                        int y = (int)_co2view.ValueAxis.ValueToPixel(_etCO2MaximumAll);
                        var indicatorShape = new Rectangle(x - _indicatorRadius, layoutBounds.Y - _indicatorRadius + y,
                            _indicatorRadius * 2, _indicatorRadius * 2);

                        // A peak outside the visible time range gives a rectangle outside the
                        // bounds and is skipped.
                        if (layoutBounds.Contains(indicatorShape))
                        {
                            canvas.DrawEllipse(pen, indicatorShape);
                        }
                    }

                    canvas.SmoothingMode = SmoothingMode.Default;
                }
            }
            catch { }
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters,
            IStatsInPeriod reportPeriod)
        {
            // If the signal is missing or no statistics come back, the previous peak fields are
            // kept and still drawn.
            if (_co2view.Signal != null)
            {
                // Statistics cover only in-bed time and only values above 30 and up to 80, so the
                // marked peak stays within the axis range.
                var signalStatistics = SignalDisplayUtilities.GetCO2SignalStatistics(_co2view.Signal, reportPeriod.InBed);
                if (signalStatistics != null)
                {
                    _etCO2MaximumAll = signalStatistics.Max.Value;
                    _etCO2MaxTime = signalStatistics.Max.Time;
                }
            }

            base.UpdateResultValues(interpreter, parameters, reportPeriod);
        }
    }
}
