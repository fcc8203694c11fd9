namespace BraneRix.TXReportingSheets.Charts
{
    /// <summary>
    /// Holds the settings of the cumulative pressure graph as public fields. By default the period
    /// is "Pap", the threshold is shown at 90, the legend is on, and the grid and border are off.
    /// </summary>
    public class CumulativePressureChartData : ChartDataBase<CumulativePressureChartData>
    {
        public string SelectedPeriod;
        public bool ShowGrid;
        public bool DrawBorder;
        public bool ShowThreshold;
        public int ThresholdValue;
        public bool ShowLegend;

        public CumulativePressureChartData()
        {
            SelectedPeriod = "Pap";
            ShowGrid = false;
            DrawBorder = false;
            ShowThreshold = true;
            ThresholdValue = 90;
            ShowLegend = true;
        }
    }
}
