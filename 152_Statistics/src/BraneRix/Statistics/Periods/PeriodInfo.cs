/*
 * Holds an enclosing Period and a NamedPeriod. Update replaces both and then raises Updated, but
 * the constructors set them without raising the event.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.Statistics.Periods
{
    public class PeriodInfo
    {
        private NamedPeriod _named;

        private Period _enclosing;

        public event EventHandler Updated;

        public PeriodInfo(Period period, NamedPeriod named)
        {
            Assign(period, named);
        }

        /// <summary>
        /// Both fields start as null.
        /// </summary>
        public PeriodInfo() : this(null, null)
        {
        }

        /// <summary>
        /// Because named defaults to null, calling Update(period) alone also clears Named.
        /// </summary>
        public void Update(Period period, NamedPeriod named=null)
        {
            Assign(period, named);

            if (Updated != null)
            {
                Updated(this, new EventArgs());
            }
        }

        public NamedPeriod Named
        {
            get { return _named; }
        }

        /// <summary>
        /// This overload is chosen by argument type; Assign calls it with a NamedPeriod argument.
        /// </summary>
        private void Update(NamedPeriod value)
        {
            _named = value;
        }

        public Period Enclosing
        {
            get { return _enclosing; }
        }

        private void Update(Period value)
        {
            _enclosing = value;
        }

        private void Assign(Period a, NamedPeriod b)
        {
            // The conditional has type Period, so even a null result picks the Period overload. A
            // non-null argument is stored as a new Period built from it, not as the caller's
            // instance.
            Update(a != null ? new Period(a) : null);
            Update(b);
        }
    }
}
