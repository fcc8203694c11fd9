using System;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.LargeAnimals.Reports
{
	/// <summary>
	/// The large-animal sleep overview report part (written from its plugin,
	/// LargeAnimalSleepOverviewReportPartPlugin, beside the sleep summary and transition parts): a row per state the
	/// summary reads (wake, N1|SWS1, N2|SWS2, N3|SWS, REM) with its episodes over the report's statistics, episodes being
	/// the merged stage markers as the transition part reads them: count, average and longest episode in minutes, and
	/// the latency of its first episode from the start of the scoring in minutes. Fields "_episodes", "_average",
	/// "_longest", "_latency" followed by the row's key (Wake, N1, N2, N3, REM).
	/// </summary>
	public class LargeAnimalSleepOverviewReportPart : ActiveReport3, IReportPart
	{
		private readonly Detail detail = new Detail { Name = "detail" };

		public LargeAnimalSleepOverviewReportPart()
		{
			Sections.Add(detail);
			detail.Format += detail_Format;
		}

		public IReportContext Context { get; set; }

		public bool KeepWithNext
		{
			get { return false; }
		}

		private void detail_Format(object sender, EventArgs e)
		{
			detail.Controls.Clear();
			if (Context.Workspace == null || !Context.Workspace.IsLoaded)
			{
				return;
			}
			var rows = new[]
			{
				Tuple.Create("Wake", (Expression)FullTypes.Sleep.Wake),
				Tuple.Create("N1", FullTypes.Sleep.N1 | FullTypes.Sleep.SWS1),
				Tuple.Create("N2", FullTypes.Sleep.N2 | FullTypes.Sleep.SWS2),
				Tuple.Create("N3", FullTypes.Sleep.N3 | FullTypes.Sleep.SWS),
				Tuple.Create("REM", (Expression)FullTypes.Sleep.REM),
			};
			IMarkerStatistics stages = Context.Statistics.Markers[Types.Sleep].Merged;
			DateTime start = Context.Statistics.Markers[Types.Sleep].Periods.From;
			for (int i = 0; i < rows.Length; i++)
			{
				PeriodStatistics episodes = stages[rows[i].Item2].Periods;
				bool any = episodes.Count > 0;
				AddCell(i, 0, "_label" + rows[i].Item1, rows[i].Item1);
				AddCell(i, 1, "_episodes" + rows[i].Item1, ReportFormat.Count(episodes.Count));
				AddCell(i, 2, "_average" + rows[i].Item1, any ? ReportFormat.DurationMinutes(episodes.AverageDuration) : "-");
				AddCell(i, 3, "_longest" + rows[i].Item1, any ? ReportFormat.DurationMinutes(episodes.LongestDuration) : "-");
				AddCell(i, 4, "_latency" + rows[i].Item1, any ? ReportFormat.DurationMinutes(episodes.From - start) : "-");
			}
			detail.Height = rows.Length * 0.2F;
		}

		private void AddCell(int row, int column, string name, string text)
		{
			detail.Controls.Add(new TextBox { Name = name, Text = text, Left = column * 1.2F, Top = row * 0.2F, Width = 1.2F, Height = 0.2F });
		}
	}
}
