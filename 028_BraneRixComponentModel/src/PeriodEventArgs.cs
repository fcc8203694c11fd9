using System;

// General

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides period-event arguments for /events where a period is the only changed item.
    /// </summary>
    public class PeriodEventArgs : EventArgs
    {
        /// <summary>
        /// The reference is stored as given and not copied, so handlers see later changes to the
        /// period.
        /// </summary>
        private Period mod_period;

        /// <summary>
        /// Initializes a Period event-arg class.
        /// </summary>
        /// <param name="period"></param>
        public PeriodEventArgs(Period period)
        {
            this.mod_period = period;
        }

        public Period Period
        {
            get
            {
                return this.mod_period;
            }
        }
    }
}
