/*
 * Holds the settings of one chart as public fields and converts them to and from JSON with
 * Json.NET, which serializes public fields by default. The constructor sets the defaults a new
 * chart starts with: a 3D pie chart with labels, content titles and a border, and no legend.
 */
using System.Windows.Forms.DataVisualization.Charting;
using Newtonsoft.Json;

namespace BraneRix.TXReportingSheets
{
    public class ChartData : IJsonCreator
    {
        /// <summary>
        /// Field definitions, one per entry of Names at the same index.
        /// </summary>
        public string[] Values;
        public string[] Names;
        public string[] Colors;
        public bool PieChart;
        public bool DougnutChart;
        public bool BarChart;
        public bool Chart3D;
        public bool ShowLegends;
        public bool ShowContentTitles;
        public bool ShowBorder;
        public bool ShowLabels;
        public bool DrawLabelsOutside;
        public string ValueUnit;
        public ChartColorPalette Palette;
        /// <summary>
        /// Name of the slice to pull out; it is selected in the editor only when it matches an
        /// entry of Names.
        /// </summary>
        public string ExplodedPoint;
        public string Label;

        public ChartData()
        {
            Names = new string[0];
            Values = new string[0];

            PieChart = true;

            DougnutChart = false;
            BarChart = false;

            Chart3D = true;
            ShowLegends = false;
            ShowLabels = true;
            DrawLabelsOutside = false;
            ShowContentTitles = true;
            ShowBorder = true;

            ExplodedPoint = string.Empty;
            ValueUnit = string.Empty;

            Palette = ChartColorPalette.None;

            Label = string.Empty;
        }

        /// <summary>
        /// Json.NET builds the object through the constructor, so fields missing from the JSON keep
        /// the defaults set there.
        /// </summary>
        public static ChartData FromJson(string json)
        {
            return JsonConvert.DeserializeObject<ChartData>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
