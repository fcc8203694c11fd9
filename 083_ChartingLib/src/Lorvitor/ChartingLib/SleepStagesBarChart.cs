/*
 * Renders a sleep-stage bar chart onto a given Graphics by deserializing settings, choosing a
 * period, and finding the PSG-type marker types. A view control is then configured, given the
 * matching markers, rendered and disposed.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary;
using BraneRix.TrendViews;
using BraneRix.UI.Forms;
using Lorvitor.ScoringEngine.Core;

namespace Lorvitor.ChartingLib
{
	public static class SleepStagesBarChart
	{
		/// <summary>
		/// The entry the sleep-stage bar chart calls (written from its callers): the PSG type's stages as blocks over the
		/// active (or the selected named) period, drawn by SleepStagesBarChartViewControl.
		/// </summary>
		public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, IWorkspace workspace)
		{
			// A null deserialization result falls back to default settings.
			var data = SettingsDeserializer.Deserialize<Settings.SleepStagesBarChartData>(definition) ?? new Settings.SleepStagesBarChartData();
			Period period = workspace.Periods.Active;
			// A non-empty SelectedPeriod swaps the active period for the enclosing span of that
			// named period, resolved within the active period's analysis.
			if (!string.IsNullOrEmpty(data.SelectedPeriod))
				period = workspace.Statistics.Active.InAnalysis[period][Lorvitor.ParameterLibrary.Periods.NamedPeriods.FromContent(data.SelectedPeriod)].Periods.Content.Enclosing;
			var markerTypes = workspace.Recording.Scorings.Active.FindPSGType().GetMarkerTypesForPSGType(true);
			// The X axis is shown only when the settings request it and the period is not empty.
			var control = new BraneRix.UI.Forms.Controls.SleepStagesBarChartViewControl(period)
			{
				Size = size, Padding = 0, ShowTimeAxisGrid = data.ShowTimeGrid, ShowValueAxisGrid = data.ShowValueGrid,
				ShowXAxis = data.ShowXAxis && !period.IsEmpty, ShowYAxis = data.ShowYAxis, ShowYLabel = data.ShowYLabel, DrawBorder = data.DrawBorder
			};
			// The markers are those that contain, intersect or equal the period. Each marker type
			// is mapped, in order, to its application event type.
			control.SetMarkers(workspace.Recording.Scorings.Active.Find(period, Period.Relation.ContainsOrIntersectsOrEquals, markerTypes.ToExpression()),
				System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(markerTypes, t => workspace.Application.Events.Types[t])));
			control.RenderTo(canvas);
			control.Dispose();
		}

		private sealed class WorkspaceHolder
		{
			public IWorkspace Workspace;
		}
	}
}
