/*
 * Holds the settings of a marker chart frame, which the chart classes store as JSON inside the
 * frame name and read back with FromJson.
 */
using Newtonsoft.Json;
using ParameterLibrary.Editor;

namespace BraneRix.TXReportingSheets
{
    public class MarkerViewData : IJsonCreator
    {
        public double AxisLow;
        public double AxisHigh;
        public bool ShowXAxis;
        public bool ShowYAxis;
        public bool ShowYLabel;
        public bool ShowTimeGrid;
        public bool ShowValueGrid;
        public bool DrawBorder;
        public string[] MarkerTypes;
        public bool ShowLegends;
        public bool OnlyShowAllowed;
        public bool GroupTypes;
        public bool ShowAsDuration;
        /// <summary>
        /// Empty means the workspace's active period; otherwise the text is passed to
        /// NamedPeriods.FromContent.
        /// </summary>
        public string SelectedPeriod;

        /// <summary>
        /// Defaults for a new chart; Newtonsoft.Json also runs this constructor, so keys absent
        /// from stored JSON keep these values. OnlyShowAllowed is left at false.
        /// </summary>
        public MarkerViewData()
        {
            AxisLow = 0;
            AxisHigh = 120;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeGrid = true;
            ShowValueGrid = true;
            DrawBorder = true;
            MarkerTypes = new string[0];
            ShowLegends = true;
            GroupTypes = true;
            ShowAsDuration = false;
            SelectedPeriod = string.Empty;
        }

        public static MarkerViewData FromJson(string json)
        {
            return JsonConvert.DeserializeObject<MarkerViewData>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
