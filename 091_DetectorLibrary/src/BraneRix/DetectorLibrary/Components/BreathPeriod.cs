namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// This class represents an event which may have an intensity associated with it. 
    /// </summary>
    /// <remarks>
    /// An example is a breath with an amplitude.
    /// </remarks>
    public class BreathPeriod : Lorvitor.ComponentModel.Period
    {
        private double m_LocationAndShape;
        private double m_PeakAmplitude;

        /// <summary>
        /// Wraps a period with a reference duration and a peak value that are fixed once it is
        /// built.
        /// </summary>
        public BreathPeriod(Lorvitor.ComponentModel.Period period, double referenceDuration, double peakValue) 
            : base(period)
        {
            SetReferenceDuration(referenceDuration);
            SetPeakValue(peakValue);
        }

        /// <summary>
        /// The stored field is named differently from this property but holds the reference
        /// duration given to the constructor.
        /// </summary>
        public double ReferenceDuration
        {
            get
            {
                return m_LocationAndShape;
            }
        }

        private void SetReferenceDuration(double value)
        {
            m_LocationAndShape = value;
        }
        
        public double PeakValue
        {
            get
            {
                return m_PeakAmplitude;
            }
        }

        private void SetPeakValue(double value)
        {
            m_PeakAmplitude = value;
        }
    }
}
