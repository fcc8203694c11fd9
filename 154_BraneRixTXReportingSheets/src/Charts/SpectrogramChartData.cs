/*
 * Settings for a spectrogram chart, with defaults set in the constructor and edited through
 * SpectogramEditorForm.
 */
using System.Drawing;

namespace BraneRix.TXReportingSheets.Charts
{
    public class SpectrogramChartData : ChartDataBase<SpectrogramChartData>
    {
        public string InputSignalGroup;
        public string SignalColor;

        public bool AutoScale;
        public double AxisLow;
        public double AxisHigh;
        public bool ShowMinMaxValues;

        public bool EnableLabels;
        public string Labels;

        public bool ShowXAxis;
        public bool ShowYAxis;
        public bool ShowYLabel;
        public bool DrawBorder;
        public bool DrawContentLabel;

        public string ColorMapLabel;

        public string SelectedPeriod;

        public SpectrogramChartData()
        {
            InputSignalGroup = string.Empty;
            // The color is stored as an HTML color string that ColorTranslator can convert back
            // into a Color.
            SignalColor = ColorTranslator.ToHtml(Color.Gray);
            AutoScale = false;
            // The default fixed value range is 80 to 110, with AutoScale off.
            AxisLow = 80;
            AxisHigh = 110;
            ShowMinMaxValues = false;
            EnableLabels = false;
            Labels = string.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            DrawBorder = false;
            DrawContentLabel = true;
            // An empty ColorMapLabel matches no scheme, so the editor leaves the color scheme list
            // unselected.
            ColorMapLabel = string.Empty;
            SelectedPeriod = string.Empty;
        }
    }
}
