using System.Windows.Forms.DataVisualization.Charting;

namespace BraneRix.TXReportingSheets.Charts {
    /// <summary>
    /// Chart data values
    /// </summary>
    public class ChartData : ChartDataBase<ChartData>
    {
        /// <summary>
        /// Creates chart data with default settings
        /// </summary>
        public ChartData() {
            // Arrays start empty rather than null so the editor's loops simply run zero times.
            // Names and Values are parallel, one entry per data item. Colors is left null.
            Names = new string[0];
            Values = new string[0];
            PieChart =  true;
            DougnutChart =  false;
            BarChart =  false;
            Chart3D = true;
            ShowLegends = false;
            ShowLabels = true;
            DrawLabelsOutside = false;
            ShowContentTitles = true;
            ShowBorder = true;
            // Empty matches no item name, so no slice is highlighted.
            ExplodedPoint = string.Empty;
            ValueUnit = string.Empty;
            // The editor selects the palette by this value's numeric position in the enum.
            Palette = ChartColorPalette.None;
            Label = string.Empty;
        }

        /// <summary>
        /// Values/paramters of the ChartData
        /// </summary>
        public string[] Values;

        /// <summary>
        /// Data Item Labels
        /// </summary>
        public string[] Names;

        /// <summary>
        /// Data Item Colors
        /// </summary>
        public string[] Colors;

        /// <summary>
        /// Chart type flag
        /// </summary>
        public bool PieChart;

        /// <summary>
        /// Chart type flag
        /// </summary>
        public bool DougnutChart;

        /// <summary>
        /// Chart type flag
        /// </summary>
        public bool BarChart;

        /// <summary>
        /// Chart flag
        /// </summary>
        public bool Chart3D;

        /// <summary>
        /// Chart flag
        /// </summary>
        public bool ShowLegends;

        /// <summary>
        /// Chart flag
        /// </summary>
        public bool ShowContentTitles;

        /// <summary>
        /// Chart flag
        /// </summary>
        public bool ShowBorder;

        /// <summary>
        /// Chart flag
        /// </summary>
        public bool ShowLabels;

        /// <summary>
        /// Chart flag
        /// </summary>
        public bool DrawLabelsOutside;

        /// <summary>
        /// Unit of the values
        /// </summary>
        public string ValueUnit;
        
        /// <summary>
        /// Exploded Point value
        /// </summary>
        public string ExplodedPoint;

        /// <summary>
        /// Chart label
        /// </summary>
        public string Label;

        /// <summary>
        /// Chart color palette
        /// </summary>
        public ChartColorPalette Palette;
    }
}
