/*
 * Draws a marker chart into a Graphics from a report definition. The definition's second semicolon
 * part picks the layout and its third part holds MarkerViewData JSON. DrawAsBar builds a
 * MarkerViewControl with a duration axis in seconds from zero to AxisHigh and always merges
 * entries. DrawAsMarkers builds a MarkerBarViewControl over the enclosing span of the render
 * periods, and merges or separates entries according to GroupTypes. Both layouts get their event
 * types from GetEventTypes, narrow to a selected named period when one is set, and dispose the
 * control after rendering it.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ChartingLib.Settings;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.UI.Forms.Controls;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Lorvitor.ChartingLib
{
    /// <summary>
    /// Markers Bar chart.
    /// </summary>
    public static class MarkersBarChart
    {
        /// <summary>
        /// Draws the chart a report's definition ("Charting;&lt;id&gt;;&lt;json&gt;") names: "MarkersView" as markers, else as bars.
        /// The entry the charts call (written from its callers).
        /// </summary>
        public static void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            // Unlike the other charts, missing settings (fewer than three parts) draw nothing
            // rather than falling back to defaults.
            var data = SettingsDeserializer.Deserialize<MarkerViewData>(definition);
            if (data == null) return;
            // A non-null result means the definition has at least three parts, so index 1 exists.
            // The comparison is exact and case-sensitive, and any other id draws bars.
            if (definition.Split(';')[1] == "MarkersView") DrawAsMarkers(canvas, data, size, workspace);
            else DrawAsBar(canvas, data, size, workspace);
        }

        #region Private Methods

        private static void DrawAsBar(Graphics graphics, MarkerViewData chartData, Size size, IWorkspace workspace)
        {
            Period activePeriod = workspace.Periods.Active;

            var statisticsInAnalysis = workspace.Statistics.Active.InAnalysis[activePeriod];

            // A selected named period replaces the active period with the enclosing span of that
            // period's content.
            if (!string.IsNullOrEmpty(chartData.SelectedPeriod))
            {
                statisticsInAnalysis = statisticsInAnalysis[NamedPeriods.FromContent(chartData.SelectedPeriod)];
                activePeriod = statisticsInAnalysis.Periods.Content.Enclosing;
            }

            // AxisHigh is passed both to the constructor and, further down, to the top of the y
            // axis.
            var chart = new MarkerViewControl(activePeriod, chartData.AxisHigh);

            chart.YAxisLabel = Strings.Duration;
            chart.YAxisUnit = Strings.seconds;
            chart.ShowXAxis = chartData.ShowXAxis;
            chart.ShowYAxis = chartData.ShowYAxis;
            chart.ShowTimeAxisGrid = chartData.ShowTimeGrid;
            chart.ShowValueAxisGrid = chartData.ShowValueGrid;
            chart.ShowYLabel = chartData.ShowYLabel;
            chart.DrawBorder = chartData.DrawBorder;
            // These layout values are fixed and cannot be set from the settings: at least 50 px
            // between major ticks and a 7-pixel Times New Roman font.
            chart.XAxis.DesiredMinPixelsBetweenMajors = 50;
            chart.Padding = 0;
            chart.YAxis.MajorFont = new Font(Strings.TimesNewRoman, 7, GraphicsUnit.Pixel);
            chart.ShowLegend = chartData.ShowLegends;

            chart.Query = workspace.Recording?.Scorings?.Active;

            var axisHigh = chartData.AxisHigh;

            var types = GetEventTypes(workspace, chartData).ToArray();

            // The bar layout always starts the axis at zero and ignores AxisLow. For example, the
            // default AxisHigh of 120 gives an axis from 0 to 120 seconds.
            chart.YAxis.SetLowHigh(0, axisHigh);

            // Entries are merged here regardless of GroupTypes.
            var entries = MarkerEntry.ListMerged(types, workspace.Recording.Scorings.Active, activePeriod);
            chart.AddMarkers(types, entries);

            chart.Size = size;
            chart.RenderTo(graphics);
            ((System.ComponentModel.Component)chart).Dispose();
        }

        private static void DrawAsMarkers(Graphics graphics, MarkerViewData chartData, Size size, IWorkspace workspace)
        {
            // The render periods are the content periods of the named period when one is selected,
            // otherwise only the active period. The chart spans their enclosing period.
            var periodsForRender = new Periods();
            var statisticsInAnalysis = workspace.Statistics.Active.InAnalysis[workspace.Periods.Active];
            if (!string.IsNullOrEmpty(chartData.SelectedPeriod))
            {
                statisticsInAnalysis = statisticsInAnalysis[NamedPeriods.FromContent(chartData.SelectedPeriod)];
                periodsForRender = statisticsInAnalysis.Periods.Content;
            }
            else
            {
                periodsForRender.Add(workspace.Periods.Active);
            }

            var chart = new MarkerBarViewControl(periodsForRender.Enclosing);

            chart.ShowXAxis = chartData.ShowXAxis;
            chart.ShowYAxis = chartData.ShowYAxis;
            chart.ShowTimeAxisGrid = chartData.ShowTimeGrid;
            chart.ShowYLabel = chartData.ShowYLabel;
            chart.DrawBorder = chartData.DrawBorder;
            chart.XAxis.DesiredMinPixelsBetweenMajors = 50;
            chart.Padding = 0;
            chart.YAxis.MajorFont = new Font(Strings.TimesNewRoman, 7, GraphicsUnit.Pixel);
            chart.ShowLegend = chartData.ShowLegends;

            chart.Query = workspace.Recording?.Scorings?.Active;

            if (periodsForRender.Enclosing.IsEmpty)
                chart.ShowXAxis = false;

            // The legend survives only when ShowLegends and GroupTypes are true and ShowYAxis is
            // false. With the defaults (all three true), the legend is hidden.
            if (!chartData.GroupTypes)
                chart.ShowLegend = false;

            if (chartData.ShowYAxis)
                chart.ShowLegend = false;

            var axisHigh = chartData.AxisHigh;
            var axisLow = chartData.AxisLow;
            chart.YAxis.SetLowHigh(axisLow, axisHigh);

            var types = GetEventTypes(workspace, chartData).ToArray();

            // Entries are merged only when grouping is on and there are at least two types. A
            // single type, or ungrouped types, are listed separately.
            var entries = chartData.GroupTypes && types.Length > 1
                ? MarkerEntry.ListMerged(types, workspace.Recording.Scorings.Active, periodsForRender.Enclosing)
                : MarkerEntry.ListSeperate(types, workspace.Recording.Scorings.Active, periodsForRender.Enclosing);

            chart.AddMarkers(types, entries);
            
            // With types selected but no entries found, the y axis label falls back to the first
            // type's class label.
            if (entries.Length == 0 && types.Length != 0)
                chart.YAxisLabel = types[0].Class.Label;

            chart.Size = size;
            chart.RenderTo(graphics);
            ((System.ComponentModel.Component)chart).Dispose();
        }

        /// <summary>
        /// Returns a list of Event Types (from workspace.Application.Events)
        /// based on the marker types selected in chartData.MarkerTypes.
        /// A checked group selects all of its types.
        /// </summary>
        private static List<IEventType> GetEventTypes(IWorkspace workspace, MarkerViewData chartData)
        {
            var returnValues = new List<IEventType>();

            var selection = new Lorvitor.ApplicationModel.ViewModels.MarkerSelection(workspace.Application.Events, chartData.MarkerTypes, false);
            // The selection is rebuilt from the saved MarkerTypes strings. The result lists types
            // group by group, then child by child.
            foreach (var group in selection.Types)
            {
                // A null check state on a group counts as not checked, so only that group's
                // individually checked children are taken.
                var isWholeTypeSelected = group.IsChecked ?? false;

                foreach (var type in group.Children)
                {
                    // A child is skipped when its group is not wholly checked and its own state is
                    // false or null.
                    if (!isWholeTypeSelected && ((type.IsChecked ?? false) == false))
                        continue;

                    var markerType = MarkerType.Parse(group.Name, type.Name);

                    var eventType = workspace.Application.Events.Types[markerType];

                    returnValues.Add(eventType);
                }
            }

            return returnValues;
        }

        #endregion Private Methods
    }
}
