/*
 * Time graph that draws sleep-stage blocks over one fixed period. The constructor stores the
 * period and then runs Initialize, which pins the X axis to that period. SetMarkers supplies the
 * find results and event types that both the Y-axis labels and the content blocks read; until it
 * is called, both are null when they reach the helper. RenderTo paints onto any Graphics by going
 * through the normal OnPaint path.
 */
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    public partial class SleepStagesBarChartViewControl : TimeGraphBase
    {
        private readonly Period _period;

        private IFindResult _markerResults;
        private IEventType[] _eventTypes;

        private const int _axisLabelFontSize = 7;

        public SleepStagesBarChartViewControl(Period period)
        {
            _period = period;

            Initialize();
        }

        public override void Initialize()
        {
            base.Initialize();
            InitializeTimeAxis();
        }

        private void InitializeTimeAxis()
        {
            // Min, max, low and window span all come from the period, so the visible window covers
            // the whole period and starts at its beginning.
            XAxis.SetMinMax(_period.From, _period.To);
            XAxis.Low = _period.From;
            XAxis.WindowSpan = _period.Duration;
            // Ticks are thinned so that majors stay at least 50 pixels apart.
            XAxis.DesiredMinPixelsBetweenMajors = 50;
        }

        public override void OnDrawXAxis(Graphics canvas, Rectangle bounds)
        {
            var viewBounds = ViewBounds;
            // Left edge and width come from the view, and top and height from the axis strip, so
            // the ticks line up with the content drawn below them.
            var axisBounds = new Rectangle(viewBounds.X, bounds.Y, viewBounds.Width, bounds.Height);

            // The size is in pixels rather than points, and the font is disposed once the ticks
            // are drawn.
            using (var fnt = new Font(@"Tahoma", _axisLabelFontSize, GraphicsUnit.Pixel))
            {
                _xAxis.DrawTicks(canvas, axisBounds, fnt, BackColor, false, true);
            }
        }

        public override void OnDrawYAxis(Graphics canvas, Rectangle bounds)
        {
            SleepStagesBarChartHelper.DrawYAxis(canvas, bounds, _eventTypes, _axisLabelFontSize);
        }

        public void SetMarkers(IFindResult results, IEventType[] eventTypes)
        {
            _markerResults = results;
            _eventTypes = eventTypes;
        }

        public override void RenderTo(Graphics canvas)
        {
            // Bounds is passed as the clip rectangle, so the whole control is painted onto the
            // given canvas.
            var e = new System.Windows.Forms.PaintEventArgs(canvas, Bounds);
            OnPaint(e);
        }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            SleepStagesBarChartHelper.DrawBlocks(canvas, bounds, _xAxis, _eventTypes, _markerResults);
        }
    }
}
