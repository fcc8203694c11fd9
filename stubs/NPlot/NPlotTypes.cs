// Stand-in for NPlot: the types NPlot interfaces name in their signatures. No member of them
// is called by built code, so they carry none (NPlot's own Axis/PhysicalAxis draw chart axes;
// PointD/RectangleD are double-precision world coordinates).
namespace NPlot
{
    public class Axis
    {
        // Called by the trend-view histogram tooltips: the axis title and its world range.
        public string Label { get; set; }
        public double WorldMin { get; set; }
        public double WorldMax { get; set; }
    }

    public class PhysicalAxis { }

    public struct PointD
    {
        public double X;
        public double Y;
        public PointD(double x, double y) { X = x; Y = y; }
    }

    public struct RectangleD { }
}
