/*
 * Draws the event-duration chart for report frames. It reads MarkerViewData JSON from the third
 * semicolon-separated field of the definition and builds a MarkerViewControl for the active or
 * selected period. It then adds merged entries from the active scoring and renders the control
 * into the canvas. Event types are parsed directly from the stored type names. OpenEditDialog
 * edits the settings in a dialog and rewrites the frame name from them.
 */
using System;
using System.Collections.Generic;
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
using System.Drawing;

namespace BraneRix.TXReportingSheets
{
    class MarkersViewChart : TXChart
    {
        /// <summary>
        /// Unlike the bar chart, nothing here catches exceptions, so a definition with fewer than
        /// three fields or invalid JSON throws to the caller.
        /// </summary>
        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            string[] data = definition.Split(new char[] { ';' });
            MarkerViewData markerViewData = MarkerViewData.FromJson(data[2]);

            Period fullPeriod = workspace.Periods.Active;
            IStatistics stat = workspace.Statistics.Active.InAnalysis[fullPeriod];
            // A named selected period narrows the statistics, and its content's enclosing span
            // becomes the time range.
            if (!string.IsNullOrEmpty(markerViewData.SelectedPeriod))
            {
                stat = stat[NamedPeriods.FromContent(markerViewData.SelectedPeriod)];
                fullPeriod = stat.Periods.Content.Enclosing;
            }

            MarkerViewControl markerView = new MarkerViewControl(fullPeriod, markerViewData.AxisHigh);
            markerView.YAxisLabel = Strings.Duration;
            markerView.YAxisUnit = Strings.seconds;
            markerView.ShowXAxis = markerViewData.ShowXAxis;
            markerView.ShowYAxis = markerViewData.ShowYAxis;
            markerView.ShowTimeAxisGrid = markerViewData.ShowTimeGrid;
            markerView.ShowValueAxisGrid = markerViewData.ShowValueGrid;
            markerView.ShowYLabel = markerViewData.ShowYLabel;
            markerView.DrawBorder = markerViewData.DrawBorder;
            markerView.XAxis.DesiredMinPixelsBetweenMajors = 50;
            markerView.Padding = 0;
            markerView.YAxis.MajorFont = new Font("Tahoma", 7, GraphicsUnit.Pixel);
            markerView.ShowLegend = markerViewData.ShowLegends;
            double high = markerViewData.AxisHigh;
            double low = markerViewData.AxisLow;
            bool showLabel = markerViewData.ShowYLabel;

            IEventType[] types = LoadMarkerTypes(workspace, markerViewData).ToArray();

            // The value axis always starts at 0; only AxisHigh from the settings is used, also in
            // the constructor above.
            markerView.YAxis.SetLowHigh(0, high);
            // Entries of all selected types come from one ListMerged call over fullPeriod.
            MarkerEntry[] entriesBar = MarkerEntry.ListMerged(types, workspace.Recording.Scorings.Active, fullPeriod);
            markerView.AddMarkers(types, entriesBar);

            markerView.Size = size;
            markerView.RenderTo(canvas);
            // Disposed right after rendering; the control only serves this draw.
            markerView.Dispose();
        }

        /// <summary>
        /// Each stored name is parsed with MarkerType.Parse and looked up; names that resolve to
        /// null are skipped, and an empty array gives an empty list.
        /// </summary>
        List<IEventType> LoadMarkerTypes(IWorkspace workspace, MarkerViewData data)
        {
            List<IEventType> types = new List<IEventType>();

            string[] markers = data.MarkerTypes;

            if (markers.Length > 0)
            {
                IEventType eventType;
                foreach (string item in markers)
                {
                    eventType = workspace.Application.Events.Types[MarkerType.Parse(item)];
                    if (eventType != null)
                    {
                        types.Add(eventType);
                    }
                }
            }

            return types;
        }

        public override string Label
        {
            get { return Strings.EventsDuration; }
        }

        public override string Category
        {
            get { return Strings.Charts; }
        }

        public override bool HasSettings
        {
            get { return true; }
        }

        /// <summary>
        /// MarkersBarChart.Matches also accepts this id.
        /// </summary>
        public override string Id
        {
            get { return "MarkersView"; }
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
                    // Only the frame name is rebuilt here; the chart label is left as it was.
                    dlg.Apply();
                    frame.Name = this.CalculateName(markerViewData);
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
