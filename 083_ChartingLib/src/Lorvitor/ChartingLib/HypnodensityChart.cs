using BraneRix.UI.Forms.Controls;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.ScoringEngine.Core;

namespace Lorvitor.ChartingLib
{
    /// <summary>
    /// Hypnodensity percentage chart defition.
    /// </summary>
    public static class HypnodensityChart
    {
        /// <summary>
        /// The entry the hypnodensity chart calls (written from its callers): the stages' confidence over the active (or
        /// the selected named) period, drawn by HypnodensityViewControl from the active scoring's stage markers.
        /// </summary>
        public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            var data = SettingsDeserializer.Deserialize<Settings.HypnodensityChartData>(definition) ?? new Settings.HypnodensityChartData();
            Period period = workspace.Periods.Active;
            if (!string.IsNullOrEmpty(data.SelectedPeriod))
                period = workspace.Statistics.Active.InAnalysis[period][NamedPeriods.FromContent(data.SelectedPeriod)].Periods.Content.Enclosing;
            var types = ScoringUtilities.GetMarkerTypesForPSGType(workspace.Recording.Scorings.Active.FindPSGType(), true);
            var control = new HypnodensityViewControl(workspace, period)
            {
                Size = size, Padding = 0, ShowTimeAxisGrid = data.ShowTimeGrid, ShowValueAxisGrid = data.ShowValueGrid,
                ShowXAxis = data.ShowXAxis && !period.IsEmpty, ShowYAxis = data.ShowYAxis, ShowYLabel = data.ShowYLabel, DrawBorder = data.DrawBorder
            };
            control.SetMarkers(workspace.Recording.Scorings.Active.Find(period, Period.Relation.Overlaps, types.ToExpression()));
            control.RenderTo(canvas);
            control.Dispose();
        }
    }
}
