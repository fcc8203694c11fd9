/*
 * Holds the read-only description of a designed FIR filter: sampling rate, band edges, cutoff
 * type, window, attenuation, transition width and taps, all fixed by the constructor. The taps
 * array is kept as given, not copied, and both Numerator and Order read it.
 */
using System;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class FIRFilterSpecs : IFilterSpecs
    {
        private double _samplingRate;
        private double _higherCutoffFreq;
        private double _lowerCutoffFreq;
        private double _attenuationDB;

        private double _transitionBandwidth;
        private FilterCutoffType _cutoffType;
        private WindowType _window;
        private double[] _numerator;

        public FIRFilterSpecs(double samplingFrequency, double lowCutoffFrequency, double highCutoffFrequency,
                              FilterCutoffType type, WindowType window, double attenuation, double transitionBand,
                              double[] filtertaps)
        {
            _attenuationDB = attenuation;
            _transitionBandwidth = transitionBand;
            _samplingRate = samplingFrequency;
            _higherCutoffFreq = highCutoffFrequency;
            _lowerCutoffFreq = lowCutoffFrequency;
            _cutoffType = type;
            _window = window;
            _numerator = filtertaps;
        }

        public double SamplingFrequency => _samplingRate;

        public double HighCutoffFrequency => _higherCutoffFreq;

        public double LowCutoffFrequency => _lowerCutoffFreq;

        /// <summary>
        /// Returns the lower edge, the same value as LowCutoffFrequency.
        /// </summary>
        public double CutoffFrequency => _lowerCutoffFreq;

        /// <summary>
        /// Always 0 for this type.
        /// </summary>
        public double PassbandRipples => 0;

        public double StopBandAttenuation => _attenuationDB;

        public double TransitionBandwidth => _transitionBandwidth;

        public FilterCutoffType CutoffType => _cutoffType;

        public FilterType Type => FilterType.FIR;

        public WindowType Window => _window;

        /// <summary>
        /// Counts the taps, so 31 taps give 31 here rather than 30.
        /// </summary>
        public int Order => _numerator.Length;

        public double[] Numerator => _numerator;

        /// <summary>
        /// Reading this property always throws ArgumentException, so callers holding an
        /// IFilterSpecs should check Type before asking for a denominator.
        /// </summary>
        public double[] Denumerator => throw new ArgumentException("FIR_filter");
    }
}
