namespace Lorvitor.ChartingLib.Settings
{
    /// <summary>
    /// Data that defines a PositionChart
    /// </summary>
    public class PositionChartData
    {
        /// <summary>
        /// Gets or sets the marker type
        /// </summary>

        public string MarkerGroup;

        /// <summary>
        /// Gets or sets a value indicating whether [show x axis]
        /// </summary>

        public bool ShowXAxis;

        /// <summary>
        /// Gets or sets a value indicating whether [show y axis].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show y axis]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowYAxis;

        /// <summary>
        /// Gets or sets a value indicating whether [show y label]
        /// </summary>

        public bool ShowYLabel;

        /// <summary>
        /// Gets or sets a value indicating whether [show time axis grid]
        /// </summary>

        public bool ShowTimeAxisGrid;

        /// <summary>
        /// Gets or sets a value indicating whether [show value axis grid]
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show value axis grid]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowValueAxisGrid;

        /// <summary>
        /// Gets or sets a value indicating whether [draw border]
        /// </summary>

        public bool DrawBorder;

        /// <summary>
        /// Gets or sets a value indicating whether [highlight supine]
        /// </summary>
        /// <value>
        ///   <c>true</c> if [highlight supine]; otherwise, <c>false</c>.
        /// </value>
        public bool HighlightSupine;

        /// <summary>
        /// Gets or sets the name of the selected period.
        /// </summary>
        /// <value>The name of the selected period.</value>
        public string SelectedPeriod;

        /// <summary>
        /// Defaults used for any field absent from stored JSON; the border and supine highlight are
        /// on, unlike most chart settings here.
        /// </summary>
        public PositionChartData()
        {
            // An empty marker group means no group has been chosen yet.
            MarkerGroup = string.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeAxisGrid = true;
            ShowValueAxisGrid = false;
            DrawBorder = true;
            HighlightSupine = true;
            // An empty period name means the active period is used.
            SelectedPeriod = string.Empty;
        }
    }
}
