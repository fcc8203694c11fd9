/*
 * Holds a line chart's settings as public fields that Json.NET writes and reads by name. FromJson
 * and ToJson convert between the object and its JSON text, and a field missing from stored JSON
 * keeps the constructor default.
 */
using System;
using System.Drawing;
using Newtonsoft.Json;

namespace BraneRix.TXReportingSheets
{
    public class LineChartData : IJsonCreator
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
        public bool ShowTimeGrid;
        public bool ShowValueGrid;
        public bool DrawBorder;
        public bool DrawContentLabel;
        public string SelectedPeriod;

        public LineChartData()
        {
            InputSignalGroup = String.Empty;
            // The colour is kept as an HTML colour string so it serializes as plain text; the
            // default is gray.
            SignalColor = ColorTranslator.ToHtml(Color.Gray);
            AutoScale = true;
            // New charts start with auto-scaling on and axis bounds of 80 and 110.
            AxisLow = 80;
            AxisHigh = 110;
            ShowMinMaxValues = false;
            EnableLabels = false;
            Labels = String.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeGrid = true;
            ShowValueGrid = true;
            DrawBorder = false;
            DrawContentLabel = true;
            SelectedPeriod = String.Empty;
        }

        public static LineChartData FromJson(string json)
        {
            return JsonConvert.DeserializeObject<LineChartData>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

    }
}
