using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines an interatvel time coverage object, which describes the achieved time coverage in an online recording.
    /// </summary>
    public interface ICoveredIntervals : IEnumerable<Interval>
    {
        /// <summary>
        /// Fired when IsTracking changes
        /// </summary>
        event EventHandler TrackingStatusChanged;

        /// <summary>
        /// Fired when CoverageRatio changes
        /// </summary>
        event EventHandler CoverageRatioChanged;

        /// <summary>
        /// Fired when Reset is called, or when a function causes the coverage list to go back to the initial, empty state
        /// </summary>
        event EventHandler CoverageReset;

        /// <summary>
        /// Adds an interval from 'from' to 'to', also connecting any existing adjacent intervals.
        /// </summary>
        /// <param name="from">
        /// A <see cref="DateTime"/>
        /// </param>
        /// <param name="to">
        /// A <see cref="DateTime"/>
        /// </param>
        void AddInterval(DateTime from, DateTime to);

        /// <summary>
        /// Adds the intervals from another ICheckedIntervals object
        /// </summary>
        /// <param name="intervals">
        /// A <see cref="ICoveredIntervals"/>
        /// </param>
        void AddRange(ICoveredIntervals intervals);

        /// <summary>
        /// Returns an identical copy of the current coverage object
        /// </summary>
        /// <returns>
        /// A <see cref="ICoveredIntervals"/>
        /// </returns>
        ICoveredIntervals Clone();

        /// <summary>
        /// Sums the covered time of all contained intervals
        /// </summary>
        TimeSpan CoveredTime { get; }

        /// <summary>
        /// Resets the object to initial state (RecordingStatus.Initiated)
        /// </summary>
        void Reset();

        /// <summary>
        /// Indicates whether the object is tracking change. Use this to enable or disable tracking
        /// </summary>
        bool IsTracking { get; set; }

        /// <summary>
        ///  The ratio of the coverage in percent.
        /// </summary>
        double CoverageRatio { get; }

        /// <summary>
        /// Set once the covered intervals reach the recording's end; the shown contract does not
        /// say what resets it.
        /// </summary>
        bool HasScrolledToEnd { get; }

        /// <summary>
        /// Returns the number of contained intervals
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Get or set the recording start time. Setting this to a new value will cause all data to be reset. Initial value: DateTime.MinValue.
        /// </summary>
        DateTime RecordingStart { get; set; }

        /// <summary>
        /// Get or set the recording stop time. Setting this is the same as calling AddInterval (RecordStart, value). Initial value: DateTime.MinValue
        /// </summary>
        DateTime RecordingStop { get; set; }
    }
}
