/*
 * Represents a detected event as a time period plus an optional earlier start, _extendedFrom,
 * which affects only Display. Display stretches the period back to that start when one is set.
 * Merge widens the period to cover another instance and keeps the earlier of the two display
 * starts.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class Apnea2
    {
        private Period _period;
        private Nullable<DateTime> _extendedFrom;

        public Apnea2(Apnea2 source)
            : this(source.Period)
        {
            _extendedFrom = source._extendedFrom;
        }

        public Apnea2(Period period, DateTime extendedFrom)
            : this(period)
        {
            _extendedFrom = extendedFrom;
        }

        public Apnea2(Period period)
        {
            SetPeriod(period);
        }

        public Period Period
        {
            get
            {
                return _period;
            }
        }

        private void SetPeriod(Period value)
        {
            _period = value;
        }

        public Period Display
        {
            get
            {
                if (_extendedFrom.HasValue)
                {
                    return new Period(_extendedFrom.Value, Period.To);
                }
                return Period;
            }
        }

        /// <summary>
        /// After a merge, _extendedFrom is always set, because a side without one counts as the
        /// merged From. For example, two unextended events of 10:00–10:05 and 10:03–10:08 give a
        /// period of 10:00–10:08 with a display start of 10:00, so Display still equals Period.
        /// </summary>
        internal void Merge(Apnea2 other)
        {
            var from = Period.From < other.Period.From ? Period.From : other.Period.From;
            var to = Period.To > other.Period.To ? Period.To : other.Period.To;
            var etL = _extendedFrom.HasValue ? _extendedFrom.Value : from;
            var etR = other._extendedFrom.HasValue ? other._extendedFrom.Value : from;
            _extendedFrom = etL < etR ? etL : etR;
            SetPeriod(new Period(from, to));
        }
    }
}
