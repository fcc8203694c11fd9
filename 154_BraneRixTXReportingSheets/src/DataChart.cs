/*
 * Builds pie, doughnut or column charts inside TX Text Control chart frames. The chart settings
 * travel as ChartData JSON in the third ';'-separated field of the frame name: the frame-based
 * ReplaceChart reads them, and OpenEditDialog edits them in ChartEditorForm and writes them back
 * through CalculateName. The core ReplaceChart wipes the chart and resolves each Values entry as a
 * workspace parameter to get its current value text. It then binds Names to the parsed numbers and
 * adds labels, a legend, per-slice colors and an exploded slice. Names, Values, the parsed numbers
 * and the value texts are all matched by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Newtonsoft.Json;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ParameterLibrary;
using BraneRix.ParameterLibrary.Models;
using BraneRix.TrendViews;
using TXTextControl;
using TXTextControl.DataVisualization;
using System.Drawing;

namespace BraneRix.TXReportingSheets
{
    /// <summary>
    /// Pie and Donut Charts
    /// </summary>
    public class DataChart : TXChart
    {
        public DataChart() : base()
        {
        }

        /// <summary>
        /// Parses the settings from the third ';'-separated field of frameName, finds the frame of
        /// that same name in the server control and redraws the Chart it hosts; a name with fewer
        /// than three fields makes chartTags[2] throw.
        /// </summary>
        public override void ReplaceChart(IWorkspace workspace, TXCharts charts, string frameName, ServerTextControl serverControl)
        {
            var chartTags = frameName.Split(';');
            var data = ChartData.FromJson(chartTags[2]);
            
            ChartFrame currentLineChart = serverControl.Charts.GetItem(frameName);
            Chart lineChart = (Chart)currentLineChart.Chart;

            ReplaceChart(workspace, lineChart, data);
        }

        /// <summary>
        /// Will Create chart by replacing existing chart content
        /// </summary>
        public void ReplaceChart(IWorkspace workspace, Chart chart, ChartData data)
        {
            // Clearing everything first means repeated calls rebuild the chart from scratch
            // instead of stacking extra series, areas or legends.
            chart.Titles.Clear();
            chart.ChartAreas.Clear();
            chart.Series.Clear();
            chart.Legends.Clear();
            chart.BackColor = Color.White;
            chart.BackHatchStyle = ChartHatchStyle.None;
            chart.Palette = data.Palette;


            // The single series is named "data"; the 3D branch and the label loop look it up again
            // by this name.
            var series = new Series();
            series.Name = "data";
            chart.Series.Add(series);

            // i starts at -1 and is incremented at the top of each pass, so it matches the
            // position in Values even when a pass ends early with continue; usedNames[i] relies on
            // Names being in the same order as Values.
            int i = -1;

            List<string> usedNames = new List<string>();
            usedNames.AddRange(data.Names);
            List<double> usedValues = new List<double>();
            List<string> usedValueStrings = new List<string>();
            Dictionary<string, Color> explicitColors = new Dictionary<string, Color>();

            foreach (var valueString in data.Values)
            {
                i++;
                //Skip invalid values
                var actualValue = valueString;
                // Each Values entry is a parameter name; an unknown name plots as NaN with an
                // empty value text, so later indexes stay aligned.
                var parameter = workspace.Application.Parameters.Get(actualValue);
                if (parameter == null)
                {
                    usedValues.Add(double.NaN);
                    usedValueStrings.Add(string.Empty);
                    continue;
                }

                // Sleep parameters may get a fixed slice color; GetSleepEventColor returns
                // Transparent to mean none, so only a real color is recorded under the matching
                // name.
                if (parameter.Category.Trim().ToLower() == "sleep")
                {
                    var clr = GetSleepEventColor(workspace, parameter);
                    if (clr != Color.Transparent)
                    {
                        explicitColors.Add(usedNames[i], clr);
                    }
                }


                try
                {
                    actualValue = parameter.GetValueAsString(workspace);
                    var val = double.NaN;
                    // TryParse sets val to 0 when the text does not parse, so such a value plots
                    // as 0 while its text still appears in the label.
                    double.TryParse(actualValue, out val);
                    usedValues.Add(val);
                    // Skipped entries add an empty string, so usedValueStrings stays aligned with
                    // Names and the chart points.
                    usedValueStrings.Add(actualValue);
                }
                catch
                {
                    //Skip invalid values
                    usedValues.Add(double.NaN);
                    usedValueStrings.Add(string.Empty);
                    continue;
                }
            }

            // The flags are checked in this order, so Pie wins over Doughnut and Doughnut over
            // Bar; with none set, the series keeps the type a new Series has.
            if (data.PieChart)
            {
                series.ChartType = SeriesChartType.Pie;
            }
            else if (data.DougnutChart)
            {
                series.ChartType = SeriesChartType.Doughnut;
            }
            else if (data.BarChart)
            {
                series.ChartType = SeriesChartType.Column;
            }
            

            ChartArea area = new ChartArea();
            area.Name = "Area1";
            chart.ChartAreas.Add(area);

            area.BackColor = Color.Transparent;

            chart.BorderlineColor = Color.LightGray;

            if (data.ShowBorder)
            {
                chart.BorderlineDashStyle = ChartDashStyle.Solid;
                area.BorderWidth = 1;
            }
            else
            {
                chart.BorderlineDashStyle = ChartDashStyle.NotSet;
            }
            

            if (data.DrawLabelsOutside)
            {
                series["PieLabelStyle"] = "Outside";
            }
            else
            {
                series["PieLabelStyle"] = "Inside";
            }

            // This runs after the Outside/Inside choice and overrides it, so hidden labels and bar
            // charts get no pie labels.
            if (!data.ShowLabels || data.BarChart)
            {
                series["PieLabelStyle"] = "Disabled";
            }
            series.ChartArea = "Area1";

            // Names are the X values and usedValues the Y values, one point per index, so point k
            // belongs to Names[k] and usedValueStrings[k].
            series.Points.DataBindXY(data.Names, usedValues);

            series["DoughnutRadius"] = "60";

            if (data.Chart3D)
            {
                area.Area3DStyle.Enable3D = true;
                chart.Series["data"]["PieDrawingStyle"] = "SoftEdge";
            }

            Legend legend = new Legend("legend");
            legend.Enabled = data.ShowLegends;
            legend.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold);
            legend.IsTextAutoFit = false;

            legend.BackColor = Color.Transparent;

            chart.Legends.Add(legend);
            series.Legend = "legend";

            if (data.ShowLabels)
            {
                series.IsValueShownAsLabel = true;
            }

            // Example: name "Deep", value text "12.5" and unit "min" give the label "Deep
            // 12.5min"; an empty value text gives "Deep min".
            int k = 0;
            foreach (DataPoint point in chart.Series["data"].Points)
            {
                // Guards against a usedValueStrings list shorter than the points; points past its end
                // show just the name with no value or unit.
                var valueString = usedValueStrings.Count > k ? usedValueStrings[k] + data.ValueUnit : string.Empty;
                point.Label = data.Names[k] + " " + valueString;
                point.AxisLabel = data.Names[k];
                if (data.BarChart)
                {
                    point.Label = string.Empty;
                }

                // Explicit colors are keyed by name, which AxisLabel holds, and are applied only
                // to pie charts.
                if (data.PieChart && explicitColors.ContainsKey(point.AxisLabel))
                {
                    point.Color = explicitColors[point.AxisLabel];
                }

                k++;
            }

            // Axis values use a whole-number format, with the unit appended as literal text.
            area.AxisY.LabelStyle.Format = "{0:0}" + data.ValueUnit;

            // Array.IndexOf finds the first name equal to ExplodedPoint. Because points follow the
            // order of Names, that index selects the slice to pull out; -1 means no name matches.
            int index = Array.IndexOf(data.Names, data.ExplodedPoint);
            if (index != -1)
            {
                series.Points[index]["Exploded"] = "true";
            }

            if (!data.BarChart)
            {
                series.BorderColor = Color.CornflowerBlue;
            }

            Color axisColors = Color.LightGray;
            area.AxisX.LineColor = axisColors;
            area.AxisX.MajorGrid.LineColor = axisColors;
            area.AxisY.LineColor = axisColors;
            area.AxisY.MajorGrid.LineColor = axisColors;
            
        }

        /// <summary>
        /// Follows the parameter's active method to its first Event argument and turns that
        /// argument's first value into a marker type. It returns the caption color of the event
        /// type registered under that type's name. Any failure on the way, such as a method without
        /// an Event argument, falls into the catch and yields Transparent, as does a parameter that
        /// is not a CustomWorkspaceParameter or has no active method.
        /// </summary>
        private static Color GetSleepEventColor(IWorkspace workspace, IWorkspaceParameter parameter)
        {
            try
            {
                var customParam = parameter as CustomWorkspaceParameter;
                if (customParam != null)
                {
                    var method = customParam.Parameter.Active.Value;
                    if (method != null)
                    {
                        var markerArgument = method.Arguments.List(MethodArgument.ArgType.Event).FirstOrDefault();
                        var markerID = markerArgument.Values.FirstOrDefault();
                        var markerType = MarkerType.FromFilterDef(markerID);
                        var eventType = workspace.Application.Events.Types[markerType.ToString()];
                        return eventType.Properties.CaptionColor;
                    }
                }
            }
            catch
            {
                
            }

            return Color.Transparent;
        }

        private void CreateChartArea(Chart chart, int level, string AreaName, bool ShowBorder)
        {
            chart.ChartAreas.Add(AreaName);
            chart.ChartAreas[AreaName].BackColor = Color.Transparent;

            if (ShowBorder)
            {
                chart.ChartAreas[AreaName].BorderWidth = 1;
            }
            else
            {
                chart.ChartAreas[AreaName].BorderWidth = 0;
            }
        }

        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
        }

        public override string Label
        {
            get { return Strings.Chart; }
        }

        public override string Id
        {
            get { return "Chart"; }
        }

        public override string Category
        {
            get { return Strings.Charts; }
        }

        public override bool HasSettings
        {
            get { return true; }
        }

        public override void UpdateEditor(System.Windows.Forms.Panel panel, TXTextControl.DataVisualization.ChartFrame frame, IWorkspace workspace)
        {
        }

        public override bool AutoFitToWidth
        {
            get { return false; }
        }

        /// <summary>
        /// Reads the settings from the frame name as ReplaceChart does and edits them in
        /// ChartEditorForm. On OK it writes them back by renaming the frame with CalculateName, so
        /// the new settings stay with the frame.
        /// </summary>
        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
            var tags = frame.Name.Split(';');
            var data = ChartData.FromJson(tags[2]);

            var frm = new ChartEditorForm(data);
            frm.Workspace = workspace;

            if (frm.ShowDialog(control) == System.Windows.Forms.DialogResult.OK)
            {
                frm.Apply();
                frame.Name = CalculateName(frm.Data);
                frm.Workspace = null;
                frm.Dispose();
                frm = null;
            }
        }

        public override IJsonCreator CreateEmptyData()
        {
            return new ChartData();
        }
    }
}
