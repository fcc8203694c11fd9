/*
 * Holds a Period together with a reference duration and a peak value, both fixed when it is
 * constructed.
 */
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DetectorLibrary.Components
{
    public class BreathPeriod : Period
    {
        private double referenceDuration;
        private double peakValue;

        /// <summary>
        /// The base is built from the given period; the two extra values have private setters, so
        /// they cannot change afterwards.
        /// </summary>
        public BreathPeriod(Period period, double referenceDuration, double peakValue) : base(period)
        {
            ReferenceDuration = referenceDuration;
            PeakValue = peakValue;
        }

        public double ReferenceDuration
        {
            get { return referenceDuration; }
            private set { referenceDuration = value; }
        }

        public double PeakValue
        {
            get { return peakValue; }
            private set { peakValue = value; }
        }
    }
}
