/*
 * Holds the settings of a line chart as public fields, together with the defaults a new chart
 * starts from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ChartingLib;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.Statistics.DataModel;
using Lorvitor.Statistics.PerioidModel;
using Lorvitor.Waveforms.DataModel;
using TXTextControl;
using TXTextControl.DataVisualization;
using Newtonsoft.Json;

using Point = System.Drawing.Point;
using Range = TXTextControl.DataVisualization.Range;
#pragma warning disable CS0618

namespace BraneRix.TXReportingSheets.Charts
{
    public class LineChartData : ChartDataBase<LineChartData>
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
            InputSignalGroup = string.Empty;
            // The color is kept as an HTML color string; for Gray, ColorTranslator.ToHtml gives
            // the name "Gray" rather than a hex value.
            SignalColor = System.Drawing.ColorTranslator.ToHtml( Color.Gray );
            // AutoScale starts on, while a fixed range of 80 to 110 is still stored in AxisLow and
            // AxisHigh.
            AutoScale = true;
            AxisLow = 80;
            AxisHigh = 110;
            ShowMinMaxValues = false;
            EnableLabels = false;
            Labels = string.Empty;
            ShowXAxis = true;
            ShowYAxis = true;
            ShowYLabel = false;
            ShowTimeGrid = true;
            // Unlike the hypnogram and position data, the value grid is on by default, and
            // DrawContentLabel also starts true.
            ShowValueGrid = true;
            DrawBorder = false;
            DrawContentLabel = true;
            SelectedPeriod = string.Empty;
        }
    }
}
