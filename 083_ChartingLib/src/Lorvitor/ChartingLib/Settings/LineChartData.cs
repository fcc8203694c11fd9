using System.Drawing;

namespace Lorvitor.ChartingLib.Settings
{
    /// <summary>
    /// Display options of a line chart, read from the JSON part of a stored record; it differs from
    /// LineChartSettings in defaults and grid fields.
    /// </summary>
    public class LineChartData
    {
        /// <summary>
        /// InputSignal group name
        /// </summary>
        public string InputSignalGroup;

        /// <summary>
        /// HTML color string
        /// </summary>

        public string SignalColor;

        /// <summary>
        /// Whether exclude extreme noise data from signal's statistics, true by default
        /// </summary>
        public bool AutoScale;

        /// <summary>
        /// Low value of y axis area
        /// </summary>
        public double AxisLow;

        /// <summary>
        /// High value of y axis area
        /// </summary>
        public double AxisHigh;

        /// <summary>
        /// Whether show x axis, true by default
        /// </summary>
        public bool ShowXAxis;

        /// <summary>
        /// Whether show y axis
        /// </summary>
        public bool ShowYAxis;

        /// <summary>
        /// Whether show y axis label
        /// </summary>
        public bool ShowYLabel;

        /// <summary>
        /// Whether show time axis grid
        /// </summary>
        public bool ShowTimeGrid;

        /// <summary>
        /// Whether show value axis grid, true by default
        /// </summary>
        public bool ShowValueGrid;

        /// <summary>
        /// Whether draw border, false by default
        /// </summary>
        public bool DrawBorder;

        /// <summary>
        /// Whether draw percentage value under this chart
        /// </summary>
        public bool DrawContentLabel;

        /// <summary>
        /// Gets or sets the name of the selected period.
        /// </summary>
        /// <value>
        /// The name of the selected period.
        /// </value>
        public string SelectedPeriod;

        public LineChartData()
        {
            InputSignalGroup = string.Empty;
            SignalColor = ColorTranslator.ToHtml(Color.Gray);
            // Unlike LineChartSettings, auto scaling is on by default, so the 80 to 110 range
            // applies only once it is turned off.
            AutoScale = true;
            AxisLow = 80.0;
            AxisHigh = 110.0;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            // Both grids are shown by default, unlike the hypnogram and hypnodensity charts, which
            // show only the time grid.
            ShowTimeGrid = true;
            ShowValueGrid = true;
            DrawBorder = false;
            DrawContentLabel = true;
            // An empty period name means the active period is used.
            SelectedPeriod = string.Empty;
        }
    }
}
