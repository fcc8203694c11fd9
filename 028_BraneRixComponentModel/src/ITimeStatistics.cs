using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents statistics about the amount of time an expression is represented
    /// </summary>
	public interface ITimeStatistics
	{
        /// <summary>
        /// Gets the from date/time in which the statistics are applicable.
        /// </summary>
        /// <value>The applicable from time.</value>
        DateTime From { get; }

        /// <summary>
        /// Gets the to date/time in which the statistics are applicable.
        /// </summary>
        /// <value>The applicable to time.</value>
        DateTime To { get; }
        
		/// <summary>
        /// Gets the recording time period between application from and to dates/times.
		/// </summary>
        /// <value>The TimeSpan representing the duration of the application period.</value>
        TimeSpan TotalDuration { get; }

        /// <summary>
        /// Returns the percentage of the number of marker events over the number of other marker events.
        /// </summary>
        /// <param name="whole">Statistics object to compare against.</param>
        /// <returns>The ratio in percentage of this instance to whole.</returns>
        double PercentageOf(ITimeStatistics whole);

        /// <summary>
        /// Gets the periods associated with this instance.
        /// </summary>
        Periods Periods { get; }
	}
}
