/*
 * Designs digital Butterworth IIR filters, either from edge frequencies and an attenuation or from
 * an explicit order. On the instance path, the constructor stores four settings without checking
 * them. Create validates them while computing the order, builds and stores the coefficients
 * through the static methods, and FilterSpecs packages them as IIRFilterSpecs. The static path
 * starts from a normalised analog prototype, converts it to high-pass when asked, and maps it to a
 * digital numerator and denominator with Utilities.BilinearTransformation. FilterSpecs reads
 * Denumerator.Length, so Create must run before it.
 */
using System;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class ButterworthFilterDesigner : IFilterDesigner
    {
        private double _cutoffFreq;
        private double _stopbandFreq;
        private double _samplingRate;
        private double _attenuationDb;
        /// <summary>
        /// Both coefficient arrays stay null until Create fills them.
        /// </summary>
        private double[] _numerator;
        private double[] _denumerator;

        /// <summary>
        /// Only stores the values; the range checks run in CalculateButterworthOrder when Create is
        /// called.
        /// </summary>
        public ButterworthFilterDesigner(double cutoffFreq, double stopbandFreq, double samplingRate, double attenuationDb)
        {
            CutOffFrequency = cutoffFreq;
            StopBandFrequency = stopbandFreq;
            SamplingRate = samplingRate;
            AttenuationDB = attenuationDb;
        }

        public double CutOffFrequency
        {
            get { return _cutoffFreq; }
            set { _cutoffFreq = value; }
        }

        public double StopBandFrequency
        {
            get { return _stopbandFreq; }
            set { _stopbandFreq = value; }
        }

        public double SamplingRate
        {
            get { return _samplingRate; }
            set { _samplingRate = value; }
        }

        public double AttenuationDB
        {
            get { return _attenuationDb; }
            set { _attenuationDb = value; }
        }

        public double[] Numerator => _numerator;

        private void SetNumerator(double[] val)
        {
            _numerator = val;
        }

        public double[] Denumerator => _denumerator;

        private void SetDenumerator(double[] val)
        {
            _denumerator = val;
        }

        /// <summary>
        /// Replaces any earlier coefficients on each call and returns a fresh IIRFilterSpecs built
        /// from them.
        /// </summary>
        public IFilterSpecs Create()
        {
            CalculateButterworthCoefficients(CutOffFrequency, StopBandFrequency, SamplingRate, AttenuationDB,
                                             out var num, out var denun);
            SetNumerator(num);
            SetDenumerator(denun);
            return FilterSpecs;
        }

        public IFilterSpecs FilterSpecs
        {
            get
            {
                // A new object is built on each read and shares the coefficient arrays rather than
                // copying them. Order is the denominator length minus one, so 7 coefficients give
                // order 6.
                IFilterSpecs filter = new IIRFilterSpecs()
                    {
                        Numerator = Numerator,
                        Denumerator = Denumerator,
                        Order = Denumerator.Length - 1,
                        StopBandAttenuation = AttenuationDB,
                        CutoffFrequency = CutOffFrequency,
                        SamplingFrequency = SamplingRate,
                        TimeConstant = 1
                    };
                return filter;
            }
        }

        public static int CalculateButterworthOrder(double cutoffFreq, double stopbandFreq, double samplingRate,
                                                    double attenuationDb)
        {
            if (samplingRate <= 0)
            {
                throw new ArgumentException("SamplingRateShouldBePositive");
            }
            // Both edges are later normalised by the Nyquist frequency, so each must lie strictly
            // between 0 and samplingRate / 2.
            var nyquist = samplingRate / 2.0;

            if (cutoffFreq <= 0 || cutoffFreq >= nyquist)
            {
                throw new ArgumentException("CutoffFrequecyRange");
            }
            if (stopbandFreq <= 0 || stopbandFreq >= nyquist)
            {
                throw new ArgumentException("StopbandFrequecyRange");
            }
            if (attenuationDb <= 0)
            {
                throw new ArgumentException("AttenuationShoulbePositive");
            }
            var omegaFactor = 0.0;
            var omegaCutoff = cutoffFreq / nyquist;
            var omegaStopband = stopbandFreq / nyquist;
            // Low-pass is chosen when the cutoff lies below the stopband edge. The prewarped
            // tangent grows with frequency, and either branch puts the larger one on top, so
            // omegaFactor is at least 1.
            var isLowPass = omegaCutoff < omegaStopband;
            if (isLowPass)
            {
                var tanWprew = Math.Tan((Math.PI * omegaCutoff) / 2.0);
                var tanWp = Math.Tan((Math.PI * omegaStopband) / 2.0);
                omegaFactor = tanWp / tanWprew;
            }
            else
            {
                var tanWprew = Math.Tan((Math.PI * omegaCutoff) / 2.0);
                var tanWp = Math.Tan((Math.PI * omegaStopband) / 2.0);
                omegaFactor = tanWprew / tanWp;
            }
            omegaFactor = Math.Abs(omegaFactor);
            var db = Math.Pow(10, 0.1 * Math.Abs(attenuationDb)) - 1;
            // The passband edge is fixed at 3 dB, so dp is 10^0.3 - 1, about 0.995.
            var dp = Math.Pow(10, 0.1 * Math.Abs(3.0)) - 1;
            var db1 = Math.Log10(db / dp);
            var dp1 = 2 * Math.Log10(omegaFactor);
            // Example: fs 1000, cutoff 100, stopband 200, 40 dB gives tangents 0.325 and 0.727 and
            // a ratio of 2.236. log10(9999 / 0.995) is about 4.00, divided by 2·log10(2.236) ≈
            // 0.699 this gives 5.72, which rounds up to order 6.
            return (int) Math.Ceiling(db1 / dp1);
        }

        /// <summary>
        /// Places order poles evenly at angles between π/2 and 3π/2 on a circle of radius
        /// 2π·cutoff, so every pole lies in the left half-plane. It then multiplies the factors and
        /// scales the result. Order 1 gives angle π and pole -wc, so the product is [1, wc] and the
        /// coefficients are [1/wc, 1].
        /// </summary>
        public static void CalculateButterworthAnalogLpCoefficients(
            double cutoffFrequencyHz,
            int order,
            out double[] coeffs
            )
        {
            //http://www.gdsp.univ-mlv.fr/Eusipco_book/chapter/01_TrifaFilters.pdf
            if (cutoffFrequencyHz <= 0)
            {
                throw new ArgumentException("CutoffFrequencyShouldBePositive");
            }
            if (order <= 0)
            {
                throw new ArgumentException("InvalidFilterOrder");
            }
            var wc = cutoffFrequencyHz * 2 * Math.PI;

            ComplexPolygon tot;
            var p = new Complex[order];
            for (var k = 0; k < order; k++)
            {
                var imrealCoeff = Math.PI / 2.0 + (2.0 * k + 1) * Math.PI / (2 * order);
                // Holds minus the pole, so each factor [1, p] below is (s - pole).
                p[k] = new Complex(-wc * Math.Cos(imrealCoeff), -wc * Math.Sin(imrealCoeff));
            }
            tot = new ComplexPolygon(1, 1.0);
            var tmp = new ComplexPolygon(2, 1.0);
            for (var k = 0; k < order; k++)
            {
                tmp[1] = p[k];
                tot *= tmp;
            }
            //normalization
            coeffs = new double[tot.Length];
            // Only real parts are kept, and each one is divided by the real part of the last
            // coefficient; that divisor is re-read on every pass but never changes.
            for (var i = 0; i < tot.Length; i++)
            {
                var normm = tot[tot.Length - 1].Real;
                coeffs[i] = tot[i].Real / normm;
            }
        }


        /// <summary>
        /// Builds the normalised Butterworth polynomial with the recurrence c[i] =
        /// c[i-1]·cos((i-1)δ) / sin(iδ), where δ = π / (2·order) and both ends are 1. Order 2 gives
        /// [1, 1.414, 1], and order 3 gives [1, 2, 2, 1].
        /// </summary>
        public static void CalculateButterworthNormalizedCoefficients(
            int order,
            out double[] coeffs
            )
        {
            if (order <= 0)
                throw new ArgumentException("filter order must be positive");

            coeffs = new double[order + 1];
            coeffs[0] = coeffs[order] = 1;
            var step = 0.0;
            var delta = Math.PI / (2 * order);
            // Only the first half is computed, up to k = ceil((order + 1) / 2), and each value is
            // mirrored to index order - i; order 3 gives k = 2, so a single computed value fills
            // both middle slots.
            var k = (int) Math.Ceiling((order + 1) / 2.0);
            for (var i = 1; i < k; i++)
            {
                var calcCoeff = (coeffs[i - 1] * Math.Cos(step)) / Math.Sin(step + delta);
                coeffs[i] = calcCoeff;
                coeffs[order - i] = calcCoeff;
                step = step + delta;
            }
        }

        public static void CalculateButterworthCoefficients(
            int order,
            double cutoffFreq,
            bool isLowPass,
            double samplingRate,
            out double[] numerator,
            out double[] denominator
            )
        {
            // dt = samplingRate / (2π·cutoff) scales the normalised prototype to the cutoff in the
            // bilinear step; e.g. 1000 Hz with a 100 Hz cutoff gives about 1.59. The order is
            // checked only inside CalculateButterworthNormalizedCoefficients, which throws when it
            // is 0 or less.
            var dt = samplingRate / (2.0 * Math.PI * cutoffFreq);

            if (isLowPass)
            {
                CalculateButterworthNormalizedCoefficients(order, out var anCoeffs);
                Utilities.BilinearTransformation(anCoeffs, dt, out denominator, out numerator);
            }
            else
            {
                CalculateButterworthNormalizedCoefficients(order, out var anCoeffs);

                // The high-pass branch first converts the prototype, with numerator {1.0}, through
                // Utilities.AnalogLpToHp and then maps both the resulting numerator and
                // denominator.
                Utilities.AnalogLpToHp(1.0, new[] {1.0}, anCoeffs, out var anCoeffsHp, out var anCoeffsHpDn);

                Utilities.BilinearTransformation(anCoeffsHp, anCoeffsHpDn, dt, out numerator, out denominator);
            }
        }

        public static void CalculateButterworthCoefficients(double cutoffFreq, double stopbandFreq,
                                                            double samplingRate, double attenuationDb,
                                                            out double[] numerator, out double[] denominator)
        {
            // CalculateButterworthOrder validates the edges and attenuation, and low-pass is
            // chosen by the same cutoff < stopband rule that the order calculation uses.
            var filterOrder = CalculateButterworthOrder(cutoffFreq, stopbandFreq, samplingRate, attenuationDb);
            var isLowPass = cutoffFreq < stopbandFreq;
            CalculateButterworthCoefficients(filterOrder, cutoffFreq, isLowPass, samplingRate, out numerator, out denominator);
        }

        public static IFilter CreateLFFilter(int order, double cutoff, double samplingRate)
        {
            // Designs through the isLowPass = false branch, so the prototype passes through
            // AnalogLpToHp before the bilinear step.
            CalculateButterworthCoefficients(order, cutoff, false, samplingRate, out var numerator,
                                             out var denumerator);
            IFilter filter = new IIRFilter(numerator, denumerator);
            return filter;
        }

        public static IFilter CreateHFFilter(int order, double cutoff, double samplingRate)
        {
            // Designs through the isLowPass = true branch, which feeds the prototype straight to
            // the bilinear step.
            CalculateButterworthCoefficients(order, cutoff, true, samplingRate, out var numerator, out var denumerator);
            IFilter filter = new IIRFilter(numerator, denumerator);
            return filter;
        }
    }
}
