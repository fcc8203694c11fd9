/*
 * Designs FIR filter coefficients by the window method. The designer holds a sampling rate, lower
 * and upper cutoffs, a window type and a degree. Create divides the cutoffs by the sampling rate
 * and passes them to SignalProcessingIpp.FIRFilterDesigner for the chosen cutoff type. Degree and
 * a transition width are linked through a per-window factor: setting Degree recomputes the
 * transition, and setting Window recomputes the degree from the kept transition. FilterSpecs
 * packages the last coefficients from Create with the current settings and throws until Create has
 * stored some. The static LowPass, HighPass, BandPass and BandStop helpers configure a fresh
 * designer in a fixed order and wrap the result in an FIRFilter.
 */
using Lorvitor;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Filter.Designer;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class FIRWindowFilterDesigner : IFilterDesigner
    {
        /// <summary>
        /// Coefficients from the last Create call. They stay null until then, and FilterSpecs
        /// checks for that before building a result.
        /// </summary>
        private DoubleVector m_coefs;
        private WindowType m_window;
        private FilterCutoffType m_filterType;
        private double m_lowCutoff;
        private double m_highCutoff;
        /// <summary>
        /// Transition width in the units of the sampling rate. UpdateTransitionFromDegree derives
        /// it from the degree and the window factor, and UpdateDegreeFromTransition turns it back
        /// into a degree.
        /// </summary>
        private double m_transition;
        private double m_samplingRate;
        private int m_degree;

        public FIRWindowFilterDesigner(double samplingRate)
        {
            // A zero or negative rate is rejected here because every later normalization divides
            // by it.
            if (samplingRate <= 0)
                throw new System.ArgumentException(Lorvitor.xyz.cg(Localization.gs.go));

            m_samplingRate = samplingRate;
            m_coefs = null;
            m_window = WindowType.Hanning;
            // The upper cutoff starts at zero and the lower cutoff at a quarter of the sampling
            // rate, so at a rate of 1000 the lower cutoff starts at 250.
            m_highCutoff = 0*m_samplingRate;
            m_lowCutoff = (0.25) * m_samplingRate;
            m_degree = 100;
            m_filterType = FilterCutoffType.LowPass;

            // This needs the window and degree set above. With Hanning and degree 100 at a rate of
            // 1000, the transition becomes 1000 * 3.11 / 100 = 31.1.
            UpdateTransitionFromDegree();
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

                // Keeps the current transition width and picks the degree that gives it with the
                // new window. Going from Hanning at degree 100 (normalized transition 0.0311) to
                // Blackman gives ceil(5.565 / 0.0311) = 179. This degree does not pass through the
                // range check in the Degree setter.
                UpdateDegreeFromTransition();
            }
        }

        public double StopbandAttenuation
        {
            get
            {
                // Looked up from the window alone; the degree and cutoffs do not change it.
                return GetStopBandAttenuation(m_window);
            }
        }

        public FilterCutoffType Type
        {
            get
            {
                return m_filterType;
            }
            set
            {
                m_filterType = value;
            }
        }

        /// <summary>
        /// Same value as LowerFrequency. The low-pass and high-pass cases use only this one cutoff.
        /// </summary>
        public double CutoffFrequency
        {
            get
            {
                return LowerFrequency;
            }
            set
            {
                LowerFrequency = value;
            }
        }

        public double LowerFrequency
        {
            get
            {
                return m_lowCutoff;
            }
            set
            {
                m_lowCutoff = value;
            }
        }

        public double UpperFrequency
        {
            get
            {
                return m_highCutoff;
            }
            set
            {
                m_highCutoff = value;
            }
        }

        public int Degree
        {
            get
            {
                return m_degree;
            }
            set
            {
                // Accepts 3 to 10000. Any other value throws and leaves the degree and transition
                // unchanged.
                if (value <= 2 || value > 10000)
                    throw new System.ArgumentException(Lorvitor.xyz.cg(Localization.gs.gp));

                m_degree = value;

                // The transition follows the new degree under the current window, which is why the
                // static helpers set Degree after Window.
                UpdateTransitionFromDegree();
            }
        }

        public IFilterSpecs Create()
        {
            // A cutoff type other than the four handled here leaves m_coefs as it was. FilterSpecs
            // then returns the previous design, or throws if there was none.
            switch (m_filterType)
            {
                case FilterCutoffType.LowPass:
                    {
                        // Cutoffs are passed as fractions of the sampling rate; for example, 250
                        // at a rate of 1000 becomes 0.25.
                        var normalizedLowCutoff = m_lowCutoff / m_samplingRate;
                        // The window is cast by its numeric value into the library's window enum,
                        // so the two enums must keep matching values.
                        m_coefs = (DoubleVector)SignalProcessingIpp.FIRFilterDesigner.LowPassFilter(normalizedLowCutoff, m_degree, (SignalProcessingIpp.WindowType)m_window);
                        break;
                    }
                case FilterCutoffType.HighPass:
                    {
                        var normalizedLowCutoff = m_lowCutoff / m_samplingRate;
                        // High-pass uses the lower cutoff field as its single cutoff, which is the
                        // field CutoffFrequency sets.
                        m_coefs = (DoubleVector)SignalProcessingIpp.FIRFilterDesigner.HighPassFilter(normalizedLowCutoff, m_degree, (SignalProcessingIpp.WindowType)m_window);
                        break;
                    }
                case FilterCutoffType.BandPass:
                    {
                        var normalizedLowCutoff = m_lowCutoff / m_samplingRate;
                        var normalizedHighCutoff = m_highCutoff / m_samplingRate;
                        m_coefs = (DoubleVector)SignalProcessingIpp.FIRFilterDesigner.BandPassFilter(normalizedLowCutoff, normalizedHighCutoff, m_degree, (SignalProcessingIpp.WindowType)m_window);
                        break;
                    }
                case FilterCutoffType.BandStop:
                    {
                        var normalizedLowCutoff = m_lowCutoff / m_samplingRate;
                        var normalizedHighCutoff = m_highCutoff / m_samplingRate;
                        m_coefs = (DoubleVector)SignalProcessingIpp.FIRFilterDesigner.BandStopFilter(normalizedLowCutoff, normalizedHighCutoff, m_degree, (SignalProcessingIpp.WindowType)m_window);
                        break;
                    }
            }

            // Returns a fresh spec object built from the coefficients just stored.
            return FilterSpecs;
        }

        public IFilterSpecs FilterSpecs
        {
            get
            {
                if (m_coefs == null)
                    throw new System.InvalidOperationException(Lorvitor.xyz.cg(Localization.gs.gq));

                // Each access builds a new FIRFilterSpecs from the current fields. Settings
                // changed after Create therefore appear here alongside the older coefficients.
                return new FIRFilterSpecs(m_samplingRate, m_lowCutoff, m_highCutoff, m_filterType, m_window, StopbandAttenuation, m_transition,
                    (double[])m_coefs);
            }
        }

        public static IFilter LowPass(double samplingRate, double freq, WindowType window, int degree)
        {
            var designer = new FIRWindowFilterDesigner(samplingRate);
            designer.CutoffFrequency = freq;
            // Window is set before Degree, so the requested degree replaces the one the Window
            // setter recomputes. Type only selects the branch taken in Create.
            designer.Window = window;
            designer.Degree = degree;
            designer.Type = FilterCutoffType.LowPass;
            return new FIRFilter(designer.Create());
        }

        public static IFilter HighPass(double samplingRate, double freq, WindowType window, int degree)
        {
            var designer = new FIRWindowFilterDesigner(samplingRate);
            designer.CutoffFrequency = freq;
            designer.Window = window;
            designer.Degree = degree;
            designer.Type = FilterCutoffType.HighPass;
            return new FIRFilter(designer.Create());
        }

        public static IFilter BandPass(double samplingRate, double lowFreq, double highFreq, WindowType window, int degree)
        {
            var designer = new FIRWindowFilterDesigner(samplingRate);
            designer.LowerFrequency = lowFreq;
            designer.UpperFrequency = highFreq;
            designer.Window = window;
            designer.Degree = degree;
            designer.Type = FilterCutoffType.BandPass;
            return new FIRFilter(designer.Create());
        }

        public static IFilter BandStop(double samplingRate, double lowFreq, double highFreq, WindowType window, int degree)
        {
            var designer = new FIRWindowFilterDesigner(samplingRate);
            designer.LowerFrequency = lowFreq;
            designer.UpperFrequency = highFreq;
            designer.Window = window;
            designer.Degree = degree;
            designer.Type = FilterCutoffType.BandStop;
            return new FIRFilter(designer.Create());
        }

        /// <summary>
        /// Normalizes the transition by the sampling rate and rounds the window factor divided by
        /// it up to the next integer. For a window without a case here, such as Kaiser, the degree
        /// stays as it was.
        /// </summary>
        private void UpdateDegreeFromTransition()
        {
            var transition = m_transition / m_samplingRate;
            switch (m_window)
            {
                case WindowType.Rectangular:
                    m_degree = (int)System.Math.Ceiling(0.92 / transition);
                    break;
                case WindowType.Hanning:
                    m_degree = (int)System.Math.Ceiling(3.11 / transition);
                    break;
                case WindowType.Hamming:
                    m_degree = (int)System.Math.Ceiling(3.32 / transition);
                    break;
                case WindowType.Blackman:
                    m_degree = (int)System.Math.Ceiling(5.565 / transition);
                    break;
                case WindowType.Bartlett:
                    m_degree = (int)System.Math.Ceiling(5.1 / transition);
                    break;
            }
        }

        /// <summary>
        /// Transition = sampling rate times the window factor divided by the degree. Windows
        /// without a case here keep the previous transition.
        /// </summary>
        private void UpdateTransitionFromDegree()
        {
            switch (m_window)
            {
                case WindowType.Rectangular:
                    m_transition = m_samplingRate * (0.92 / m_degree);
                    break;
                case WindowType.Hanning:
                    m_transition = m_samplingRate * (3.11 / m_degree);
                    break;
                case WindowType.Hamming:
                    m_transition = m_samplingRate * (3.32 / m_degree);
                    break;
                case WindowType.Blackman:
                    m_transition = m_samplingRate * (5.565 / m_degree);
                    break;
                case WindowType.Bartlett:
                    m_transition = m_samplingRate * (5.1 / m_degree);
                    break;
            }
        }

        private static double GetStopBandAttenuation(WindowType window)
        {
            // This starting value is returned for any window not listed below.
            double stopBandAttenuation = 20.9;
            switch (window)
            {
                case WindowType.Rectangular:
                    stopBandAttenuation = 20.9;
                    break;
                case WindowType.Bartlett:
                    stopBandAttenuation = 25.0;
                    break;
                case WindowType.Blackman:
                    stopBandAttenuation = 75.3;
                    break;
                case WindowType.Hamming:
                    stopBandAttenuation = 54.5;
                    break;
                case WindowType.Hanning:
                    stopBandAttenuation = 43.9;
                    break;
                case WindowType.Kaiser:
                    stopBandAttenuation = 25.0;
                    break;
            }
            return stopBandAttenuation;
        }
    }
}
