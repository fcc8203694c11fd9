/*
 * Bundles a workspace, one recording period and a property bag for report generation. It exposes
 * the active statistics for that period and the workspace analysis periods clipped to it.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.ReportEngine
{
	public class ReportContext : IReportContext
	{
		readonly IWorkspace _workspace;
		readonly RecordingPeriod _recordingPeriod;
		readonly PropertyBag _properties;

		public ReportContext(IWorkspace workspace, RecordingPeriod period, PropertyBag properties)
		{
			_workspace = workspace;
			_properties = properties;
			_recordingPeriod = period;
		}

		/// <summary>
		/// The active statistics are indexed by this context's recording period, so each context
		/// sees only its own period's results.
		/// </summary>
		public IStatistics Statistics => _workspace.Statistics.Active.InAnalysis[_recordingPeriod];

		public Lorvitor.ComponentModel.Period[] AnalysisPeriods
		{
			get
			{
				// Each analysis period is intersected with the context period, and only non-empty
				// overlaps are kept; if none overlap, the whole context period is returned alone,
				// so the array always has at least one entry.
				var periods = new List<Lorvitor.ComponentModel.Period>();
				var userPeroid = this.Period;
				foreach (var period in _workspace.Periods.Analysis)
				{
					var intersect = period & userPeroid;
					if (intersect != null && !intersect.IsEmpty)
					{
						periods.Add(intersect);
					}
				}
				if (periods.Count == 0)
				{
					periods.Add(this.Period);
				}
				return periods.ToArray();
			}
		}

		public RecordingPeriod Period => _recordingPeriod;

		public IWorkspace Workspace => _workspace;

		public PropertyBag Properties => _properties;
	}
}
