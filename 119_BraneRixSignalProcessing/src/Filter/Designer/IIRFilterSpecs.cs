/*
 * Holds a designed IIR filter's settings and coefficients. Every property except Type reads and
 * writes its own field with no checks or derived values, and Type always reports FilterType.IIR.
 * Nothing in the class fills the values; callers set whatever they need.
 */
using Lorvitor;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class IIRFilterSpecs : IFilterSpecs
    {
        private double m_samplingFrequency;
        private double m_cutoffFrequency;
        private double m_lowCutoffFrequency;
        private double m_highCutoffFrequency;
        private double m_passbandRipples;
        private double m_stopbandAttenuation;
        private double m_transitionBandwidth;
        private WindowType m_window;
        /// <summary>
        /// Numerator and Denumerator keep the array references passed in, so later changes to those
        /// arrays show through the properties.
        /// </summary>
        private double[] m_numerator;
        private double[] m_denominator;
        private int m_order;
        private FilterCutoffType m_cutoffType;
        private double m_timeConstant;

        /// <summary>
        /// Leaves every number at zero, both coefficient arrays null, and Window and CutoffType at
        /// their enum's zero value.
        /// </summary>
        public IIRFilterSpecs()
        {
        }

        public double SamplingFrequency
        {
            get
            {
                return m_samplingFrequency;
            }
            set
            {
                m_samplingFrequency = value;
            }
        }

        /// <summary>
        /// CutoffFrequency has its own field, separate from LowCutoffFrequency and
        /// HighCutoffFrequency, and setting one does not update the others.
        /// </summary>
        public double CutoffFrequency
        {
            get
            {
                return m_cutoffFrequency;
            }
            set
            {
                m_cutoffFrequency = value;
            }
        }

        public double LowCutoffFrequency
        {
            get
            {
                return m_lowCutoffFrequency;
            }
            set
            {
                m_lowCutoffFrequency = value;
            }
        }

        public double HighCutoffFrequency
        {
            get
            {
                return m_highCutoffFrequency;
            }
            set
            {
                m_highCutoffFrequency = value;
            }
        }

        public double PassbandRipples
        {
            get
            {
                return m_passbandRipples;
            }
            set
            {
                m_passbandRipples = value;
            }
        }

        /// <summary>
        /// Stored as given; setting Window does not change it.
        /// </summary>
        public double StopBandAttenuation
        {
            get
            {
                return m_stopbandAttenuation;
            }
            set
            {
                m_stopbandAttenuation = value;
            }
        }

        public double TransitionBandwidth
        {
            get
            {
                return m_transitionBandwidth;
            }
            set
            {
                m_transitionBandwidth = value;
            }
        }

        public WindowType Window
        {
            get
            {
                return m_window;
            }
            set
            {
                m_window = value;
            }
        }

        public double[] Numerator
        {
            get
            {
                return m_numerator;
            }
            set
            {
                m_numerator = value;
            }
        }

        public double[] Denumerator
        {
            get
            {
                return m_denominator;
            }
            set
            {
                m_denominator = value;
            }
        }

        /// <summary>
        /// Order is not checked against the lengths of Numerator or Denumerator.
        /// </summary>
        public int Order
        {
            get
            {
                return m_order;
            }
            set
            {
                m_order = value;
            }
        }

        public FilterCutoffType CutoffType
        {
            get
            {
                return m_cutoffType;
            }
            set
            {
                m_cutoffType = value;
            }
        }

        /// <summary>
        /// Stored only; no other member of this class reads it.
        /// </summary>
        public double TimeConstant
        {
            get
            {
                return m_timeConstant;
            }
            set
            {
                m_timeConstant = value;
            }
        }

        /// <summary>
        /// Fixed value with no setter, so an instance of this class always reports IIR.
        /// </summary>
        public FilterType Type
        {
            get
            {
                return FilterType.IIR;
            }
        }
    }
}
