using System;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    /// <summary>
    /// Manages the duration of breaths assessed in an analysis session.
    /// </summary>
    public class BreathManager
    {
        private DataPeriods<BreathPeriod> _BreathDuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="BreathManager"/> class.
        /// </summary>
        public BreathManager()
        {
            _BreathDuration = new DataPeriods<BreathPeriod>();
        }

        /// <summary>
        /// Adds a breath period.
        /// </summary>
        public void AddBreathDuration(BreathPeriod period)
        {
            _BreathDuration.Add(period);
        }

        public DataPeriods<BreathPeriod> Breaths
        {
            get
            {
                return _BreathDuration;
            }
        }

        /// <summary>
        /// Gets the breath reference duration at a given period.
        /// </summary>
        /// <param name="period">The period to examine.</param>
        /// <returns>The reference duration of the first breath matching the period, or 0 if none matches.</returns>
        public double BreathDurationAt(Period period)
        {
            // Returns 0 when no breath matches.
            int index = _BreathDuration.FindFirstMatchingIndex(period);

            // The index is range-checked because a negative or out-of-range result means no match.
            return ((index >= 0) && (index < _BreathDuration.Count)) ? _BreathDuration[index].ReferenceDuration : 0.0;
        }
    }
}
