/*
 * Fills a chart with a single series built from a stored definition. Each entry in the data's
 * value list names an application parameter; its current value, read through the workspace,
 * becomes one point labelled by the entry at the same position in the name list. The overload that
 * takes the text control finds the chart by its definition and passes it to the overload that does
 * the building. Pie slices for sleep-category parameters take the caption color of their event
 * type. The edit dialog saves changes by renaming the frame, and GetDataObject later reads the
 * settings back from that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Lorvitor.CommonStrings;
using System.Windows.Forms.DataVisualization.Charting;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.ApplicationModel;

namespace BraneRix.TXReportingSheets.Charts
{
    public class DataChart : TXChart<ChartData>
    {
        public override void ReplaceChart(Lorvitor.ApplicationModel.IWorkspace workspace, TXCharts charts, string definition, TXTextControl.ServerTextControl serverControl, bool clearTempFiles = true)
        {
            // The definition string is both the key of the chart in the server control and the
            // source of its settings.
            ChartData data = GetDataObject(definition);
            Chart chart = (Chart)serverControl.Charts.GetItem(definition).Chart;
            ReplaceChart(workspace, chart, data);
        }

        public void ReplaceChart(IWorkspace workspace, Chart chart, ChartData data)
        {
            // Everything is cleared first so that calling this again on the same chart rebuilds it
            // instead of adding extra titles, areas, series or legends.
            chart.Titles.Clear();
            chart.ChartAreas.Clear();
            chart.Series.Clear();
            chart.Legends.Clear();

            chart.BackColor = Color.White;
            chart.BackHatchStyle = ChartHatchStyle.None;

            chart.Palette = data.Palette;

            Series series = new Series();
            series.Name = "data";
            chart.Series.Add(series);

            // index follows the position in data.Values, and names[index] needs Names to have an
            // entry at every value position.
            int index = -1;

            List<string> names = new List<string>();
            names.AddRange(data.Names);

            List<double> valueList = new List<double>();
            List<string> valueAsTextList = new List<string>();
            Dictionary<string, Color> sleepEventColors = new Dictionary<string, Color>();

            foreach (var valueAsString in data.Values)
            {
                index++;
                string temp = valueAsString;
                var parameter = workspace.Application.Parameters.Get(temp);

                // An unknown parameter still adds NaN and empty text, so later values stay at the
                // same positions as data.Names.
                if (parameter == null)
                {
                    valueList.Add(double.NaN);
                    valueAsTextList.Add(string.Empty);
                    continue;
                }

                // The category match ignores case and surrounding spaces, so " Sleep " qualifies.
                // Only these parameters get a color, keyed by the point's name.
                if (parameter.Category.Trim().ToLower() == "sleep")
                {
                    Color col = GetSleepEventColor(workspace, parameter);
                    if (col != Color.Transparent)
                        sleepEventColors.Add(names[index], col);
                }

                try
                {
                    temp = ApplicationParameterTranslator.GetValueAsString(parameter, workspace, null, null);
                    double val;
                    // When the text does not parse, TryParse leaves val at 0, so the point is
                    // plotted as 0 while the text is still kept for its label.
                    double.TryParse(temp, out val);
                    valueList.Add(val);
                    valueAsTextList.Add(temp);
                }
                catch
                {
                    // Any failure while reading the value is handled like a missing parameter: NaN
                    // and empty text keep the lists aligned.
                    valueList.Add(double.NaN);
                    valueAsTextList.Add(string.Empty);
                }
            }

            // The flags are checked in order, so Pie wins when several are set; with none set, the
            // series keeps the control's default type.
            if (data.PieChart)
                series.ChartType = SeriesChartType.Pie;
            else if (data.DougnutChart)
                series.ChartType = SeriesChartType.Doughnut;
            else if (data.BarChart)
                series.ChartType = SeriesChartType.Column;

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
                chart.BorderlineDashStyle = ChartDashStyle.NotSet;


            if (data.DrawLabelsOutside)
                series["PieLabelStyle"] = "Outside";
            else
                series["PieLabelStyle"] = "Inside";

            // This runs after the outside/inside choice so that it overrides it: hidden labels or
            // a bar chart always disable pie labels.
            if (data.ShowLabels == false || data.BarChart == true)
                series["PieLabelStyle"] = "Disabled";

            series.ChartArea = "Area1";

            // Points are bound in Names order, so point i matches data.Names[i] and valueList[i].
            series.Points.DataBindXY(data.Names, new System.Collections.IEnumerable[] { valueList });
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

            int i = 0;
            foreach (DataPoint p in chart.Series["data"].Points)
            {
                // Example: name A with text 42.5 and unit % gives the label "A 42.5%". The count
                // check leaves the value part empty for any point that has no collected text.
                string valAsText = valueAsTextList.Count > i ? valueAsTextList[i] + data.ValueUnit : string.Empty;
                p.Label = data.Names[i] + " " + valAsText;
                p.AxisLabel = data.Names[i];

                if (data.BarChart)
                    p.Label = string.Empty;

                // Event colors apply only to pie charts and are matched by the point's name.
                if (data.PieChart && sleepEventColors.ContainsKey(p.AxisLabel))
                    p.Color = sleepEventColors[p.AxisLabel];

                i++;
            }

            // The "0" format rounds, so 42.7 with unit % shows on the axis as 43%.
            area.AxisY.LabelStyle.Format = "{0:0}" + data.ValueUnit;

            // IndexOf gives -1 when ExplodedPoint matches no name, and then no slice is exploded.
            // Otherwise the same index selects the point, because points follow Names order.
            int indexOf = Array.IndexOf(data.Names, data.ExplodedPoint);
            if (indexOf != -1)
                series.Points[indexOf]["Exploded"] = "true";


            if (data.BarChart == false)
                series.BorderColor = Color.CornflowerBlue;

            var color = Color.LightGray;
            area.AxisX.LineColor = color;
            area.AxisX.MajorGrid.LineColor = color;

            area.AxisY.LineColor = color;
            area.AxisY.MajorGrid.LineColor = color;
        }

        /// <summary>
        /// Color.Transparent means no color. It is returned when the parameter is not a
        /// CustomWorkspaceParameter, when there is no active method or filter argument, or when any
        /// step throws. Otherwise the first filter value is turned into a marker type, its text
        /// picks the workspace event type, and that type's caption color is returned.
        /// </summary>
        private static Color GetSleepEventColor(IWorkspace workspace, IParameter parameter)
        {
            try
            {
                var cas = parameter as CustomWorkspaceParameter;

                if (cas != null)
                {
                    var method = cas.Parameter.Active.Value;

                    var arg = method?.Arguments.List(MethodArgument.ArgType.Filter).FirstOrDefault();

                    if (arg != null)
                    {
                        var converter = MarkerType.FromFilterDef(arg.Values.FirstOrDefault());

                        return workspace.Application.Events.Types[converter.ToString()].Properties.CaptionColor;
                    }
                }
            }
            catch { };

            return Color.Transparent;
        }

        public override void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace) { }

        public override string Label => Strings.Chart;

        public override string Id => "Chart";

        public override string Category => Strings.Charts;

        public override bool HasSettings => true;

        public override void UpdateEditor(Panel panel, TXTextControl.DataVisualization.ChartFrame frame, IWorkspace workspace)
        {
        }

        public override bool AutoFitToWidth => false;

        public override void OpenEditDialog(TXTextControl.TextControl control, TXTextControl.DataVisualization.ChartFrame frame, IWorkspace workspace)
        {
            // The edits are made on the data read from the frame name. On OK the name is
            // recomputed from form.Data, so the next GetDataObject call sees the changes.
            var data = GetDataObject(frame.Name);

            using (var form = new ChartEditorForm(data))
            {
                form.Workspace = workspace;
                if (form.ShowDialog(control) == DialogResult.OK)
                {
                    form.Apply();
                    frame.Name = CalculateName(form.Data);
                    form.Workspace = null;
                }
            }
        }

        public override ChartDataBase CreateEmptyData()
        {
            return new ChartData();
        }
    }
}
