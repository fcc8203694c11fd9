// Stand-in for NPlot's LinePlot and Windows.PlotSurface2D: the members the trend-view histogram
// tooltips (CO2ResultView, PulseView) call. The surface keeps what it is given and draws nothing.
using System.Collections.Generic;
using System.Drawing;

namespace NPlot
{
    public class LinePlot
    {
        public object DataSource { get; set; }
        public object AbscissaData { get; set; }
        public Pen Pen { get; set; }
        public string Label { get; set; }
    }
}

namespace NPlot.Windows
{
    public class PlotSurface2D
    {
        private readonly List<LinePlot> _plots = new List<LinePlot>();

        public Size Size { get; set; }
        public Axis XAxis1 { get; } = new Axis();
        public Axis YAxis1 { get; } = new Axis();

        public void Add(LinePlot plot)
        {
            _plots.Add(plot);
        }

        public void Draw(Graphics graphics, Rectangle bounds)
        {
        }
    }
}
