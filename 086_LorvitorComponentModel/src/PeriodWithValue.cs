using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a specific period with value.
    /// </summary>
    public class PeriodWithValue : Period
    {
        /// <summary>
        /// The value is set once in the constructor and cannot be changed afterwards.
        /// </summary>
        private double _value;

        public PeriodWithValue(DateTime fromTime, DateTime toTime, double value)
            : base(fromTime, toTime)
        {
            _value = value;
        }

        /// <summary>
        /// Gets associated value.
        /// </summary>
        public double Value
        {
            get { return _value; }
        }
    }
}
