// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart and ChartControl): the chart's series, points,
// axes and titles are held as the report parts set them, so a part's computed points can be read back; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DataDynamics.ActiveReports
{
    public class ChartControl : ARControl
    {
        public Chart.SeriesCollection Series { get; } = new Chart.SeriesCollection();
        public Chart.ChartAreaCollection ChartAreas { get; } = new Chart.ChartAreaCollection();
        public Chart.TitleCollection Titles { get; } = new Chart.TitleCollection();
        public Chart.LegendCollection Legends { get; } = new Chart.LegendCollection();
        public bool AutoRefresh { get; set; }
        public Chart.BackdropItem Backdrop { get; set; }
        public Chart.Border ChartBorder { get; set; }
        public Chart.UIOptions UIOptions { get; set; }
        public Chart.ColorPalette ColorPalette { get; set; }
        /// <summary>
        /// This stub never reads DataSource, or a series' ValueMemberX and ValueMembersY, so a
        /// series holds only the points added to its Points collection, whereas the ActiveReports
        /// chart fills its series from the bound data source.
        /// </summary>
        public object DataSource { get; set; }
        public void Refresh() { }
    }
}

namespace DataDynamics.ActiveReports.Chart
{
    public enum Alignment { TopLeft, TopCenter, TopRight, Left, Center, Right, LowerLeft, LowerCenter, LowerRight, Bottom, Top }
    public enum ArrowType { None, Filled, Normal }
    public enum AxisType { Numerical, Categorical, Category, Logarithmic, Axis }
    public enum BarType { Regular, Absolute, Cylinder }
    public enum ChartType { Line, Column, Bar, LineAndBar, Area, Scatter, StackedBar, StackedArea, Pie, Doughnut, Bar2D, Line2D, Area2D, Bar3D, StackedBar3D, Line3D }
    public enum ColorPalette { None, Medium, Default, Springtime, Iceberg, Cascade, Confetti }
    public enum LightType { Ambient, Directional, Point, InfiniteDirectional }
    public enum DockArea { Top, Bottom, Left, Right, Center, Float }
    public enum MarkerStyle { None, Circle, Square, Triangle, Diamond }
    public enum NullableBoolean { Null, True, False }
    public enum ProjectionType { Orthogonal, Identical, Perspective, Isometric }
    public enum DockType { Top, Bottom, Left, Right, Fill }
    [Flags] public enum UIOptions { None = 0, ForceHitTesting = 1, ShowToolBar = 2, UseUndo = 4 }

    public class FontInfo { public FontInfo(params object[] args) { Color = args.Length > 0 && args[0] is Color c ? c : Color.Black; Font = args.Length > 1 ? args[1] as Font : null; } public Color Color { get; set; } public Font Font { get; set; } public float Angle { get; set; } }
    public class BackdropItem { public BackdropItem(params object[] args) { } public Color Color { get; set; } public Color Color2 { get; set; } public object Style { get; set; } }
    public class Border { public Border(params object[] args) { } public Graphics.Line Line { get; set; } }
    public class Light { public Light(params object[] args) { } }
    public class PlaneItem { public PlaneItem(params object[] args) { } }
    public class GridLayout { public GridLayout(params object[] args) { } }
    public class Projection { public Projection(params object[] args) { } public ProjectionType ProjectionType { get; set; } }
    public class Marker { public Marker(params object[] args) { } public MarkerStyle Style { get; set; } public int Size { get; set; } public Graphics.Backdrop Backdrop { get; set; } public Graphics.Line Line { get; set; } public LabelInfo Label { get; set; } }
    public class LabelInfo { public LabelInfo(params object[] args) { } }
    public class KeyValuePair { public KeyValuePair(string key, object value) { Key = key; Value = value; } public string Key { get; } public object Value { get; set; } }
    public class CustomProperties : Dictionary<string, object>
    {
        public CustomProperties() { }
        public CustomProperties(KeyValuePair[] pairs) { foreach (var p in pairs) this[p.Key] = p.Value; }
    }

    public class Tick
    {
        public Tick(params object[] args) { if (args.Length == 1 && args[0] is IConvertible) Step = Convert.ToDouble(args[0]); }
        public double Step { get; set; }
        public bool Visible { get; set; }
        public bool GridVisible { get; set; }
    }

    public class AxisBase
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public object Arrow { get; set; }
        public object AxisType { get; set; }
        public FontInfo LabelFont { get; set; }
        public double LabelsGap { get; set; }
        public bool LabelsVisible { get; set; }
        public Graphics.Line Line { get; set; }
        public Tick MajorTick { get; set; }
        public Tick MinorTick { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
        public object Position { get; set; }
        public bool SmartLabels { get; set; }
        public bool StaggerLabels { get; set; }
        public double TickOffset { get; set; }
        public FontInfo TitleFont { get; set; }
        public bool Visible { get; set; }
        public object LabelFormat { get; set; }
        public object Labels { get; set; }
    }
    public class Axis : AxisBase { }
    public class AxisCollection : List<AxisBase> { public void AddRange(AxisBase[] axes) { base.AddRange(axes); } }

    public class ChartArea
    {
        public string Name { get; set; }
        public AxisCollection Axes { get; } = new AxisCollection();
        public object AntiAliasMode { get; set; }
        public BackdropItem Backdrop { get; set; }
        public Border Border { get; set; }
        public Light Light { get; set; }
        public PlaneItem WallXY { get; set; }
        public PlaneItem WallXZ { get; set; }
        public PlaneItem WallYZ { get; set; }
        public Projection Projection { get; set; }
        public float SwapAxesDirection { get; set; }
    }
    public class ChartAreaCollection : List<ChartArea> { public ChartArea this[string name] => Find(a => a.Name == name); public new void AddRange(IEnumerable<ChartArea> areas) => base.AddRange(areas); }

    public class Title
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public object Alignment { get; set; }
        public Graphics.Backdrop Backdrop { get; set; }
        public Border Border { get; set; }
        public object DockArea { get; set; }
        public DockType Docking { get; set; }
        public FontInfo Font { get; set; }
        public bool Visible { get; set; } = true;
    }
    public class TitleCollection : List<Title> { public Title this[string name] => Find(t => t.Name == name); }

    public class Legend
    {
        public string Name { get; set; }
        public object Alignment { get; set; }
        public BackdropItem Backdrop { get; set; }
        public Border Border { get; set; }
        public object DockArea { get; set; }
        public Title Footer { get; set; }
        public Title Header { get; set; }
        public GridLayout GridLayout { get; set; }
        public FontInfo LabelsFont { get; set; }
        public bool Visible { get; set; }
    }
    public class LegendCollection : List<Legend> { public Legend this[string name] => Find(l => l.Name == name); }

    public class DoubleArray : List<double> { public DoubleArray() { } public DoubleArray(double[] values) : base(values) { } }

    public class DataPoint
    {
        public DataPoint() { }
        public DataPoint(object x, DoubleArray y, bool empty) { XValue = x; YValues = y; IsEmpty = empty; }
        public object XValue { get; set; }
        public DoubleArray YValues { get; set; }
        public bool IsEmpty { get; set; }
        public NullableBoolean DisplayInLegend { get; set; }
        public string LegendText { get; set; }
        public Graphics.Backdrop Backdrop { get; set; }
        public Marker Marker { get; set; }
        public CustomProperties Properties { get; set; } = new CustomProperties();
    }
    public class DataPointCollection : List<DataPoint>
    {
        public DataPoint AddXY(object x, params double[] y) { var p = new DataPoint(x, new DoubleArray(y), false); Add(p); return p; }
        public DataPoint AddY(params double[] y) { var p = new DataPoint(Count, new DoubleArray(y), false); Add(p); return p; }
    }

    public class Series
    {
        public string Name { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        public AxisBase AxisX { get; set; } = new Axis();
        public AxisBase AxisY { get; set; } = new Axis();
        public object ChartArea { get; set; }
        public object Legend { get; set; }
        public string LegendText { get; set; }
        public bool DisplayInLegend { get; set; } = true;
        public CustomProperties Properties { get; set; } = new CustomProperties();
        public ChartType Type { get; set; }
        public string ValueMemberX { get; set; }
        public object ValueMembersY { get; set; }
        public BackdropItem Backdrop { get; set; } = new BackdropItem();
        public Graphics.Line Line { get; set; } = new Graphics.Line();
        public Marker Marker { get; set; }
        public object ColorPalette { get; set; }
        public object Annotations { get; set; }
        public object Tag { get; set; }
    }
    public class SeriesCollection : List<Series> { public Series this[string name] => Find(s => s.Name == name); }
}

namespace DataDynamics.ActiveReports.Chart.Graphics
{
    public enum AntiAliasMode { SystemDefault, Graphics, None, High, Text }
    public enum BackdropStyle { None, Solid, Transparent, Gradient, Pattern, Picture }
    public enum GradientType { Diagonal, BackwardDiagonal, Vertical, Horizontal, Radial }
    public enum LineStyle { None, Solid, Dash, Dot, DashDot, Inset, Outset }
    public enum PicturePutStyle { Stretched, Tiled, Centered }
    public enum ProjectionType { Orthogonal, Orthographic, Identical, Perspective, Isometric }
    public class Line { public Line(params object[] args) { } public Color Color { get; set; } public int Weight { get; set; } public LineStyle Style { get; set; } }
    public class Backdrop { public Backdrop(params object[] args) { } public Color Color { get; set; } public Color Color2 { get; set; } }
    public class Point3d { public Point3d(float x, float y, float z) { } }
    public class Point { public Point(params object[] args) { } }
}
