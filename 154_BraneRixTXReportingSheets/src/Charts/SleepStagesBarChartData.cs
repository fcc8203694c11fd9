/*
 * Holds the display settings for a sleep-stages bar chart: a period name kept as text plus six
 * on/off flags, with defaults set in the constructor.
 */
namespace BraneRix.TXReportingSheets.Charts
{
    public class SleepStagesBarChartData : ChartDataBase<SleepStagesBarChartData>
    {
        public string SelectedPeriod;

        public bool ShowXAxis;
        public bool ShowYAxis;
        public bool ShowYLabel;
        public bool ShowTimeGrid;
        public bool ShowValueGrid;
        public bool DrawBorder;

        public SleepStagesBarChartData() : base()
        {
            // Empty is also what the editor writes back when no period item is active.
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
