/*
 * A Period that also carries a double, which only the constructor sets.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class PeriodWithValue : Period
    {
        public PeriodWithValue(DateTime fromTime, DateTime toTime, double value)
            : base(fromTime, toTime)
        {
            Value = value;
        }

        public double Value { get; private set; }
    }
}
