/*
 * Draws marker charts for report frames and edits their settings. A frame's definition is a
 * semicolon-separated string whose second field is the chart id and whose third field is
 * MarkerViewData JSON. DrawContents parses that JSON and, depending on ShowAsDuration, builds
 * either a MarkerViewControl of event durations or a MarkerBarViewControl. It fills the control
 * with entries from the active scoring for the chosen period and renders it into the given canvas.
 * Event types come from a MarkerSelection tree built over the stored type names. OpenEditDialog
 * edits the JSON through a dialog, renames the frame and relabels the chart with the selected type
 * labels.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TXTextControl.DataVisualization;
using System.ComponentModel;
using TXTextControl;
using ParameterLibrary.Editor;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Gui;
using SLReport;
using BraneRix.UI.Forms.Controls;
using BraneRix.CommonStrings;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using BraneRix.ParameterLibrary;
using BraneRix.ParameterLibrary.Periods;
using BraneRix.ComponentModel.ViewModels;
using Newtonsoft.Json;
using ParameterLibrary.Editor.Controls;
using System.Drawing;

namespace BraneRix.TXReportingSheets
{
    class MarkersBarChart : TXChart
    {
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {

            // Any exception while parsing or drawing is swallowed, so a broken definition leaves
            // the canvas as it was.
            try
            {
                 // Field 2 holds the JSON; a definition with fewer than three fields throws and is
                 // caught below.
                 string[] data = definition.Split(new char[] { ';' });

                 MarkerViewData markerViewData = MarkerViewData.FromJson(data[2]);

                 if (markerViewData.ShowAsDuration)
                 {
                     DrawAsDurationContents(canvas, markerViewData, size, definition, workspace);
                 }
                 else
                 {
                     DrawBarContents(canvas, markerViewData, size, definition, workspace);
                 }
            }
            catch
            { }
        }

        /// <summary>
        /// Duration view: the y axis runs from 0 to AxisHigh, AxisLow is not applied, and the
        /// entries of all selected types are merged over one period.
        /// </summary>
        public void DrawAsDurationContents(Graphics canvas, MarkerViewData data, Size size, string definition, IWorkspace workspace)
        {
            Period fullPeriod = workspace.Periods.Active;
            IStatistics stat = workspace.Statistics.Active.InAnalysis[fullPeriod];
            // A named period narrows the statistics and replaces the active period with the span
            // enclosing its content.
            if (!string.IsNullOrEmpty(data.SelectedPeriod))
            {
                stat = stat[NamedPeriods.FromContent(data.SelectedPeriod)];
                fullPeriod = stat.Periods.Content.Enclosing;
            }

            MarkerViewControl markerView = new MarkerViewControl(fullPeriod, data.AxisHigh);
            markerView.YAxisLabel = Strings.Duration;
            markerView.YAxisUnit = Strings.seconds;
            markerView.ShowXAxis = data.ShowXAxis;
            markerView.ShowYAxis = data.ShowYAxis;
            markerView.ShowTimeAxisGrid = data.ShowTimeGrid;
            markerView.ShowValueAxisGrid = data.ShowValueGrid;
            markerView.ShowYLabel = data.ShowYLabel;
            markerView.DrawBorder = data.DrawBorder;
            markerView.XAxis.DesiredMinPixelsBetweenMajors = 50;
            markerView.Padding = 0;
            markerView.YAxis.MajorFont = new Font("Tahoma", 7, GraphicsUnit.Pixel);
            markerView.ShowLegend = data.ShowLegends;
            double high = data.AxisHigh;
            double low = data.AxisLow;
            bool showLabel = data.ShowYLabel;

            IEventType[] types = LoadMarkerTypes(workspace, data).ToArray();

            markerView.YAxis.SetLowHigh(0, high);
            MarkerEntry[] entriesBar = MarkerEntry.ListMerged(types, workspace.Recording.Scorings.Active, fullPeriod);
            markerView.AddMarkers(types, entriesBar);

            markerView.Size = size;
            markerView.RenderTo(canvas);
            // The control is disposed straight after rendering; it exists only to draw this one
            // canvas.
            markerView.Dispose();
        }

        /// <summary>
        /// Bar view: here the y axis does use AxisLow, and the period may be a set of spans whose
        /// enclosing span becomes the time axis.
        /// </summary>
        void DrawBarContents(Graphics canvas, MarkerViewData data, Size size, string definition, IWorkspace workspace)
        {
            BraneRix.ComponentModel.Periods fullPeriod = new BraneRix.ComponentModel.Periods();
            IStatistics stat = workspace.Statistics.Active.InAnalysis[workspace.Periods.Active];
            if (!string.IsNullOrEmpty(data.SelectedPeriod))
            {
                stat = stat[NamedPeriods.FromContent(data.SelectedPeriod)];
                fullPeriod = stat.Periods.Content;
            }
            else
            {
                fullPeriod.Add(workspace.Periods.Active);
            }

            MarkerBarViewControl markerView = new MarkerBarViewControl(fullPeriod.Enclosing);
            markerView.ShowXAxis = data.ShowXAxis;
            markerView.ShowYAxis = data.ShowYAxis;
            markerView.ShowTimeAxisGrid = data.ShowTimeGrid;
            markerView.ShowYLabel = data.ShowYLabel;
            markerView.DrawBorder = data.DrawBorder;
            markerView.XAxis.DesiredMinPixelsBetweenMajors = 50;
            markerView.Padding = 0;
            markerView.YAxis.MajorFont = new Font("Tahoma", 7, GraphicsUnit.Pixel);
            markerView.ShowLegend = data.ShowLegends;
            
            // These override the plain copies above: an empty enclosing span hides the x axis, and
            // the legend survives only when types are grouped and the y axis is hidden.
            if (fullPeriod.Enclosing.IsEmpty) markerView.ShowXAxis = false;
            if (!data.GroupTypes) markerView.ShowLegend = false;
            if (data.ShowYAxis) markerView.ShowLegend = false;
            
            double high = data.AxisHigh;
            double low = data.AxisLow;

            markerView.YAxis.SetLowHigh(low, high);

            IEventType[] types = LoadMarkerTypes(workspace, data).ToArray();

            MarkerEntry[] entriesBar = new MarkerEntry[0];

            // Merging needs grouping and at least two types; for example one type with GroupTypes
            // true goes to ListSeperate.
            if (data.GroupTypes && types.Length > 1)
            {
                entriesBar = MarkerEntry.ListMerged(types, workspace.Recording.Scorings.Active, fullPeriod.Enclosing);
            }
            else
            {
                entriesBar = MarkerEntry.ListSeperate(types, workspace.Recording.Scorings.Active, fullPeriod.Enclosing);
            }
            markerView.AddMarkers(types, entriesBar);

            // With types selected but nothing scored, the first type's class label still names the
            // y axis.
            if (entriesBar.Length == 0 && types.Length > 0)
            {
                markerView.YAxisLabel = types[0].Class.Label;
            }

            markerView.Size = size;
            markerView.RenderTo(canvas);
            markerView.Dispose();
        }


        /// <summary>
        /// Walks the selection tree: a category whose IsChecked is true contributes every child;
        /// otherwise only children with IsChecked true are taken, and null counts as unchecked.
        /// Each kept pair is parsed into a MarkerType and looked up in the application's event
        /// types.
        /// </summary>
        List<IEventType> LoadMarkerTypes(IWorkspace workspace, MarkerViewData data)
        {
            List<IEventType> types = new List<IEventType>();

            BraneRix.ComponentModel.ViewModels.MarkerSelection markerSelectionModel = new MarkerSelection(workspace.Application.Events, data.MarkerTypes);

            foreach (var cat in markerSelectionModel.Types)
            {
                bool addAll = ((cat.IsChecked != null) && (bool)(cat.IsChecked == true));
                foreach (var type in cat.Children)
                {
                    if (addAll == false)
                    {
                        if (type.IsChecked == null) continue;
                        if (type.IsChecked.Value == false) continue;
                    }
                    MarkerType mt = MarkerType.Parse(cat.Name, type.Name);
                    IEventType et = workspace.Application.Events.Types[mt];
                    types.Add(et);
                }
            }

            return types;
        }

        public override string Label
        {
            get { return Strings.Events; }
        }

        public override string Category
        {
            get { return Strings.Charts; }
        }

        public override bool HasSettings
        {
            get { return true; }
        }

        public override string Id
        {
            get
            {
                return "MarkersBar";
            }
        }

        /// <summary>
        /// Claims frames whose second field is this Id or MarkersView, so frames saved under either
        /// id are drawn and edited here. An empty label, or one without a semicolon, does not
        /// match.
        /// </summary>
        public override bool Matches(string label)
        {
            if (!string.IsNullOrEmpty(label))
            {
                string[] parts = label.Split(new char[] { ';' });
                if (parts.Length > 1)
                {
                    return parts[1] == Id || parts[1] == "MarkersView";
                }
            }
            return false;
        }

        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace)
        {

        }
    
        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
            string[] data = frame.Name.Split(new char[] { ';' });
            MarkerViewData markerViewData = MarkerViewData.FromJson(data[2]);

            using (MarkerViewEditorForm dlg = new MarkerViewEditorForm(markerViewData, workspace.Application.Events))
            {
                dlg.StartPosition = FormStartPosition.CenterScreen;

                if (dlg.ShowDialog(control) == DialogResult.OK)
                {
                    // Apply runs before CalculateName so the new frame name is built from
                    // markerViewData as the dialog left it.
                    dlg.Apply();
                    frame.Name = this.CalculateName(markerViewData);

                    List<IEventType> types = LoadMarkerTypes(workspace, markerViewData);

                    var chart = (Chart)frame.Chart;

                    System.Text.StringBuilder sb = new StringBuilder();
                    foreach(var type in types)
                    {
                        sb.Append(type.Properties.Label);
                        sb.Append(";");
                    }

                    // For selected types labelled A and B this gives Strings.Events followed by
                    // (A;B); with no types the parentheses are empty.
                    string labels = Strings.Events + "(" + sb.ToString();
                    labels = labels.TrimEnd(new char[] { ';' });
                    labels += ")";

                    if (!string.IsNullOrEmpty(labels))
                    {
                        this.UpdateLabel(chart, labels);
                    }
                    control.Refresh();
                }
            }
        }

        /// <summary>
        /// Default settings for a newly inserted frame.
        /// </summary>
        public override IJsonCreator CreateEmptyData()
        {
            return new MarkerViewData();
        }

        public override bool AutoFitToWidth
        {
            get { return true; }
        }
    }
}
