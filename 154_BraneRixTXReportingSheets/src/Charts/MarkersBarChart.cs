/*
 * Report chart item for event markers. Drawing is handed to the charting library's
 * MarkersBarChart, and any exception is logged instead of thrown. Settings live in MarkerViewData
 * and are read from and written back to the chart frame's name. After the edit dialog is accepted,
 * the selected marker types are resolved against the workspace event types, and their labels form
 * the chart caption.
 */
using System;
using TypeItem = BraneRix.ParameterLibrary.Models.TypeItem;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary;
using Lorvitor.ComponentModel;
using TXTextControl.DataVisualization;
using TXTextControl;
using System.Drawing.Design;
using Lorvitor.ApplicationModel;
using log4net;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.ChartingLib;

namespace BraneRix.TXReportingSheets.Charts
{
    class MarkersBarChart : TXChart<MarkerViewData>
    {
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(MarkersBarChart));

        public override void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            try
            {
                Lorvitor.ChartingLib.MarkersBarChart.DrawContents(canvas, size, definition, workspace);
            }
            catch (Exception ex)
            {
                _logger.Error("Could not draw chart", ex);
            }
        }

        /// <summary>
        /// Walks the parent/child type tree built from data.MarkerTypes. A parent counts as enabled
        /// only when IsChecked is true, and null is treated as unchecked. An enabled parent
        /// contributes all its children; otherwise only children whose IsChecked is true are kept,
        /// so null and false are both skipped.
        /// </summary>
        private List<IEventType> LoadMarkerTypes(IWorkspace workspace, MarkerViewData data)
        {
            List<IEventType> list = new List<IEventType>();

            var selection = new MarkerSelection(workspace.Application.Events, data.MarkerTypes, false);

            foreach (TypeItem parent in selection.Types)
            {
                bool parentEnabled = parent.IsChecked.HasValue && parent.IsChecked.GetValueOrDefault();

                foreach (var child in parent.Children)
                {
                    if (parentEnabled == false)
                    {
                        if (child.IsChecked.HasValue == false)
                            continue;

                        if (child.IsChecked.Value == false)
                            continue;
                    }

                    // Each kept child becomes a marker type from the parent and child names and is
                    // resolved to its workspace event type, in tree order.
                    MarkerType type = MarkerType.Parse(parent.Name, child.Name);

                    IEventType eventType = workspace.Application.Events.Types[type];
                    list.Add(eventType);
                }
            }

            return list;
        }

        public override string Label => Strings.Events;

        public override string Category => Strings.Charts;

        public override bool HasSettings => true;

        public override string Id => "MarkersBar";

        /// <summary>
        /// Only the second ';'-separated field is compared, and the old "MarkersView" id is also
        /// accepted. For example "x;MarkersView" matches, while an empty label or one without ';'
        /// returns false.
        /// </summary>
        public override bool Matches(string label)
        {
            if (!string.IsNullOrEmpty(label))
            {
                var parts = label.Split(new char[] { ';' });

                if (parts.Length > 1)
                    return parts[1] == Id || parts[1] == "MarkersView";
            }

            return false;
        }

        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace)
        {
        }

        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
            var viewData = GetDataObject(frame.Name);

            using (MarkerViewEditorForm markerForm = new MarkerViewEditorForm(viewData, workspace.Application.Events))
            {
                markerForm.StartPosition = FormStartPosition.CenterScreen;
                if (markerForm.ShowDialog(control) == DialogResult.OK)
                {
                    markerForm.Apply();
                    // After Apply, viewData holds the edited settings. The frame name is
                    // recomputed from it so that later GetDataObject calls read them back.
                    frame.Name = CalculateName(viewData);

                    List<IEventType> list = LoadMarkerTypes(workspace, viewData);
                    Chart chart = (Chart)frame.Chart;

                    System.Text.StringBuilder sb = new System.Text.StringBuilder();

                    foreach (IEventType eventType in list)
                    {
                        sb.Append(eventType.Properties.Label);
                        sb.Append(";");
                    }

                    // Example: labels A and B build "A;B;", which is trimmed to "A;B" and wrapped
                    // after the Events text as "(A;B)".
                    string caption = Strings.Events + "(" + sb.ToString();
                    caption = caption.TrimEnd(new char[] { ';' });
                    caption += ")";

                    if (!string.IsNullOrEmpty(caption))
                        this.UpdateLabel(chart, caption);

                    // Refresh redraws the control so the new caption and settings show.
                    control.Refresh();
                }
            }
        }

        public override ChartDataBase CreateEmptyData()
        {
            return new MarkerViewData();
        }

        public override bool AutoFitToWidth => true;
    }

    /// <summary>
    /// Settings for the markers chart. The constructor sets a 0 to 120 value axis and turns on the
    /// axes, grids, border, legends and type grouping; OnlyShowAllowed stays at false.
    /// </summary>
    public class MarkerViewData : ChartDataBase<MarkerViewData>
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

        public string SelectedPeriod;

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
            MarkerTypes = new string[] { };
            ShowLegends = true;
            GroupTypes = true;
            ShowAsDuration = false;
            SelectedPeriod = string.Empty;
        }
    }
}
