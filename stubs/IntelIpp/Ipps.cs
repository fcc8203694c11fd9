// Stand-in for Intel IPP (ipps): managed replacement of 160_SignalProcessingIpp's wrappers over the
// native library, same names and members as the callers use, computed in managed code.
using System;
using System.Numerics;

namespace SignalProcessingIpp
{
    public enum WindowType
    {
        Bartlett,
        Blackman,
        Hamming,
        Hanning,
        Rectangular,
        Kaiser
    }

    internal static class Guard
    {
        internal static T NullGuard<T>(this T o) where T : class => o ?? throw new ArgumentNullException();
    }

    public static class Conversion
    {
        public static double[] Convert(float[] source)
        {
            source.NullGuard();
            var d = new double[source.Length];
            for (int i = 0; i < d.Length; i++) d[i] = source[i];
            return d;
        }

        public static float[] Convert(double[] source)
        {
            source.NullGuard();
            var d = new float[source.Length];
            for (int i = 0; i < d.Length; i++) d[i] = (float)source[i];
            return d;
        }

        public static double[] Magnitude(double[] real, double[] imaginary) => Map(real, imaginary, (r, i) => Math.Sqrt(r * r + i * i));

        public static double[] Phase(double[] real, double[] imaginary) => Map(real, imaginary, (r, i) => Math.Atan2(i, r));

        public static double[] Power(double[] real, double[] imaginary) => Map(real, imaginary, (r, i) => r * r + i * i);

        private static double[] Map(double[] real, double[] imaginary, Func<double, double, double> f)
        {
            real.NullGuard();
            imaginary.NullGuard();
            var d = new double[real.Length];
            for (int k = 0; k < d.Length; k++) d[k] = f(real[k], imaginary[k]);
            return d;
        }
    }

    public static class Operator
    {
        public static void Set(double newValue, ref double[] source)
        {
            source.NullGuard();
            for (int i = 0; i < source.Length; i++) source[i] = newValue;
        }

        public static double[] Add(double[] source1, double[] source2) => Map2(source1, source2, (a, b) => a + b);

        public static double[] Add(double value, double[] source) => Map(source, x => x + value);

        /// <summary>As ippsSub: source2 minus source1.</summary>
        public static double[] Subtract(double[] source1, double[] source2) => Map2(source1, source2, (a, b) => b - a);

        /// <summary>As ippsSubC: source minus value.</summary>
        public static double[] Subtract(double value, double[] source) => Map(source, x => x - value);

        public static double[] Multiply(double[] source1, double[] source2) => Map2(source1, source2, (a, b) => a * b);

        public static double[] Multiply(double value, double[] source) => Map(source, x => x * value);

        /// <summary>As ippsDiv: source2 divided by source1.</summary>
        public static double[] Divide(double[] source1, double[] source2) => Map2(source1, source2, (a, b) => b / a);

        /// <summary>As ippsDivC: source divided by value.</summary>
        public static double[] Divide(double value, double[] source) => Map(source, x => x / value);

        /// <summary>
        /// ippsDivC and ippsDivC_I return an error status for a zero divisor. Here, both this
        /// overload and the one returning a new array divide by a zero value anyway, giving
        /// infinities or NaN.
        /// </summary>
        public static void Divide(double value, ref double[] source)
        {
            source.NullGuard();
            for (int i = 0; i < source.Length; i++) source[i] /= value;
        }

        public static double[] Absolute(double[] source) => Map(source, Math.Abs);

        public static double[] SquareRoot(double[] source) => Map(source, Math.Sqrt);

        public static double[] Exp(double[] source) => Map(source, Math.Exp);

        public static double[] Log(double[] source) => Map(source, Math.Log);

        private static double[] Map(double[] source, Func<double, double> f)
        {
            source.NullGuard();
            var d = new double[source.Length];
            for (int i = 0; i < d.Length; i++) d[i] = f(source[i]);
            return d;
        }

        private static double[] Map2(double[] source1, double[] source2, Func<double, double, double> f)
        {
            source1.NullGuard();
            source2.NullGuard();
            var d = new double[source1.Length];
            for (int i = 0; i < d.Length; i++) d[i] = f(source1[i], source2[i]);
            return d;
        }
    }

    public static class Convolution
    {
        public static double[] Convolute(double[] src1, double[] src2)
        {
            return Conv(src1, src2, new double[src1.Length + src2.Length - 1]).ToArray();
        }

        public static Span<double> Conv(this Span<double> src1, Span<double> src2, Span<double> result)
        {
            int n = src1.Length + src2.Length - 1;
            for (int k = 0; k < n; k++) result[k] = 0.0;
            for (int i = 0; i < src1.Length; i++)
                for (int j = 0; j < src2.Length; j++)
                    result[i + j] += src1[i] * src2[j];
            return result;
        }
    }

    public class Correlation
    {
        /// <summary>
        /// As ippsCrossCorrNorm without normalisation: dst[n] = sum over i of src1[i] * src2[i + n + lag],
        /// for src1.Length + src2.Length - 1 lags starting at lag.
        /// </summary>
        public static double[] CrossCorrelation(double[] src1, double[] src2, int lag)
        {
            src1.NullGuard();
            src2.NullGuard();
            var dst = new double[src1.Length + src2.Length - 1];
            for (int n = 0; n < dst.Length; n++)
            {
                double sum = 0.0;
                for (int i = 0; i < src1.Length; i++)
                {
                    int j = i + n + lag;
                    if (j >= 0 && j < src2.Length) sum += src1[i] * src2[j];
                }
                dst[n] = sum;
            }
            return dst;
        }
    }

    public class Statistics
    {
        public static double Sum(double[] source)
        {
            source.NullGuard();
            double s = 0.0;
            foreach (var x in source) s += x;
            return s;
        }

        public static double Min(double[] source)
        {
            if (source.NullGuard().Length == 0) throw new Exception("IPPS error -8");
            double m = source[0];
            foreach (var x in source) if (x < m) m = x;
            return m;
        }

        public static double Max(double[] source)
        {
            if (source.NullGuard().Length == 0) throw new Exception("IPPS error -8");
            double m = source[0];
            foreach (var x in source) if (x > m) m = x;
            return m;
        }

        public static (double, int, double, int) MinMaxIndex(double[] source, int sourceLength)
        {
            source.NullGuard();
            if (sourceLength < 1) throw new Exception("IPPS error -6");
            double min = 0, max = 0;
            int minIndex = 0, maxIndex = 0;
            for (int i = 0; i < sourceLength; i++)
            {
                if (i == 0 || source[i] < min) { min = source[i]; minIndex = i; }
                if (i == 0 || source[i] > max) { max = source[i]; maxIndex = i; }
            }
            return (min, minIndex, max, maxIndex);
        }

        public static double Mean(double[] source)
        {
            if (source.NullGuard().Length == 0) throw new Exception("IPPS error -8");
            return Sum(source) / source.Length;
        }

        public static double StandardDeviation(double[] source) => StandardDeviation(source.NullGuard().AsSpan());

        /// <summary>Sample standard deviation (divides by n - 1), as ippsStdDev.</summary>
        public static double StandardDeviation(in Span<double> source)
        {
            if (source.Length < 2) throw new Exception("IPPS error -6");
            double mean = 0.0;
            foreach (var x in source) mean += x;
            mean /= source.Length;
            double ss = 0.0;
            foreach (var x in source) ss += (x - mean) * (x - mean);
            return Math.Sqrt(ss / (source.Length - 1));
        }

        public static double DotProduct(in Span<double> source1, in Span<double> source2)
        {
            double d = 0.0;
            for (int i = 0; i < source1.Length; i++) d += source1[i] * source2[i];
            return d;
        }
    }

    /// <summary>Windows as ippsWin*: multiply the source by the window of its length.</summary>
    public static class Window
    {
        public static double[] Hamming(double[] source) => Apply(source, (n, N) => 0.54 - 0.46 * Math.Cos(2 * Math.PI * n / (N - 1)));

        public static double[] Hanning(double[] source) => Apply(source, (n, N) => 0.5 - 0.5 * Math.Cos(2 * Math.PI * n / (N - 1)));

        public static double[] Bartlett(double[] source) => Apply(source, (n, N) => 1.0 - Math.Abs(2.0 * n / (N - 1) - 1.0));

        /// <summary>ippsWinBlackman with alpha -0.16 (the classic Blackman window).</summary>
        public static double[] Blackman(double[] source)
        {
            double alpha = -0.16f;
            return Apply(source, (n, N) => (alpha + 1) / 2 - 0.5 * Math.Cos(2 * Math.PI * n / (N - 1)) - alpha / 2 * Math.Cos(4 * Math.PI * n / (N - 1)));
        }

        /// <summary>ippsWinKaiser with alpha 1.</summary>
        public static double[] Kaiser(double[] source) => Apply(source, (n, N) => KaiserValue(n, N, 1.0));

        internal static double KaiserValue(int n, int N, double alpha)
        {
            double r = 2.0 * n / (N - 1) - 1.0;
            return BesselI0(alpha * (N - 1) / 2.0 * Math.Sqrt(Math.Max(0.0, 1 - r * r))) / BesselI0(alpha * (N - 1) / 2.0);
        }

        internal static double Value(WindowType type, int n, int N)
        {
            if (N == 1) return 1.0;
            switch (type)
            {
                case WindowType.Bartlett: return 1.0 - Math.Abs(2.0 * n / (N - 1) - 1.0);
                case WindowType.Blackman: return 0.42 - 0.5 * Math.Cos(2 * Math.PI * n / (N - 1)) + 0.08 * Math.Cos(4 * Math.PI * n / (N - 1));
                case WindowType.Hamming: return 0.54 - 0.46 * Math.Cos(2 * Math.PI * n / (N - 1));
                case WindowType.Hanning: return 0.5 - 0.5 * Math.Cos(2 * Math.PI * n / (N - 1));
                case WindowType.Kaiser: return KaiserValue(n, N, 1.0);
                default: return 1.0;
            }
        }

        private static double BesselI0(double x)
        {
            double sum = 1.0, term = 1.0;
            for (int k = 1; k < 50; k++)
            {
                term *= (x / (2 * k)) * (x / (2 * k));
                sum += term;
                if (term < 1e-16 * sum) break;
            }
            return sum;
        }

        /// <summary>
        /// IPP's window functions reject a length below 3 with a size error. Here, a length of 1
        /// leaves the source as it is, a length of 2 is computed, and an empty source gives an
        /// empty result.
        /// </summary>
        private static double[] Apply(double[] source, Func<int, int, double> w)
        {
            source.NullGuard();
            int N = source.Length;
            var d = new double[N];
            for (int n = 0; n < N; n++) d[n] = source[n] * (N == 1 ? 1.0 : w(n, N));
            return d;
        }
    }

    public static class Sampling
    {
        /// <summary>As ippsSampleDown: keeps every factor-th sample starting at phase; phase carries on.</summary>
        public static double[] DownSample(double[] samples, int factor, ref int phase)
        {
            samples.NullGuard();
            if (factor < 1 || phase < 0 || phase >= factor) throw new Exception("IPPS error -7");
            var kept = new System.Collections.Generic.List<double>();
            int i = phase;
            for (; i < samples.Length; i += factor) kept.Add(samples[i]);
            phase = i - samples.Length;
            return kept.ToArray();
        }
    }

    public static class MedianFilter
    {
        /// <summary>
        /// As ippsFilterMedian: each output is the median of the maskSize samples ending at it,
        /// inputBuffer giving the maskSize - 1 samples before the input (zeros when null);
        /// outputBuffer gets the last maskSize - 1 samples for the next call.
        /// </summary>
        public static double[] Filter(double[] input, int maskSize, double[] inputBuffer, out double[] outputBuffer)
        {
            input.NullGuard();
            // IPP lowers an even mask size by one, with a warning, before filtering. Here an even
            // mask is used as given, and the median taken is the upper of the two middle values.
            int d = maskSize - 1;
            var ext = new double[d + input.Length];
            if (inputBuffer != null) Array.Copy(inputBuffer, 0, ext, 0, Math.Min(d, inputBuffer.Length));
            Array.Copy(input, 0, ext, d, input.Length);
            var result = new double[input.Length];
            var window = new double[maskSize];
            for (int i = 0; i < input.Length; i++)
            {
                Array.Copy(ext, i, window, 0, maskSize);
                Array.Sort(window);
                result[i] = window[maskSize / 2];
            }
            outputBuffer = new double[d];
            Array.Copy(ext, ext.Length - d, outputBuffer, 0, d);
            return result;
        }
    }
}
