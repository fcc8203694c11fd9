/*
 * Represents one detected event as a time period plus an optional earlier start that widens what
 * is displayed. Two events can be merged into one that covers both periods and keeps the earliest
 * extended start.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class ApneaEvent
    {
        /// <summary>
        /// Optional start earlier than Period.From. When set, Display begins here instead of at
        /// Period.From.
        /// </summary>
        DateTime? extendedFrom;

        Period period;

        public ApneaEvent(ApneaEvent source)
        {
            Period = source.Period;
            extendedFrom = source.extendedFrom;
        }

        public ApneaEvent(Period period, DateTime extendedFrom)
        {
            Period = period;
            this.extendedFrom = extendedFrom;
        }

        public ApneaEvent(Period period)
        {
            Period = period;
        }

        public Period Period
        {
            get { return period; }
            private set { period = value; }
        }

        public Period Display
        {
            get
            {
                if (extendedFrom.HasValue)
                {
                    return new Period(extendedFrom.Value, Period.To);
                }
                return Period;
            }
        }

        /// <summary>
        /// Widens Period to span both events and sets extendedFrom to the earliest extended start,
        /// using the merged From when an event has none. Example: this 10–20 with no extension and
        /// other 15–30 extended from 8 give Period 10–30 with extendedFrom 8. After any Merge,
        /// extendedFrom has a value, so Display starts there.
        /// </summary>
        internal void Merge(ApneaEvent other)
        {
            DateTime from = Period.From < other.Period.From ? Period.From : other.Period.From;
            DateTime to = Period.To > other.Period.To ? Period.To : other.Period.To;
            DateTime thisFrom = extendedFrom.HasValue ? extendedFrom.Value : from;
            DateTime otherFrom = other.extendedFrom.HasValue ? other.extendedFrom.Value : from;

            extendedFrom = thisFrom < otherFrom ? thisFrom : otherFrom;
            Period = new Period(from, to);
        }
    }
}
