/*
 * Draws a hypnogram into the supplied Graphics. Settings are read from the third
 * semicolon-separated part of the definition, and the active period and its statistics are
 * narrowed to a named period when one is selected. A HypnogramViewControl is then configured,
 * given one scoring row for each type of a default event group, and rendered and disposed.
 * SelectDefaultGroup picks that group, first from the active scoring's marker keys and otherwise
 * from any group holding scoring events. When no group is found, the control renders with no rows
 * or markers.
 */
using BraneRix.UI.Forms.Controls;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary.Periods;

namespace Lorvitor.ChartingLib
{
    /// <summary>
    /// Hypnogram chart definition.
    /// </summary>
    public static class HypnogramChart
    {
        /// <summary>
        /// The entry the charts call: the
        /// scoring group's stages over the active (or the selected named) period, drawn by HypnogramViewControl.
        /// </summary>
        public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            // A definition with fewer than three semicolon parts deserializes to null, so the
            // default settings are drawn instead.
            var data = SettingsDeserializer.Deserialize<Settings.HypnogramChartData>(definition) ?? new Settings.HypnogramChartData();
            Period period = workspace.Periods.Active;
            IStatistics stats = workspace.Statistics.Active.InAnalysis[period];
            if (!string.IsNullOrEmpty(data.SelectedPeriod))
            {
                // The statistics are narrowed first, because the period is then taken as the
                // enclosing span of the narrowed statistics' content.
                stats = stats[NamedPeriods.FromContent(data.SelectedPeriod)];
                period = stats.Periods.Content.Enclosing;
            }
            // ShowXAxis is forced off for an empty period, whatever the setting says.
            var control = new HypnogramViewControl(period)
            {
                Size = size, Padding = 0, ShowTimeAxisGrid = data.ShowTimeGrid, ShowValueAxisGrid = data.ShowValueGrid,
                ShowXAxis = data.ShowXAxis && !period.IsEmpty, ShowYAxis = data.ShowYAxis, ShowYLabel = data.ShowYLabel,
                DrawBorder = data.DrawBorder, YAxisLabel = Strings.Hypnogram
            };
            IEventGroup group = SelectDefaultGroup(workspace);
            if (group != null)
            {
                // Rows are added before markers are set, one for each type in the group, in the
                // group's order.
                foreach (IEventType eventType in group.Types)
                    control.AddScoringGroup(eventType);
                control.SetMarkers(stats.Markers[group.ToExpression()].Merged.OverlappingReference.Items);
            }
            control.RenderTo(canvas);
            control.Dispose();
        }

        /// <summary>The first group holding an active scoring type, else any group with scoring events, or null.</summary>
        internal static IEventGroup SelectDefaultGroup(Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            // This first pass takes the first marker key whose type is known and is a scoring type
            // and belongs to at least one group, and returns the first of those groups. Keys whose
            // type lookup gives null are skipped.
            foreach (MarkerKey key in workspace.Recording.Scorings.Active.MarkerKeys)
            {
                IEventType eventType = workspace.Application.Events.Types[key.Type];
                if (eventType != null && eventType.IsScoring)
                {
                    IEventGroup[] groups = workspace.Application.Events.Groups.Find(eventType.Type);
                    if (groups.Length > 0) return groups[0];
                }
            }
            // This fallback runs only when no scored key matched.
            foreach (IEventGroup eventGroup in workspace.Application.Events.Groups)
                if (eventGroup.HasScoringEvents) return eventGroup;
            return null;
        }

    }
}
