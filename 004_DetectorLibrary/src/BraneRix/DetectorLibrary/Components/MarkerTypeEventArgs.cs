using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Arguments for MarkerFound type of events.
    /// </summary>
    public class MarkerTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are set only in the constructor and exposed read-only.
        /// </summary>
        private Period period;
        private MarkerType type;

        /// <summary>
        /// Initializes a new instance of the MarkerTypeEventArgs class.
        /// </summary>
        /// <param name="period">Period.</param>
        /// <param name="type">Type.</param>
        public MarkerTypeEventArgs(Period period, MarkerType type)
        {
            this.period = period;
            this.type = type;
        }

        /// <summary>
        /// Gets the period.
        /// </summary>
        public Period Period
        {
            get
            {
                return this.period;
            }
        }

        /// <summary>
        /// Gets the marker type.
        /// </summary>
        public MarkerType Type
        {
            get
            {
                return this.type;
            }
        }
    }
}
