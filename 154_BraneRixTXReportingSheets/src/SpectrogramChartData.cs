/*
 * Holds spectrogram chart settings as public fields that Json.NET serializes directly; FromJson
 * and ToJson convert between the object and its JSON text.
 */
using Newtonsoft.Json;
using System.Drawing;

namespace BraneRix.TXReportingSheets
{
    public class SpectrogramChartData : IJsonCreator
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

        /// <summary>
        /// Defaults: the signal color is kept as an HTML color string, the value axis spans 80 to
        /// 110 with AutoScale off, and both axes and the content label are shown.
        /// </summary>
        public SpectrogramChartData()
        {
            this.InputSignalGroup = string.Empty;
            this.SignalColor = ColorTranslator.ToHtml(Color.Gray);
            this.AutoScale = false;
            this.AxisLow = 80;
            this.AxisHigh = 110;
            this.ShowMinMaxValues = false;
            this.EnableLabels = false;
            this.Labels = string.Empty;
            this.ShowXAxis = true;
            this.ShowYAxis = true;
            this.ShowYLabel = false;
            this.DrawBorder = false;
            this.DrawContentLabel = true;
            this.ColorMapLabel = string.Empty;
            this.SelectedPeriod = string.Empty;
        }

        /// <summary>
        /// Json.NET builds the object with the parameterless constructor and then sets only the
        /// fields present in the JSON, so missing fields keep the defaults above; the text "null"
        /// returns null.
        /// </summary>
        public static SpectrogramChartData FromJson(string json)
        {
            return JsonConvert.DeserializeObject<SpectrogramChartData>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
