using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Represents statistics about duration time and intervals
	/// </summary>
	public interface IDurationStatistics
	{
		/// <summary>
		/// Gets the total duration
		/// </summary>
		TimeSpan Total { get; }

		/// <summary>
		/// Gets shortest duration time
		/// </summary>
		TimeSpan Shortest { get; }

		/// <summary>
		/// Gets longest duration
		/// </summary>
		TimeSpan Longest { get; }

		/// <summary>
		/// Gets mean duration time
		/// </summary>
		TimeSpan Mean { get; }

		/// <summary>
		/// Gets median duration time
		/// </summary>
		TimeSpan Median { get; }

		/// <summary>
		/// Gets numbers standard deviation
		/// </summary>
		TimeSpan StandardDeviation { get; }

		/// <summary>
		/// Gets mean time between beginnings of durations (mean time between).
		/// </summary>
		TimeSpan MeanInterval { get; }

		/// <summary>
		/// Gets median interval between beginnings of durations (median time between).
		/// </summary>
		TimeSpan MedianInterval { get; }

		/// <summary>
		/// Gets shortest time between beginnings of durations
		/// </summary>
		TimeSpan ShortestInterval { get; }

		/// <summary>
		/// Gets longest time between beginnings of durations
		/// </summary>
		TimeSpan LongestInterval { get; }

	}
}
