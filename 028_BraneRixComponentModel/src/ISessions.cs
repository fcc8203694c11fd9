using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The sessions of one signal, indexed in time order with gaps left out.
    /// </summary>
    public interface ISessions
    {
        /// <summary>
        /// Gets the number of sessions in the collection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the collection of sessions
        /// </summary>
        ISession[] Items { get; }

        /// <summary>
        /// Gets the session at the given index. This indexing is in sequential order with gaps removed.
        /// </summary>
        ISession this[int idx] { get; }

        /// <summary>
        /// Gets the start time of the recording
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the stop time of the recording
        /// </summary>
        DateTime StopTime { get; }


        /// <summary>
        /// Returns the session that contains the given time or null if there is no corresponding session.
        /// This is equal to calls to IsoloatedPeriod.IsWithin and offsets index value.
        /// </summary>
        /// <param name="time">The time</param>
        /// <returns>The session containing time, or <b>null</b> if the given time is outside the recording.</returns>
        ISession FromTime(DateTime time);

        /// <summary>
        /// Returns all sessions that contain any part of the given time range
        /// </summary>
        /// <param name="start">The start time of the time range</param>
        /// <param name="stop">The stop time of the time range</param>
        /// <param name="greedy">True to catch all the sessions that touch [start, stop], false to catch only those are fully contained within [start, stop]</param>
        /// <returns>The sessions within the time range</returns>
        ISession[] FromTimeRange(DateTime start, DateTime stop, bool greedy = false);


        /// <summary>Return all sessions within the indicated period (except an empty session on the exact from or to positions).</summary>
        /// <remarks>If there are no sessions this is equal to creating a Periods object and calling Periods.Insert(from, to).</remarks>
        /// <param name="from">The time when the period starts.</param>
        /// <param name="to">The time when the period ends.</param>
        /// <returns>The sessions within the from/to time range</returns>
        ISession[] InPeriod(DateTime from, DateTime to);

        /// <summary>Return all sessions overlapping or being inside when given a period as an argument.</summary>
        /// <param name="period">The time when the period starts.</param>
        /// <returns>The sessions within the range of the given aperiod</returns>
        ISession[] InPeriod(Period period);

        /// <summary>Remove a particular session from the recording.</summary>
        /// <remarks>If the session isn't part of the recording nothing will happen.</remarks>
        /// <param name="session">The session to be removed.</param>
        void Remove(ISession session);

        /// <summary>Update the collection so that all sessions a correctly sorted and start times reflect current recording start time.</summary>
        void Update();

        /// <summary>Generates a list of Period objects that more concisely represents the sessions in this signal.</summary>
        /// <returns>Periods</returns>
        Periods ToPeriods();
    }
}
