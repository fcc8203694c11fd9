namespace Lorvitor.ChartingLib.Settings
{
    /// <summary>
    /// Display options of a hypnodensity chart, read from the JSON part of a stored record.
    /// </summary>
    public class HypnodensityChartData
    {
        /// <summary>
        /// Gets or sets the name of the selected period.
        /// </summary>
        /// <value>The name of the selected period.</value>
        public string SelectedPeriod;

        /// <summary>
        /// Gets or sets a value indicating whether show x axis .
        /// </summary>
        /// <value>
        /// <c>true</c> if show x axis; otherwise, <c>false</c>.
        /// </value>
        public bool ShowXAxis;
        /// <summary>
        /// Gets or sets a value indicating whether show y axis.
        /// </summary>
        /// <value>
        /// <c>true</c> if show y axis; otherwise, <c>false</c>.
        /// </value>
        public bool ShowYAxis;

        /// <summary>
        /// Gets or sets a value indicating whether show y label.
        /// </summary>
        /// <value>
        /// <c>true</c> if show value label; otherwise, <c>false</c>.
        /// </value>
        public bool ShowYLabel;

        /// <summary>
        /// Gets or sets a value indicating whether show grid.
        /// </summary>
        /// <value>
        /// <c>true</c> if show grid; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTimeGrid;

        /// <summary>
        /// Gets or sets a value indicating whether show grid.
        /// </summary>
        /// <value>
        /// <c>true</c> if show grid; otherwise, <c>false</c>.
        /// </value>
        public bool ShowValueGrid;

        /// <summary>
        /// Gets or sets a value indicating whether draw border;.
        /// </summary>
        /// <value>
        /// <c>true</c> if draw border; otherwise, <c>false</c>.
        /// </value>
        public bool DrawBorder;

        /// <summary>
        /// Defaults used for any field absent from stored JSON: both axes and the time grid shown,
        /// no value grid, label or border.
        /// </summary>
        public HypnodensityChartData()
        {
            // An empty period name means the active period is used.
            SelectedPeriod = string.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeGrid = true;
            ShowValueGrid = false;
            DrawBorder = false;
        }
    }
}
