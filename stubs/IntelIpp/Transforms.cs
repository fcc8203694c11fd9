// Stand-in for Intel IPP (ipps): managed replacement of 160_SignalProcessingIpp's FFT, DFT, FIR and
// IIR wrappers over the native library, same names and members as the callers use.
using System;

namespace SignalProcessingIpp
{
    public static class FFT
    {
        /// <summary>IPP's scaling flags; None and IppsTransformScaled are the names called.</summary>
        public enum IppsTransfromFlag
        {
            DivideForwardByN = 1,
            DivideInverseByN = 2,
            DivideForwAndInvWithSquareRootN = 4,
            NoScaling = 8,
            None = NoScaling,
            IppsTransformScaled = DivideForwardByN
        }

        public enum IppsTransformHint
        {
            ippAlgHintNone = 0,
            None = 0
        }

        /// <summary>Forward FFT of 2^order points of a real input; gives the real and imaginary parts.</summary>
        public static (double[] realResult, double[] imaginaryResult) Calculate(double[] realInput, int order, IppsTransfromFlag flag)
        {
            if (realInput == null) throw new ArgumentNullException();
            int n = 1 << order;
            var re = new double[n];
            var im = new double[n];
            Array.Copy(realInput, re, Math.Min(n, realInput.Length));
            Fourier.Forward(re, im, flag);
            var outRe = new double[realInput.Length];
            var outIm = new double[realInput.Length];
            Array.Copy(re, outRe, Math.Min(n, outRe.Length));
            Array.Copy(im, outIm, Math.Min(n, outIm.Length));
            return (outRe, outIm);
        }
    }

    public static class DFT
    {
        public class IppsDFTSpec_C_64f
        {
            public bool Valid => Pointer != IntPtr.Zero;

            internal IntPtr Pointer { get; set; } = IntPtr.Zero;

            internal int Length { get; set; }

            internal FFT.IppsTransfromFlag Flag { get; set; }
        }

        /// <summary>The spec and buffer come back through ref, as the callers pass them.</summary>
        public static void Init(int length, FFT.IppsTransfromFlag flag, FFT.IppsTransformHint hint, ref IppsDFTSpec_C_64f spec, ref byte[] buffer)
        {
            if (length < 1) throw new Exception("IPPS error -6");
            buffer = new byte[0];
            // IPP allocates a real spec and work buffer here. This stub only stores the length and
            // flag, sets a non-zero placeholder pointer so that Valid reports true, and hands back
            // an empty buffer.
            spec = new IppsDFTSpec_C_64f { Pointer = new IntPtr(1), Length = length, Flag = flag };
        }

        public static void Forward(double[] re, double[] im, double[] dstRe, double[] dstIm, IppsDFTSpec_C_64f spec, byte[] buffer)
        {
            if (re == null || im == null || dstRe == null || dstIm == null) throw new ArgumentNullException();
            var r = new double[spec.Length];
            var i = new double[spec.Length];
            Array.Copy(re, r, spec.Length);
            Array.Copy(im, i, spec.Length);
            Fourier.Forward(r, i, spec.Flag);
            Array.Copy(r, dstRe, spec.Length);
            Array.Copy(i, dstIm, spec.Length);
        }

        public static void Free(IppsDFTSpec_C_64f spec)
        {
        }
    }

    internal static class Fourier
    {
        /// <summary>In-place forward transform (radix 2 when the length is a power of two, else direct), scaled as the flag says.</summary>
        internal static void Forward(double[] re, double[] im, FFT.IppsTransfromFlag flag)
        {
            int n = re.Length;
            if (n > 0 && (n & (n - 1)) == 0)
                Radix2(re, im);
            else
                Direct(re, im);

            double scale = flag == FFT.IppsTransfromFlag.DivideForwardByN ? 1.0 / n
                : flag == FFT.IppsTransfromFlag.DivideForwAndInvWithSquareRootN ? 1.0 / Math.Sqrt(n)
                : 1.0;
            if (scale != 1.0)
                for (int k = 0; k < n; k++)
                {
                    re[k] *= scale;
                    im[k] *= scale;
                }
        }

        private static void Direct(double[] re, double[] im)
        {
            int n = re.Length;
            var r = new double[n];
            var i = new double[n];
            for (int k = 0; k < n; k++)
                for (int t = 0; t < n; t++)
                {
                    double a = -2 * Math.PI * ((long)k * t % n) / n;
                    r[k] += re[t] * Math.Cos(a) - im[t] * Math.Sin(a);
                    i[k] += re[t] * Math.Sin(a) + im[t] * Math.Cos(a);
                }
            Array.Copy(r, re, n);
            Array.Copy(i, im, n);
        }

        private static void Radix2(double[] re, double[] im)
        {
            int n = re.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1) j ^= bit;
                j ^= bit;
                if (i < j)
                {
                    (re[i], re[j]) = (re[j], re[i]);
                    (im[i], im[j]) = (im[j], im[i]);
                }
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                double a = -2 * Math.PI / len;
                double wr = Math.Cos(a), wi = Math.Sin(a);
                for (int i = 0; i < n; i += len)
                {
                    double cr = 1.0, ci = 0.0;
                    for (int k = 0; k < len / 2; k++)
                    {
                        int p = i + k, q = i + k + len / 2;
                        double tr = re[q] * cr - im[q] * ci;
                        double ti = re[q] * ci + im[q] * cr;
                        re[q] = re[p] - tr;
                        im[q] = im[p] - ti;
                        re[p] += tr;
                        im[p] += ti;
                        double ncr = cr * wr - ci * wi;
                        ci = cr * wi + ci * wr;
                        cr = ncr;
                    }
                }
            }
        }
    }

    public class IppsFIRSpec_64f : IDisposable
    {
        /// <summary>
        /// IPP needs spec and work buffers of these sizes. Here both sizes are ignored, the taps
        /// stay in a managed array, and Dispose frees nothing.
        /// </summary>
        public IppsFIRSpec_64f(int specSize, int bufferSize)
        {
        }

        internal double[] Taps { get; set; }

        public void Dispose()
        {
        }
    }

    /// <summary>Single-rate FIR filter as ippsFIRSR: y[n] = sum of taps[k] * x[n - k], the delay line holding the inputs before the block, oldest first.</summary>
    public static class FIRFilter
    {
        public static IppsFIRSpec_64f Init(double[] taps)
        {
            if (taps == null) throw new ArgumentNullException();
            if (taps.Length < 1) throw new Exception("IPPS error -6");
            return new IppsFIRSpec_64f(0, 0) { Taps = (double[])taps.Clone() };
        }

        public static (double[] samples, double[] dlySrc) Filter(double[] samples, IppsFIRSpec_64f spec, double[] dlySrc)
        {
            if (samples == null) throw new ArgumentNullException();
            var results = new double[samples.Length];
            // IPP accepts a null source delay line as all zeros. This overload reads dlySrc.Length
            // first, so it needs an array. The span overload, by contrast, takes an empty span as
            // zeros.
            var dlyDst = new double[dlySrc.Length];
            Filter(samples, spec, dlySrc, dlyDst, results);
            return (results, dlyDst);
        }

        public static void Filter(in Span<double> samples, IppsFIRSpec_64f spec, Span<double> dlySrc, Span<double> dlyDst, Span<double> buffer)
        {
            if (buffer.Length != samples.Length)
                throw new ArgumentException("buffer length must equal samples length");

            var taps = spec.Taps;
            // As IPP: the delay lines hold tapsLen - 1 samples (the inputs before the block, oldest
            // first); longer arrays keep their extra entries untouched.
            int d = taps.Length - 1;
            var ext = new double[d + samples.Length];
            dlySrc.Slice(0, Math.Min(d, dlySrc.Length)).CopyTo(ext);
            samples.CopyTo(new Span<double>(ext, d, samples.Length));
            for (int n = 0; n < samples.Length; n++)
            {
                double y = 0.0;
                for (int k = 0; k < taps.Length; k++)
                    y += taps[k] * ext[d + n - k];
                buffer[n] = y;
            }
            int m = Math.Min(d, dlyDst.Length);
            new Span<double>(ext, ext.Length - d, m).CopyTo(dlyDst);
        }
    }

    /// <summary>Windowed-sinc FIR design as ippsFIRGen*: frequencies are fractions of the sampling rate (0 to 0.5).</summary>
    public class FIRFilterDesigner
    {
        public static double[] LowPassFilter(double frequency, int size, WindowType windowType, bool normalize = true)
            => Design(size, windowType, t => Band(frequency, t), normalize ? 0.0 : -1);

        public static double[] HighPassFilter(double frequency, int size, WindowType windowType, bool normalize = true)
            => Design(size, windowType, t => Band(0.5, t) - Band(frequency, t), normalize ? (frequency + 0.5) / 2 : -1);

        public static double[] BandPassFilter(double lowerFrequency, double upperFrequency, int size, WindowType windowType, bool normalize = true)
            => Design(size, windowType, t => Band(upperFrequency, t) - Band(lowerFrequency, t), normalize ? (lowerFrequency + upperFrequency) / 2 : -1);

        public static double[] BandStopFilter(double lowerFrequency, double upperFrequency, int size, WindowType windowType, bool normalize = true)
            => Design(size, windowType, t => Band(0.5, t) - Band(upperFrequency, t) + Band(lowerFrequency, t), normalize ? 0.0 : -1);

        /// <summary>Ideal low-pass impulse response with cutoff f at time t: 2f sinc(2ft).</summary>
        private static double Band(double f, double t)
        {
            if (t == 0.0) return 2 * f;
            return Math.Sin(2 * Math.PI * f * t) / (Math.PI * t);
        }

        private static double[] Design(int size, WindowType windowType, Func<double, double> ideal, double normalizeAt)
        {
            // IPP's filter generators reject cutoff frequencies outside 0 to 0.5 with an error
            // status. Here no frequency is checked.
            if (size < 2) throw new Exception("IPPS error -6");
            var taps = new double[size];
            double centre = (size - 1) / 2.0;
            for (int n = 0; n < size; n++)
                taps[n] = ideal(n - centre) * Window.Value(windowType, n, size);

            if (normalizeAt >= 0)
            {
                double re = 0.0, im = 0.0;
                for (int n = 0; n < size; n++)
                {
                    re += taps[n] * Math.Cos(2 * Math.PI * normalizeAt * n);
                    im -= taps[n] * Math.Sin(2 * Math.PI * normalizeAt * n);
                }
                double gain = Math.Sqrt(re * re + im * im);
                if (gain > 0)
                    for (int n = 0; n < size; n++) taps[n] /= gain;
            }
            return taps;
        }
    }

    /// <summary>IIR filter as ippsIIR: taps are b0..bN then a0..aN, direct form II transposed, delay line of N values.</summary>
    public static class IIRFilter
    {
        public class IppsIIRState_64f : IDisposable
        {
            public nint Pointer { get; set; } = IntPtr.Zero;

            public IppsIIRState_64f(int bufferSize)
            {
            }

            internal double[] B { get; set; }

            internal double[] A { get; set; }

            internal double[] Delay { get; set; }

            public void Dispose()
            {
            }
        }

        public static IppsIIRState_64f Init(double[] taps, double[] delayLine)
        {
            // IPP's ippsIIRInit takes a null delay line as all zeros. Here a null delayLine throws
            // ArgumentNullException.
            if (taps == null || delayLine == null) throw new ArgumentNullException();
            int order = taps.Length / 2 - 1;
            if (order < 1) throw new Exception("IPPS error -6");
            double a0 = taps[order + 1];
            if (a0 == 0.0) throw new Exception("IPPS error -10");
            var b = new double[order + 1];
            var a = new double[order + 1];
            for (int i = 0; i <= order; i++)
            {
                b[i] = taps[i] / a0;
                a[i] = taps[order + 1 + i] / a0;
            }
            var delay = new double[order];
            Array.Copy(delayLine, delay, Math.Min(order, delayLine.Length));
            return new IppsIIRState_64f(0) { B = b, A = a, Delay = delay };
        }

        public static double[] Filter(double[] samples, IppsIIRState_64f state)
        {
            if (samples == null) throw new ArgumentNullException();
            var b = state.B;
            var a = state.A;
            var z = state.Delay;
            int order = z.Length;
            var y = new double[samples.Length];
            for (int n = 0; n < samples.Length; n++)
            {
                double x = samples[n];
                double o = b[0] * x + z[0];
                for (int i = 0; i < order - 1; i++)
                    z[i] = b[i + 1] * x - a[i + 1] * o + z[i + 1];
                z[order - 1] = b[order] * x - a[order] * o;
                y[n] = o;
            }
            return y;
        }

        public static void GetDelayLine(ref double[] delayLine, IppsIIRState_64f state)
        {
            Array.Copy(state.Delay, delayLine, Math.Min(state.Delay.Length, delayLine.Length));
        }

        public static void SetDelayLine(double[] delayLine, IppsIIRState_64f state)
        {
            Array.Clear(state.Delay, 0, state.Delay.Length);
            Array.Copy(delayLine, state.Delay, Math.Min(state.Delay.Length, delayLine.Length));
        }
    }
}
