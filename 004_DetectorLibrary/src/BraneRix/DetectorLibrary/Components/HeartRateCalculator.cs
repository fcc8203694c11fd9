/*
 * Turns samples into heart-rate periods using RTopLocator. Each detected R top gives beats per
 * minute from the time since the previous top, stored as a period between the two tops' times. In
 * Variability mode, each stored value is instead the change from the previous rate. ValueAt
 * discards periods that end before the queried time, so an earlier time asked after a later one
 * may find its period gone.
 */
namespace BraneRix.DetectorLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using ComponentModel;
    using SignalProcessing;

    public class HeartRateCalculator
    {
        private RTopLocator rTopLocator;
        private List<PeriodWithValue> periods;
        private TimeSpan lastOffset;
        private DateTime start;
        private double previousRate;
        private VariabilityTransform transform;

        public HeartRateCalculator(DateTime startTime, double inputSamplingRate, int inputStartIndex, OutputType type)
        {
            start = startTime;
            rTopLocator = new RTopLocator(inputSamplingRate, inputStartIndex, 0.00005);
            periods = new List<PeriodWithValue>();
            rTopLocator.RTopFound += OnRTopFound;
            if (type == OutputType.Variability)
                transform = Difference;
        }

        private delegate double VariabilityTransform(double value);

        private double Difference(double value)
        {
            var val = value - previousRate;
            previousRate = value;
            return val;
        }


        private void OnRTopFound(object sender, RTopEventArgs e)
        {
            // An interval of 0.8 s gives 75, and rates above 250 or below 20 become NaN. The first
            // top is measured from offset zero. In Variability mode a NaN rate becomes
            // previousRate, which makes the next difference NaN too.
            var val = 60 / (e.Offset - lastOffset).TotalSeconds;
            if (val > 250 || val < 20)
                val = double.NaN;
            if (transform != null)
                val = transform(val);
            periods.Add(new PeriodWithValue(start + lastOffset, start + e.Offset, val));
            lastOffset = e.Offset;
        }

        public void Process(double[] samples)
        {
            rTopLocator.Process(samples);
        }

        /// <summary>
        /// Returns NaN before the first remaining period or when no periods remain; a period's To
        /// is exclusive.
        /// </summary>
        public double ValueAt(DateTime date)
        {
            var value = double.NaN;
            while (periods.Count > 0)
            {
                if (date < periods[0].From)
                    break;
                if (date < periods[0].To)
                {
                    value = periods[0].Value;
                    break;
                }
                periods.RemoveAt(0);
            }
            return value;
        }

        public enum OutputType
        {
            Rate = 0,
            Variability = 1
        }
    }
}
