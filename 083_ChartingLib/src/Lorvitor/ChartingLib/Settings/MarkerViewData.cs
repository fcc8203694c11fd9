namespace Lorvitor.ChartingLib.Settings
{
    /// <summary>
    /// Data that defines a MarkerViewData
    /// </summary>
    public class MarkerViewData
    {
        #region Properties

        /// <summary>
        /// Gets or sets the base value of the y-axis.
        /// </summary>
        /// <value>
        /// The base value.
        /// </value>
        public double AxisLow;
        /// <summary>
        /// Gets or sets the peak value of the y-axis.
        /// </summary>
        /// <value>
        /// The peak value.
        /// </value>
        public double AxisHigh;
        /// <summary>
        /// Gets or sets a value indicating whether [show x axis].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show x axis]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowXAxis;
        /// <summary>
        /// Gets or sets a value indicating whether [show y axis].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show y axis]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowYAxis;
        /// <summary>
        /// Gets or sets a value indicating whether [show y label].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show y label]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowYLabel;
        /// <summary>
        /// Gets or sets a value indicating whether [show time grid].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show time grid]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTimeGrid;
        /// <summary>
        /// Gets or sets a value indicating whether [show value grid].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show value grid]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowValueGrid;
        /// <summary>
        /// Gets or sets a value indicating whether [draw border].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [draw border]; otherwise, <c>false</c>.
        /// </value>
        public bool DrawBorder;
        /// <summary>
        /// Gets or sets the marker types.
        /// </summary>
        /// <value>
        /// The marker types.
        /// </value>
        public string[] MarkerTypes;
        /// <summary>
        /// Gets or sets a value indicating whether [show legends].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show legends]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowLegends;

        /// <summary>
        /// Gets or sets a value indicating whether [just show the allowed<br/>.
        /// if marker is not allowed but is a parent of allowed marker, show '--'<br/>.
        /// otherwise hide.
        /// </summary>
        /// <value>
        /// <c>true</c> if [only show allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool OnlyShowAllowed;
        /// <summary>
        /// Gets or sets a value indicating whether [group types].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [group types]; otherwise, <c>false</c>.
        /// </value>
        public bool GroupTypes;
        /// <summary>
        /// Gets or sets a value indicating whether [show as duration].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show as duration]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAsDuration;
        /// <summary>
        /// Gets or sets the name of the selected period.
        /// </summary>
        /// <value>
        /// The name of the selected period.
        /// </value>
        public string SelectedPeriod;

        /// <summary>
        /// Defaults used for any field absent from stored JSON, so older records still get a full
        /// set of options.
        /// </summary>
        public MarkerViewData()
        {
            // The bar chart draws from zero regardless of AxisLow; only the marker chart reads it.
            AxisLow = 0.0;
            // Both marker charts use 120 as the top of the y axis unless it is changed.
            AxisHigh = 120.0;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeGrid = true;
            ShowValueGrid = true;
            DrawBorder = true;
            // An empty selection yields no event types, so the chart is drawn with no markers.
            MarkerTypes = new string[0];
            ShowLegends = true;
            // Grouping is on by default, but the marker chart only merges when two or more types
            // are chosen and the y axis is hidden.
            GroupTypes = true;
            ShowAsDuration = false;
            // An empty period name keeps the workspace's active period.
            SelectedPeriod = string.Empty;
        }

        #endregion Properties
    }
}
