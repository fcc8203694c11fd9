/*
 * Groups a titration event view, 24 high with a vertical margin of 10, built for the manual PAP
 * event types. A result update only refreshes that child from its own data, ignoring the
 * interpreter, parameters and stats. After the base drawing, dashed vertical lines are drawn
 * across the whole group at each time the PAP mode changes within the child's periods.
 */
using System.Drawing;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ParameterLibrary;
using BraneRix.Statistics.PAP;

namespace BraneRix.PelmeRel
{
    internal class ManualTitrationView:GroupView
    {
        private readonly TitrationEventView _eventView;
        public ManualTitrationView(SleepPlotInfo info) : base(info)
        {
            AxisImage = Images.icon_set_pressure_18_24;
            AxisLabel = Strings.Titration;
            Visibility = GroupViewVisibility.ActiveAndAnyChildVisible;
            _eventView = new TitrationEventView(info, 24, PapStatisticsHelper.ManualPapEventTypes){YMargin = 10};
            // The child is initialized before it is added to the group.
            _eventView.Initialize();
            AddChild(_eventView);
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters,
            IStatsInPeriod stats)
        {
            // Refreshes only the child; the base UpdateResultValues is not called here.
            _eventView.Update();
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            base.Draw(canvas, isPrinting);
            DrawVerticalSeparationLines(canvas);
        }

        private void DrawVerticalSeparationLines(Graphics canvas)
        {
            // Materialised once so the empty check and the loop share one enumeration. With no
            // changes the method returns before any pen is created.
            var dates = PapStatisticsHelper.DatetimeOfPapPeriodModeChanges(_eventView.Periods).ToArray();
            if (!dates.Any())
            {
                return;
            }
            using (var pen = new Pen(Colors.LorvitorBlue.EightyPercent))
            {
                // Ten entries of 2 give equal dash and gap lengths, measured in multiples of the
                // pen width.
                pen.DashPattern = Enumerable.Repeat(2f, 10).ToArray();
                foreach (var date in dates)
                {
                    // Each mode-change time maps to an x pixel on the shared time axis. The line
                    // then runs from the bottom to the top of the group's bounds.
                    var pixel = Info.TimeAxis.DateToPixel(date);
                    var bottom = new PointF(pixel,Bounds.Bottom);
                    var top = new PointF(pixel,Bounds.Top);
                    canvas.DrawLine(pen, bottom,top);
                }
            }
        }
    }
}
