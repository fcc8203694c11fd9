/*
 * Draws body-position rows into a Graphics using a HypnogramViewControl. Settings come from the
 * third semicolon part of the definition, and the period narrows to a selected named period as in
 * the other charts. Five rows are added in a fixed order (upright, supine, left, right, prone)
 * before the position markers from the statistics are set. When HighlightSupine is on, the supine
 * row uses a light-blue copy of its event type instead of the workspace's own.
 */
using BraneRix.UI.Forms.Controls;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW.EventTypes;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.ChartingLib.Settings;
using Newtonsoft.Json;

namespace Lorvitor.ChartingLib
{
    public static class PositionChart
    {
        /// <summary>
        /// The five positions' rows (supine accented where set) over the active (or the selected named) period, drawn by
        /// HypnogramViewControl.
        /// </summary>
        public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            // GetPositionData follows the same rule as SettingsDeserializer: fewer than three
            // parts gives null, which falls back to the defaults.
            var data = GetPositionData(definition) ?? new PositionChartData();
            Period period = workspace.Periods.Active;
            IStatistics stats = workspace.Statistics.Active.InAnalysis[period];
            if (!string.IsNullOrEmpty(data.SelectedPeriod))
            {
                stats = stats[NamedPeriods.FromContent(data.SelectedPeriod)];
                // The statistics are narrowed before the period is taken, so both the markers and
                // the axis cover only the named period.
                period = stats.Periods.Content.Enclosing;
            }
            var control = new HypnogramViewControl(period)
            {
                Size = size, Padding = 0, ShowTimeAxisGrid = data.ShowTimeAxisGrid, ShowValueAxisGrid = data.ShowValueAxisGrid,
                ShowXAxis = data.ShowXAxis, ShowYAxis = data.ShowYAxis, ShowYLabel = data.ShowYLabel, DrawBorder = data.DrawBorder
            };
            // The order of these calls is the order in which rows are added to the control.
            AddGroup(control, FullTypes.Position.Upright, false, workspace);
            AddGroup(control, FullTypes.Position.Supine, data.HighlightSupine, workspace);
            AddGroup(control, FullTypes.Position.Left, false, workspace);
            AddGroup(control, FullTypes.Position.Right, false, workspace);
            AddGroup(control, FullTypes.Position.Prone, false, workspace);
            // The markers are the position-type items from the overlapping-reference markers of
            // the possibly narrowed statistics, merged.
            control.SetMarkers(stats.Markers.OverlappingReference[Types.Position].Merged.Items);
            control.YAxisLabel = Strings.Position;
            control.RenderTo(canvas);
            control.Dispose();
        }

        /// <summary>Adds one position row; highlighted, a light-blue copy of its event type.</summary>
        private static void AddGroup(HypnogramViewControl control, MarkerType markerType, bool highlight, Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            IEventType eventType = workspace.Application.Events.Types[markerType];
            if (highlight)
            {
                // The short label is used when it is non-empty; otherwise the full label is used.
                string label = eventType.Properties.ShortLabel.Length > 0 ? eventType.Properties.ShortLabel : eventType.Properties.Label;
                // The copy is built from the marker type's string form, so the row keeps its
                // identity but takes the light-blue color.
                eventType = EventUtilities.CreatePositionType(markerType.ToString(), label, System.Drawing.Color.LightBlue);
            }
            control.AddScoringGroup(eventType);
        }

        #region Private Methods

        private static PositionChartData GetPositionData(string serializedData)
        {
            var parts =  serializedData.Split(';');

            // A record without a third part cannot hold settings, so null is returned and the
            // caller uses defaults.
            if (parts.Length < 3)
            {
                return null;
            }

            var defaultValue = JsonConvert.DeserializeObject<PositionChartData>(parts[2]);

            return defaultValue;
        }

        #endregion Private Methods
    }
}
