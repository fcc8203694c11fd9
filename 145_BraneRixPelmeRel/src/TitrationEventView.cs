/*
 * Shows one plot row of titration periods computed from manual events over the part of the
 * recording that the time axis currently shows. Update runs three steps in order: it finds the
 * periods, scales the value axis and tick labels to the event-line values, then hides the row when
 * nothing was found. Draw repeats that sequence on every paint before drawing the lines through
 * EventLineChartHelper and then the children. Moving the mouse fills the shared tooltip with every
 * period near the cursor.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStyles;
using static Lorvitor.CommonStyles.Colors;
using static Lorvitor.CommonStyles.Fonts;
using BraneRix.UI.Core;
using BraneRix.Statistics.PAP;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using log4net;

namespace BraneRix.PelmeRel
{
    public class TitrationEventView:ResultView
    {
        /// <summary>
        /// Optional expression passed on to the manual-event calculation; it is null when the
        /// caller omits it.
        /// </summary>
        private readonly Expression _titrationEvent;

        public TitrationEventView(SleepPlotInfo info, int height, Expression expression = null) : base(info, height)
        {
            ValueAxis = new ValueAxis { Height = height };
            _titrationEvent = expression;
        }

        public void Initialize()
        {
            Update();
        }

        public void Update()
        {
            FindTitrationEvents();
            SetAxis(EventLineData);
            SetVisibility();
        }

        public ValueAxis ValueAxis { get; }

        public List<PapPeriod> Periods { get; private set; }

        public override void Dispose()
        {

        }

        public override void Clear()
        {

        }

        public override void MouseMove(Point pt)
        {
            // A 2-pixel window around the cursor is turned into a time period. The tooltip is
            // replaced only when periods exist, and each overlapping period goes on its own line.
            var date = Info.TimeAxis.PixelToDate(pt.X - 1);
            var dateEnd = Info.TimeAxis.PixelToDate(pt.X + 1);
            var period = new Period(date, dateEnd);

            if (!ContainsPeriods)
                return;

            var builder = new StringBuilder();
            foreach (var eventPeriod in Periods)
            {
                if (period.Overlaps(eventPeriod.Period))
                    builder.AppendLine(eventPeriod.ToString());
            }

            Info.ToolTip = builder.ToString();
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // Recomputing on every paint keeps the periods in step with the current time-axis
            // range. Setting Visible here can raise VisibleChanged during drawing.
            Update();
            var bounds = Bounds;
            // Matching the axis height to the current bounds keeps the value-to-pixel mapping
            // aligned with the row.
            ValueAxis.Height = bounds.Height;
            DrawFromEvents(canvas, bounds);
            base.Draw(canvas, isPrinting);
        }

        private void DrawFromEvents(Graphics canvas, Rectangle bounds)
        {
            if (!ContainsPeriods)
                return;
            var data = EventLineData;
            SetAxis(data);
            EventLineChartHelper.Draw(canvas, bounds, Info.TimeAxis, ValueAxis, data);
        }

        private void SetAxis(List<EventLineData> eventLineData)
        {
            // Empty data leaves the axis range and ticks as they were.
            if (!eventLineData.Any())
                return;

            var maxValue = eventLineData.Select(e => e.Value).Max();
            var minValue = eventLineData.Select(e => e.Value).Min();
            // The range is widened by AdjustLowHighScale with 0.05. Ticks are placed only at the
            // raw minimum and maximum; for example, values from 4 to 12 give ticks labelled at 4
            // and 12.
            var (minYValue, maxYValue) = ScalingUtilities.AdjustLowHighScale(minValue, maxValue, 0.05);
            ValueAxis.SetLowHigh(minYValue, maxYValue);
            var ticks = new double[] {minValue, maxValue};
            var axis = ScalingUtilities.GetAxisTicksForValues(ValueAxis, ticks);
            AxisTicks = axis;
        }

        private void FindTitrationEvents()
        {
            if (Info?.Workspace?.Recording == null)
            {
                Periods = null;
                return;
            }

            try
            {
                // The period is the intersection of the axis range and the recording: the later of
                // the two starts and the earlier of the two stops.
                var from = Info.TimeAxis.AxisPeriod.From > Info.Workspace.Recording.StartTime ? Info.TimeAxis.AxisPeriod.From : Info.Workspace.Recording.StartTime;
                var to = Info.TimeAxis.AxisPeriod.To < Info.Workspace.Recording.StopTime ? Info.TimeAxis.AxisPeriod.To : Info.Workspace.Recording.StopTime;
                var period = new Period(from, to);
                Periods = PapStatisticsHelper.CalculateFromManualEvents(Info.Workspace.Recording, period, _titrationEvent);
            }
            catch (System.Exception ex)
            {
                // A failed calculation is logged and Periods cleared, so the row hides instead of
                // the paint failing.
                Logger.Error("Caught exception when calculating pap periods",ex);
                Periods = null;
            }
        }

        /// <summary>
        /// Recomputed from Periods on every access; an empty list when there are no periods.
        /// </summary>
        private List<EventLineData> EventLineData => ContainsPeriods ? EventLineChartHelper.Process(Periods) : new List<EventLineData>();

        private void SetVisibility()
        {
            Visible = ContainsPeriods;
        }

        private bool ContainsPeriods => Periods != null && Periods.Any();

        private static readonly ILog Logger = LogManager.GetLogger("TitrationEventView");
    }
}
