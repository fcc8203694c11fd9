/*
 * Holds the outcome of a filter design and helpers for deriving digital coefficients.
 * FIRFilterSpecs is a read-only snapshot filled once through its constructor. IIRFilterSpecs is a
 * settable set of the same values plus a time constant, and both classes report their kind through
 * Type. Utilities maps analog transfer polynomials to digital ones with the bilinear transform,
 * converts low-pass coefficients to high-pass in the analog and digital domains, and reduces two
 * integers by Euclid's algorithm. The two-polynomial BilinearTransformation calls the
 * one-polynomial form for each side and then scales both results by the first digital denominator
 * coefficient.
 */
using System;
using System.Linq;
using BraneRix.SignalProcessing.IPP;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class FIRFilterSpecs : IFilterSpecs
    {
        private double _samplingFrequency;
        private double _highCutoffFrequency;
        private double _lowCutoffFrequency;
        private double _stopbandAttenuation;
        private double _transitionBandwidth;
        private FilterCutoffType _cutoffType;
        private WindowType _window;
        /// <summary>
        /// Kept as the array passed to the constructor, and Numerator returns that same array. Any
        /// change made through Numerator is therefore seen by every later read.
        /// </summary>
        private double [] _filterTaps;

        public FIRFilterSpecs(double samplingFrequency,
                              double lowCutoffFrequency,
                              double highCutoffFrequency,
                              FilterCutoffType type,
                              WindowType window, 
                              double attenuation,
                              double transitionBand,
                              double[] filtertaps)
        {
            _stopbandAttenuation = attenuation;
            _transitionBandwidth = transitionBand;
            _samplingFrequency = samplingFrequency;
            _highCutoffFrequency = highCutoffFrequency;
            _lowCutoffFrequency = lowCutoffFrequency;
            _cutoffType = type;
            _window = window;
            _filterTaps = filtertaps;
        }

        public double SamplingFrequency
        {
            get
            {
                return _samplingFrequency;
            }
        }

        public double HighCutoffFrequency
        {
            get
            {
                return _highCutoffFrequency;
            }
        }

        public double LowCutoffFrequency
        {
            get
            {
                return _lowCutoffFrequency;
            }
        }

        /// <summary>
        /// Returns the low cutoff, the same value the designer's CutoffFrequency aliases.
        /// </summary>
        public double CutoffFrequency
        {
            get
            {
                return _lowCutoffFrequency;
            }
        }

        public double PassbandRipples
        {
            get
            {
                return 0.0;
            }
        }

        public double StopBandAttenuation
        {
            get
            {
                return _stopbandAttenuation;
            }
        }

        public double TransitionBandwidth
        {
            get
            {
                return _transitionBandwidth;
            }
        }

        public FilterCutoffType CutoffType
        {
            get
            {
                return _cutoffType;
            }
        }

        public FilterType Type
        {
            get
            {
                return FilterType.FIR;
            }
        }

        public WindowType Window
        {
            get
            {
                return _window;
            }
        }


        /// <summary>
        /// Counts the taps themselves, so 101 taps report an order of 101.
        /// </summary>
        public int Order
        {
            get
            {
                return _filterTaps.Length;
            }
        }

        public double[] Numerator
        {
            get
            {
                return _filterTaps;
            }
        }

        /// <summary>
        /// Always throws ArgumentException. FIR specs carry coefficients only in Numerator.
        /// </summary>
        public double[] Denumerator
        {
            get
            {
                throw new ArgumentException("FIR Filters have no denumerator coefficients");
            }
        }
    }

    /// <summary>
    /// Every value is a plain auto-property with no checks. Type alone is fixed and always returns
    /// IIR.
    /// </summary>
    public class IIRFilterSpecs : IFilterSpecs
    {
        private FilterCutoffType _cutoffType;
        private WindowType _window;

        public IIRFilterSpecs()
            : base()
        {
        }


        public double SamplingFrequency
        {
            get;  set;
        }

        public double CutoffFrequency
        {
            get;  set;
        }

        public double LowCutoffFrequency
        {
            get;  set;
        }

        public double HighCutoffFrequency
        {
            get;  set;
        }

        public double PassbandRipples
        {
            get;  set;
        }

        public double StopBandAttenuation
        {
            get;  set;
        }

        public double TransitionBandwidth
        {
            get;  set;
        }

        public WindowType Window
        {
            get;  set;
        }

        public double[] Numerator
        {
            get;  set;
        }

        public double[] Denumerator
        {
            get;  set;
        }

        public int Order
        {
            get;  set;
        }

        public FilterCutoffType CutoffType
        {
            get;  set;
        }

        public double TimeConstant
        {
            get;  set;
        }

        public FilterType Type
        {
            get { return FilterType.IIR; }
        }
    }

    public class Utilities
    {
        /// <summary>
        /// Both polynomials must have equal length so that each is multiplied by the same power of
        /// (1 + z^-1). The denominator returned by each single-polynomial call is that shared
        /// power, and it is discarded through temp.
        /// </summary>
        public static void BilinearTransformation(double [] numAnalog,
                                                  double [] denAnalog,
                                                  double samplingrate,
                                                  out 
                                                  double [] numDigital,
                                                  out double [] denDigital)
        {
            if (numAnalog.Length != denAnalog.Length)
                throw new ArgumentException("Dimensions of input coefficients not the same.");

            double [] temp = null;
            BilinearTransformation(numAnalog, samplingrate, out numDigital, out temp);
            BilinearTransformation(denAnalog, samplingrate, out denDigital, out temp);

            // Both arrays are scaled by denDigital[0]. The numerator must go first, because the
            // second call changes denDigital[0] itself.
            BraneRix.SignalProcessing.IPP.Operator.Divide(denDigital[0], ref numDigital);
            BraneRix.SignalProcessing.IPP.Operator.Divide(denDigital[0], ref denDigital);
        }

        /// <summary>
        /// Coefficients run from the highest power of s down, and s is replaced by 2·fs·(1 −
        /// z^-1)/(1 + z^-1). Multiplying through by (1 + z^-1)^(n−1) leaves that power as the
        /// returned denominator. Convolution of coefficient vectors here is polynomial
        /// multiplication.
        /// </summary>
        public static void BilinearTransformation(double [] analogCoeffs,
                                                  double samplingRate,
                                                  out double [] numDigital,
                                                  out double [] denDigital)
        {
            long order = analogCoeffs.Length;
            // A constant needs no substitution: the numerator is the constant itself and the
            // denominator is 1.
            if (order == 1)
            {
                numDigital = new double[1];
                denDigital = new double[1];
                numDigital[0] = analogCoeffs[0];
                denDigital[0] = 1.0;

                return;
            }


            double const2 = 2.0 * samplingRate;

            DoubleVector[] tn1 = new DoubleVector[order];
            DoubleVector[] tn2 = new DoubleVector[order];

            tn1[(int)(order - 1)] = new DoubleVector(1, 1.0);
            tn2[0] = new DoubleVector(1, 1.0);

            DoubleVector num = new DoubleVector(2);
            num[0] = 1; num[1] = -1;

            DoubleVector denum = new DoubleVector(2);
            denum[0] = 1; denum[1] = 1;

            // Builds tn1[i] = (2·fs)^(n−1−i)·(1 − z^-1)^(n−1−i), working backwards from the last
            // entry, which is 1.
            for (long i = order - 2; i >= 0; i--)
            {
                tn1[i] = (DoubleVector)BraneRix.SignalProcessing.IPP.Operator.Multiply(const2, BraneRix.SignalProcessing.IPP.Convolution.Convolute(num, tn1[i + 1]));
            }

            // Builds tn2[i] = (1 + z^-1)^i, starting from tn2[0] = 1.
            for (long i = 1; i < order; i++)
            {
                tn2[i] = (DoubleVector)BraneRix.SignalProcessing.IPP.Convolution.Convolute(denum, tn2[i - 1]);
            }

            for (long i = 0; i < order; i++)
                tn1[i] = (DoubleVector)BraneRix.SignalProcessing.IPP.Convolution.Convolute(tn1[i], tn2[i]);

            Polygon polyNum = new Polygon();
            // Weights each product term by its analog coefficient. For [a, b], meaning a·s + b,
            // the terms are 2fs·a·[1, −1] and b·[1, 1]. The numerator is then [2fs·a + b, b −
            // 2fs·a] and the denominator is [1, 1].
            for (long i = 0; i < order; i++)
                polyNum += analogCoeffs[i] * (Polygon)(double[])tn1[i];

            numDigital = polyNum;
            denDigital = tn2[(int)(order - 1)];
        }

        /// <summary>
        /// Flips the sign of every second coefficient, counting from the last one, which keeps its
        /// sign. [a, b, c] becomes [a, −b, c] and [a, b, c, d] becomes [−a, b, −c, d]. Returns a
        /// new array and throws on empty input.
        /// </summary>
        public static double [] DigitalLpToHp(double [] coefIn)
        {
            if (coefIn.Length <= 0)
                throw new ArgumentException("Input coefficients are zero or less");

            double factor = 1.0;
            double [] coefficients = new double [coefIn.Length];
            for (int i = coefficients.Length - 1; i >= 0; i--)
            {
                coefficients[i] = factor * coefIn[i];
                factor *= -1.0;
            }

            return coefficients;
        }

        /// <summary>
        /// Reverses each coefficient array, multiplies entry i by dCutoffFreq^i, then scales both
        /// by the first output denominator coefficient. For example, with dCutoffFreq 10, denIn [2,
        /// 1] is reversed to [1, 2] and scaled to [1, 20].
        /// </summary>
        public static void AnalogLpToHp(double dCutoffFreq,
                                        double [] numIn,
                                        double [] denIn,
                                        out double [] numOut,
                                        out double [] denOut)
        {

            double factor = dCutoffFreq;
            // Both outputs take the longer input's length, so the shorter one has trailing entries
            // beyond its own coefficients.
            numOut = new double[Math.Max(numIn.Length, denIn.Length)];
            denOut = new double[Math.Max(numIn.Length, denIn.Length)];

            for (long i = 0; i < numIn.Length; i++)
                numOut[i] = numIn[(int)(numIn.Length - 1 - i)];

            for (long i = 0; i < denIn.Length; i++)
                denOut[i] = denIn[(int)(denIn.Length - 1 - i)];

            factor = dCutoffFreq;

            for (long i = 1; i < numIn.Length; i++)
            {
                numOut[i] *= factor;
                factor *= dCutoffFreq;
            }

            factor = dCutoffFreq;
            for (long i = 1; i < denIn.Length; i++)
            {
                denOut[i] *= factor;
                factor *= dCutoffFreq;
            }

            // When the lengths differ, the tail of the shorter output is set to zero from the
            // smaller length onward.
            if (numIn.Length != denIn.Length)
            {
                double [] output = null;

                if (numIn.Length > denIn.Length)
                    output = denOut;
                else
                    output = numOut;

                long minimum = Math.Min(numIn.Length, denIn.Length);
                for (long i = minimum; i < denOut.Length; i++)
                    output[i] = 0;
            }

            // The numerator is divided first, because the next line replaces denOut along with its
            // first entry.
            numOut = BraneRix.SignalProcessing.IPP.Operator.Divide(denOut[0], numOut);
            denOut = BraneRix.SignalProcessing.IPP.Operator.Divide(denOut[0], denOut);
        }



        /// <summary>
        /// Runs Euclid's algorithm and returns the largest integer dividing both values. For (12,
        /// 18): 18 % 12 = 6, then 12 % 6 = 0, giving 6. If one value is 0 the other is returned,
        /// and (0, 0) gives 0.
        /// </summary>
        public static int GetLowestCommonDivider(int value1, int value2)
        {
            int a = Math.Max(value1, value2);
            int b = Math.Min(value1, value2);

            while (b != 0)
            {
                int c = a % b;
                a = b;
                b = c;
            }
            return a;
        }
    }
}
