using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks
{
	/// <summary>
	/// The bout parameter.
	/// </summary>
	public class BoutParameter : WorkspaceParameter
	{
		#region Public Enums

		#region BoutStatisitc

		/// <summary>
		/// The bout statisitc.
		/// </summary>
		public enum BoutStatisitc
		{
			/// <summary>
			/// The count.
			/// </summary>
			Count,
			/// <summary>
			/// The average duration.
			/// </summary>
			AverageDuration,
			/// <summary>
			/// The median duration.
			/// </summary>
			MedianDuration,
			/// <summary>
			/// The minimum duration.
			/// </summary>
			MinimumDuration,
			/// <summary>
			/// The maximum duration.
			/// </summary>
			MaximumDuration,
			/// <summary>
			/// The sd duration.
			/// </summary>
			SDDuration
		}

		#endregion

		#endregion

		#region Private Fields

		/// <summary>
		/// The group.
		/// </summary>
		private BoutGroup _group;
		/// <summary>
		/// The statistic.
		/// </summary>
		private BoutStatisitc _statistic;

		#endregion

		#region Constructors

		#region BoutParameter()

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BoutParameter"/> class.
		/// </summary>
		/// <param name="group">
		/// The group.
		/// </param>
		/// <param name="stat">
		/// The stat.
		/// </param>
		public BoutParameter(BoutGroup group, BoutStatisitc stat) : base()
		{
			// The group must not be null, because its name is read at once to build the label.
			_group = group;
			_statistic = stat;

			// Label and name are built the same way, the group name then a separator then the
			// statistic label, so two groups with the same name give parameters with the same
			// name.
			Label = group.Name + StringTable.tz(2104461293) + GetStatisticLabel();
			Name = group.Name + StringTable.tz(2104461293) + GetStatisticLabel();
			CategoryLabel = StringTable.tz(2104461287);
		}

		#endregion

		#endregion

		#region Private Methods

		#region GetStatisticLabel

		/// <summary>
		/// Gets the label of the statistic.
		/// </summary>
		private string GetStatisticLabel()
		{
			string label;

			// An unknown enum value keeps the empty label instead of throwing an error.
			label = string.Empty;
			switch (_statistic)
			{
			case BoutStatisitc.Count:
				label = StringTable.tz(2104461197);
				break;
			case BoutStatisitc.AverageDuration:
				label = StringTable.tz(2104461185);
				break;
			case BoutStatisitc.MedianDuration:
				label = StringTable.tz(2104461207);
				break;
			case BoutStatisitc.MinimumDuration:
				label = StringTable.tz(2104461226);
				break;
			case BoutStatisitc.MaximumDuration:
				label = StringTable.tz(2104461240);
				break;
			case BoutStatisitc.SDDuration:
				label = StringTable.tz(2104461134);
				break;
			}

			return label;
		}

		#endregion

		#endregion

		#region Public Methods

		#region GetValue

		/// <summary>
		/// The get value.
		/// </summary>
		/// <param name="workspace">
		/// The workspace.
		/// </param>
		/// <returns>
		/// The value of the statistic, durations in minutes.
		/// </returns>
		public override object GetValue(IWorkspace workspace)
		{
			PeriodStatistics statistics;
			// Every statistic is read from the loosely merged marker statistics for the group's
			// expression.
			statistics = workspace.Statistics.Active.InAnalysis.Markers[_group.Expression].Merged.Periods;
			switch (_statistic)
			{
			case BoutStatisitc.Count:
				return statistics.Count;
			// Durations are converted to minutes, so a mean of 90 seconds is returned as 1.5.
			case BoutStatisitc.AverageDuration:
				return statistics.AverageDuration.TotalMinutes;
			case BoutStatisitc.MedianDuration:
				return statistics.MedianDuration.TotalMinutes;
			case BoutStatisitc.MinimumDuration:
				return statistics.ShortestDuration.TotalMinutes;
			case BoutStatisitc.MaximumDuration:
				return statistics.LongestDuration.TotalMinutes;
			case BoutStatisitc.SDDuration:
				return statistics.StandardDevOfDurations.TotalMinutes;
			// An unknown statistic gives null instead of a value.
			default:
				return null;
			}
		}

		#endregion

		#endregion
	}
}
