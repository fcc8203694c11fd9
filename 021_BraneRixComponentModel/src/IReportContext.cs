#region Namespaces



#endregion

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Interface for communication between report parts and the report sheet
	/// </summary>
	public interface IReportContext
	{
		/// <summary>
		/// Statistics and periods that the report parts draw on.
		/// </summary>
		IStatistics Statistics { get; }
		Period[] AnalysisPeriods { get; }
        RecordingPeriod Period { get;  }
		IWorkspace Workspace { get; }

		/// <summary>
		/// Properties shared among all parts of one report.
		/// </summary>
		PropertyBag Properties { get; }
	}
}
