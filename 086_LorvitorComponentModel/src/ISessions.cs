using System;
using System.Collections;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    // SessionEventHandler: one copy, in SessionEventHandler.cs (sender, SessionEventArgs), the form its callers raise.

    /// <summary>
    /// Represents an enumerable of sessions
    /// </summary>
    public interface ISessions : IEnumerable<ISession>
    {
        /// <summary>
        /// Event that is raised when a session is removed from the signal.
        /// </summary>
        /// <remarks>Subscribe to this event to be notified when sessions are removed.</remarks>
        event SessionEventHandler SessionRemoved;

        /// <summary>
        /// Gets the number of sessions in the object.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets all the sessions as an array of ISession objects.
        /// </summary>
        ISession[] Items { get; }

        /// <summary>
        /// Indexer retrieves a specific session based on the index.
        /// </summary>
        /// <param name="idx">Zero based index of session.</param>
        /// <returns>An ISession object if index is valid otherwise nulled</returns>
        ISession this[int idx] { get; }

        /// <summary>
        /// Gets the sessio based on its guid.
        /// </summary>
        ISession this[Guid idx] { get; }

        /// <summary>
        /// Gets the global start time spanning all sessions.
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the global stop time spanning all sessions.
        /// </summary>
        DateTime StopTime { get; }

        /// <summary>
        /// Get the session containing the specified time.
        /// </summary>
        ISession FromTime(DateTime time);

        /// <summary>
        /// Get the sessions containing the specified time range.
        /// </summary>
        /// <param name="start">Time when the range begins.</param>
        /// <param name="stop">Time when the range ends.</param>
        /// <param name="greedy">Use sessions that intersect the time range or only those that are totally contained</param>
        /// <returns>An array of sessions, might be zero length.</returns>
        ISession[] FromTimeRange(DateTime start, DateTime stop, bool greedy = false);  
      
        /// <summary>
        /// Get the sessions containined in the specified period
        /// </summary>
        /// <param name="from">Time when the range begins</param>
        /// <param name="to">Time when the range ends</param>
        /// <returns>An array of sessions, might be zero length.</returns>
        ISession[] InPeriod(DateTime from, DateTime to);

        /// <summary>
        /// Get the sessions containined in the specified period
        /// </summary>
        /// <param name="period">The period that represents the range</param>
        /// <returns>An array of sessions, might be zero length.</returns>
        ISession[] InPeriod(Period period);

        /// <summary>
        /// Removes a session from this object.
        /// </summary>
        /// <param name="session">The session, might also be an AutoSession object.</param>
        /// <remarks>When a session is removed the StartTime and StopTime might change.</remarks>
        void Remove(ISession session);

        /// <summary>
        /// Updates the start and stop times.
        /// </summary>
        /// <remarks>All event handlers are assumed to already have been registered.</remarks>
        void Update();

        /// <summary>
        /// Converts the sessions into periods
        /// </summary>
        Periods ToPeriods();
    }
}
