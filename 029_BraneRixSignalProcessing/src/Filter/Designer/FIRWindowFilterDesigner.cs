/*
 * Turns a cutoff type, one or two cutoff frequencies in the same units as the sampling rate, a
 * window, and either a degree or a transition width into FIR taps. Degree and transition width are
 * tied to each other through one constant per window. Setting Degree recomputes the width, while
 * setting TransitionWidth or Window recomputes the degree, so whichever of these is set last
 * decides the design. Create divides the frequencies by the sampling rate, asks the IPP designer
 * for the chosen response, keeps the taps, and returns FilterSpecs, which pairs the current
 * settings with those taps. The static LowPass, HighPass, BandPass and BandStop helpers fill a
 * designer through an object initializer, call Create and wrap the result in an FIRFilter.
 */
using System;
using System.Linq;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class FIRWindowFilterDesigner :
        IFilterDesigner
    {
        /// <summary>
        /// Taps produced by the last Create. The field is null until then, and FilterSpecs throws
        /// while it is null.
        /// </summary>
        private DoubleVector _taps = null;
        private BraneRix.SignalProcessing.Windowing.WindowType _window;
        private FilterCutoffType _filterType;
        private double _lowerFrequency;
        private double _upperFrequency;
        private double _transition;
        private double _samplingRate;
        /// <summary>
        /// Degree handed to the IPP designer. UpdateFilterDegree and UpdateTransitionWidth keep it
        /// consistent with _transition.
        /// </summary>
        private int _filterDegree;

        /// <summary>
        /// Uses a sampling rate of 1.0, so every frequency given to such a designer is a fraction
        /// of the sampling rate. For example, a cutoff of 0.1 is one tenth of the rate.
        /// </summary>
        public FIRWindowFilterDesigner() : this(1.0)
        {
        }

        public FIRWindowFilterDesigner(double samplingRate)
        {
            // A zero or negative rate would break the divisions by _samplingRate in Create and
            // UpdateFilterDegree, so it is rejected before anything is stored.
            if (samplingRate <= 0)
                throw new ArgumentException("Sampling Rate must be greater than 0.0.");

            _samplingRate = samplingRate;

            _taps = null;
            _window = WindowType.Hanning;
            // Default settings: upper frequency at zero, lower frequency at a quarter of the rate,
            // degree 100, Hanning window and low-pass.
            _upperFrequency = 0.0 * _samplingRate;
            _lowerFrequency = 0.25 * _samplingRate;
            _filterDegree = 100;
            _filterType = FilterCutoffType.LowPass;

            // Derives the starting transition width from the default degree. At a rate of 1000,
            // Hanning gives 1000 * 3.11 / 100 = 31.1.
            UpdateTransitionWidth();
        }

        public BraneRix.SignalProcessing.Windowing.WindowType Window
        {
            get
            {
                return _window;
            }
            set
            {
                _window = value;

                // Keeps the current transition width and recomputes the degree for the new window,
                // which overwrites any Degree set earlier. To keep a specific degree, set Degree
                // after Window.
                UpdateFilterDegree();
            }
        }

        private double PassbandRipples
        {
            get
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Looked up from the fixed per-window table in GetStopBandAttenuation. It does not change
        /// with degree, frequencies or sampling rate.
        /// </summary>
        public double StopbandAttenuation
        {
            get
            {
                return GetStopBandAttenuation(_window);
            }
        }

        public FilterCutoffType Type
        {
            get
            {
                return _filterType;
            }
            set
            {
                _filterType = value;
            }
        }

        /// <summary>
        /// Alias of LowerFrequency. Low-pass and high-pass designs read only the lower frequency.
        /// </summary>
        public double CutoffFrequency
        {
            get
            {
                return (this.LowerFrequency);
            }
            set
            {
                this.LowerFrequency = value;
            }
        }

        public double LowerFrequency
        {
            get
            {
                return _lowerFrequency;
            }
            set
            {
                _lowerFrequency = value;
            }
        }

        /// <summary>
        /// Read only by the band-pass and band-stop cases of Create, together with LowerFrequency.
        /// The constructor leaves it at 0.
        /// </summary>
        public double UpperFrequency
        {
            get
            {
                return _upperFrequency;
            }
            set
            {
                _upperFrequency = value;
            }
        }

        /// <summary>
        /// Reading returns the width derived from the last Degree if Degree was set after this
        /// property. Setting derives a new degree from the width.
        /// </summary>
        public double TransitionWidth
        {
            get
            {
                return _transition;
            }
            set
            {
                _transition = value;
                UpdateFilterDegree();
            }
        }

        public int Degree
        {
            get
            {
                return (_filterDegree);
            }
            set
            {
                // Values of 2 or less and values above 10000 throw, so 3 is the smallest degree
                // accepted here.
                if (value <= 2 || value > 10000)
                    throw new ArgumentException("The allowd filter degree is from 2-10000.");

                _filterDegree = value;
                // Recomputes the transition width so that it matches the new degree for the
                // current window.
                UpdateTransitionWidth();
            }
        }

        public IFilterSpecs Create()
        {
            // Each case divides its frequencies by the sampling rate before calling IPP, so 100 at
            // a rate of 1000 becomes 0.1. The window is cast by its numeric value into the IPP
            // designer's WindowType, so the two enums must keep matching values.
            switch (_filterType)
            {
                case FilterCutoffType.LowPass:
                    double lpFreq = _lowerFrequency / _samplingRate;
                    _taps = BraneRix.SignalProcessing.IPP.FIRFilterDesigner.LowPassFilter(lpFreq, _filterDegree, (BraneRix.SignalProcessing.IPP.FIRFilterDesigner.WindowType)_window, true);
                    break;
                case FilterCutoffType.HighPass:
                    double hpFreq = _lowerFrequency / _samplingRate;
                    _taps = BraneRix.SignalProcessing.IPP.FIRFilterDesigner.HighPassFilter(hpFreq, _filterDegree, (BraneRix.SignalProcessing.IPP.FIRFilterDesigner.WindowType)_window, true);
                    break;
                case FilterCutoffType.BandPass:
                    double bpl = _lowerFrequency / _samplingRate;
                    double bpu = _upperFrequency / _samplingRate;
                    _taps = BraneRix.SignalProcessing.IPP.FIRFilterDesigner.BandPassFilter(bpl, bpu, _filterDegree, (BraneRix.SignalProcessing.IPP.FIRFilterDesigner.WindowType)_window, true);
                    break;
                case FilterCutoffType.BandStop:
                    double bsl = _lowerFrequency / _samplingRate;
                    double bsu = _upperFrequency / _samplingRate;
                    _taps = BraneRix.SignalProcessing.IPP.FIRFilterDesigner.BandStopFilter(bsl, bsu, _filterDegree, (BraneRix.SignalProcessing.IPP.FIRFilterDesigner.WindowType)_window, true);
                    break;
                // Any other cutoff type leaves _taps as it was. FilterSpecs then returns the
                // previous taps, or throws if there are none.
                default:
                    break;
            }
            return this.FilterSpecs;
        }

        /// <summary>
        /// Builds a new specs object on every read from the current fields plus the taps of the
        /// last Create. If settings change after Create, the next read pairs the new settings with
        /// the old taps.
        /// </summary>
        public IFilterSpecs FilterSpecs
        {
            get
            {
                if (_taps == null)
                    throw new System.InvalidOperationException("Filter has not been created");
                
                return new FIRFilterSpecs(_samplingRate, _lowerFrequency, _upperFrequency, _filterType, _window, StopbandAttenuation, _transition, _taps);
            }
        }

        /// <summary>
        /// The initializer order matters here. Window first recomputes the degree from the default
        /// transition width, then Degree overwrites it and recomputes the width, so the given
        /// degree is the one designed.
        /// </summary>
        public static IFilter LowPass(double samplingRate, double freq, WindowType window, int degree)
        {
            FIRWindowFilterDesigner lowPass = new FIRWindowFilterDesigner(samplingRate) { CutoffFrequency = freq,
                                                                                          Window = window,
                                                                                          Degree = degree,
                                                                                          Type = FilterCutoffType.LowPass };
            return new FIRFilter(lowPass.Create());
        }

        /// <summary>
        /// Same as the overload above, but with a sampling rate of 1.0, so freq is a fraction of
        /// the sampling rate.
        /// </summary>
        public static IFilter LowPass(double freq, WindowType window, int degree)
        {
            FIRWindowFilterDesigner lowPass = new FIRWindowFilterDesigner() { CutoffFrequency = freq,
                                                                              Window = window,
                                                                              Degree = degree,
                                                                              Type = FilterCutoffType.LowPass };
            return new FIRFilter(lowPass.Create());
        }

        /// <summary>
        /// Window is assigned before TransitionWidth, so the degree comes from the given width. For
        /// example, Hamming with width 0.1 gives Ceiling(3.32 / 0.1) = 34.
        /// </summary>
        public static IFilter LowPass(double freq, double transitionWidth, WindowType window)
        {
            FIRWindowFilterDesigner lowPass = new FIRWindowFilterDesigner() { CutoffFrequency = freq,
                                                                              Window = window,
                                                                              Type = FilterCutoffType.LowPass,
                                                                              TransitionWidth = transitionWidth };
            return new FIRFilter(lowPass.Create());
        }

        /// <summary>
        /// Built the same way as the matching LowPass overload; only the cutoff type passed to
        /// Create differs.
        /// </summary>
        public static IFilter HighPass(double samplingRate, double freq, WindowType window, int degree)
        {
            FIRWindowFilterDesigner lowPass = new FIRWindowFilterDesigner(samplingRate) { CutoffFrequency = freq,
                                                                                          Window = window,
                                                                                          Degree = degree,
                                                                                          Type = FilterCutoffType.HighPass };
            return new FIRFilter(lowPass.Create());
        }

        public static IFilter HighPass(double freq, WindowType window, int degree)
        {
            FIRWindowFilterDesigner lowPass = new FIRWindowFilterDesigner() { CutoffFrequency = freq,
                                                                              Window = window,
                                                                              Degree = degree,
                                                                              Type = FilterCutoffType.HighPass };
            return new FIRFilter(lowPass.Create());
        }

        public static IFilter HighPass(double freq, double transitionWidth, WindowType window)
        {
            FIRWindowFilterDesigner lowPass = new FIRWindowFilterDesigner() { CutoffFrequency = freq,
                                                                              Window = window,
                                                                              TransitionWidth = transitionWidth,
                                                                              Type = FilterCutoffType.HighPass };
            return new FIRFilter(lowPass.Create());
        }

        /// <summary>
        /// Both band edges are given in the units of samplingRate and are divided by it in Create.
        /// </summary>
        public static IFilter BandPass(double samplingRate, double lowFreq, double highFreq, WindowType window, int degree)
        {
            FIRWindowFilterDesigner bandPass = new FIRWindowFilterDesigner(samplingRate) { LowerFrequency = lowFreq,
                                                                                           UpperFrequency = highFreq,
                                                                                           Window = window,
                                                                                           Degree = degree,
                                                                                           Type = FilterCutoffType.BandPass };
            return new FIRFilter(bandPass.Create());
        }

        public static IFilter BandPass(double lowFreq, double highFreq, WindowType window, int degree)
        {
            FIRWindowFilterDesigner bandPass = new FIRWindowFilterDesigner() { LowerFrequency = lowFreq,
                                                                               UpperFrequency = highFreq,
                                                                               Window = window,
                                                                               Degree = degree,
                                                                               Type = FilterCutoffType.BandPass };
            return new FIRFilter(bandPass.Create());
        }

        /// <summary>
        /// With the rate at 1.0, the edges and the width are fractions of the sampling rate. The
        /// degree follows from transitionWidth because it is assigned after Window.
        /// </summary>
        public static IFilter BandPass(double lowFreq, double highFreq, double transitionWidth, WindowType window)
        {
            FIRWindowFilterDesigner bandPass = new FIRWindowFilterDesigner() { LowerFrequency = lowFreq,
                                                                               UpperFrequency = highFreq,
                                                                               Window = window,
                                                                               TransitionWidth = transitionWidth,
                                                                               Type = FilterCutoffType.BandPass };
            return new FIRFilter(bandPass.Create());
        }

        /// <summary>
        /// Same construction as BandPass, except that Create asks the IPP designer for a band-stop
        /// response.
        /// </summary>
        public static IFilter BandStop(double samplingRate, double lowFreq, double highFreq, WindowType window, int degree)
        {
            FIRWindowFilterDesigner bandStop = new FIRWindowFilterDesigner(samplingRate) { LowerFrequency = lowFreq,
                                                                                           UpperFrequency = highFreq,
                                                                                           Window = window,
                                                                                           Degree = degree,
                                                                                           Type = FilterCutoffType.BandStop };
            return new FIRFilter(bandStop.Create());
        }

        public static IFilter BandStop(double lowFreq, double highFreq, WindowType window, int degree)
        {
            FIRWindowFilterDesigner bandStop = new FIRWindowFilterDesigner() { LowerFrequency = lowFreq,
                                                                               UpperFrequency = highFreq,
                                                                               Window = window,
                                                                               Degree = degree,
                                                                               Type = FilterCutoffType.BandStop };
            return new FIRFilter(bandStop.Create());
        }

        public static IFilter BandStop(double lowFreq, double highFreq, double transitionWidth, WindowType window)
        {
            FIRWindowFilterDesigner bandStop = new FIRWindowFilterDesigner() { LowerFrequency = lowFreq,
                                                                               UpperFrequency = highFreq,
                                                                               Window = window,
                                                                               TransitionWidth = transitionWidth,
                                                                               Type = FilterCutoffType.BandStop };
            return new FIRFilter(bandStop.Create());
        }

        /// <summary>
        /// Inverse of UpdateTransitionWidth: degree = Ceiling(constant / (transition / rate)). For
        /// example, Blackman with a width of 50 at a rate of 1000 gives 0.05 and Ceiling(5.565 /
        /// 0.05) = 112. Kaiser and unlisted windows fall to default and keep the old degree. The
        /// result is written to the field directly, so it does not pass through the Degree setter's
        /// range check.
        /// </summary>
        private void UpdateFilterDegree()
        {
            double normalizedTW = _transition / _samplingRate;

            switch (_window)
            {
                case WindowType.Rectangular:
                    _filterDegree = (int)(Math.Ceiling((0.92 / normalizedTW)));
                    break;
                case WindowType.Hanning:
                    _filterDegree = (int)(Math.Ceiling((3.11 / normalizedTW)));
                    break;
                case WindowType.Hamming:
                    _filterDegree = (int)(Math.Ceiling((3.32 / normalizedTW)));
                    break;
                case WindowType.Blackman:
                    _filterDegree = (int)(Math.Ceiling((5.565 / normalizedTW)));
                    break;
                case WindowType.Bartlett:
                    _filterDegree = (int)(Math.Ceiling((5.1 / normalizedTW)));
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Computes transition = rate * constant / degree, using the same constants as
        /// UpdateFilterDegree. Kaiser and unlisted windows keep the previous width.
        /// </summary>
        private void UpdateTransitionWidth()
        {
            switch (_window)
            {
                case WindowType.Rectangular:
                    _transition = _samplingRate * ((0.92 / _filterDegree));
                    break;
                case WindowType.Hanning:
                    _transition = _samplingRate * ((3.11 / _filterDegree));
                    break;
                case WindowType.Hamming:
                    _transition = _samplingRate * ((3.32 / _filterDegree));
                    break;
                case WindowType.Blackman:
                    _transition = _samplingRate * ((5.565 / _filterDegree));
                    break;
                case WindowType.Bartlett:
                    _transition = _samplingRate * ((5.1 / _filterDegree));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns one fixed value per window. Rectangular and any unlisted window fall back to
        /// 20.9, and Bartlett and Kaiser share 25.0.
        /// </summary>
        private static double GetStopBandAttenuation(WindowType _window)
        {
            double stopBandAtt = 20.9;

            switch (_window)
            {
                case WindowType.Bartlett:
                    stopBandAtt = 25.0;
                    break;
                case WindowType.Blackman:
                    stopBandAtt = 75.3;
                    break;
                case WindowType.Hamming:
                    stopBandAtt = 54.5;
                    break;
                case WindowType.Hanning:
                    stopBandAtt = 43.9;
                    break;
                case WindowType.Kaiser:
                    stopBandAtt = 25.0;
                    break;
                case WindowType.Rectangular:
                default:
                    stopBandAtt = 20.9;
                    break;
            }

            return stopBandAtt;
        }
    }
}
