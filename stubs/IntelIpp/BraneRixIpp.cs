// Stand-in for Intel IPP (ipps): managed replacement of the 029_BraneRixSignalProcessing wrappers
// BraneRix.SignalProcessing.IPP.FIRFilter, Sampling and Correlation over the native library, with
// only the members that Core calls (MultiRateFIRFilter, PeriodocityCalculator), computed in managed code.
using System;

namespace BraneRix.SignalProcessing.IPP
{
    public class FIRFilter
    {
        /// <summary>The filter's taps and the inputs it has seen last (its delay line, oldest first).</summary>
        public class IppsFIRState_64f
        {
            internal double[] Taps { get; set; }

            internal double[] Delay { get; set; }

            public bool Valid => Taps != null;
        }

        /// <summary>As ippsFIRInitAlloc_64f: the delay line gives the tapsLen inputs before the first sample (zeros when short).</summary>
        public static IppsFIRState_64f Init(double[] taps, double[] delayLine)
        {
            if (taps == null) throw new ArgumentNullException();
            var delay = new double[taps.Length];
            if (delayLine != null) Array.Copy(delayLine, delay, Math.Min(delay.Length, delayLine.Length));
            return new IppsFIRState_64f { Taps = (double[])taps.Clone(), Delay = delay };
        }

        public static void Free(IppsFIRState_64f state)
        {
        }

        /// <summary>Filters the first length samples in place: y[n] = sum of taps[k] * x[n - k].</summary>
        public static void Filter(ref double[] samples, int length, IppsFIRState_64f state)
        {
            if (samples == null) throw new ArgumentNullException();
            var taps = state.Taps;
            int d = state.Delay.Length;
            var ext = new double[d + length];
            Array.Copy(state.Delay, ext, d);
            Array.Copy(samples, 0, ext, d, length);
            for (int n = 0; n < length; n++)
            {
                double y = 0.0;
                for (int k = 0; k < taps.Length; k++)
                    y += taps[k] * ext[d + n - k];
                samples[n] = y;
            }
            Array.Copy(ext, length, state.Delay, 0, d);
        }
    }

    public class Sampling
    {
        /// <summary>As ippsSampleDown_64f: keeps every factor-th sample from phase on; phase becomes the start in the next block.</summary>
        public static void DownSample(double[] samples, int numSamples, double[] outSamples, ref int outSampleCount, int factor, ref int phase)
        {
            if (samples == null) throw new ArgumentNullException();
            if (factor < 1 || phase < 0 || phase >= factor) throw new ArgumentOutOfRangeException(nameof(factor));
            int count = 0, i = phase;
            for (; i < numSamples; i += factor) outSamples[count++] = samples[i];
            outSampleCount = count;
            phase = i - numSamples;
        }

        /// <summary>As ippsSampleUp_64f: each sample at position phase of its group of factor, zeros between.</summary>
        public static void UpSample(double[] samples, int numSamples, double[] outSamples, ref int outSampleCount, int factor, ref int phase)
        {
            if (samples == null) throw new ArgumentNullException();
            if (factor < 1 || phase < 0 || phase >= factor) throw new ArgumentOutOfRangeException(nameof(factor));
            Array.Clear(outSamples, 0, numSamples * factor);
            for (int i = 0; i < numSamples; i++) outSamples[i * factor + phase] = samples[i];
            outSampleCount = numSamples * factor;
        }
    }

    public class Correlation
    {
        /// <summary>As ippsAutoCorr_64f (no normalisation), one lag per source element: dst[n] = sum of src[i] * src[i + n].</summary>
        public static double[] AutoCorrelation(double[] src)
        {
            if (src == null) throw new ArgumentNullException();
            var dst = new double[src.Length];
            for (int n = 0; n < src.Length; n++)
            {
                double sum = 0.0;
                for (int i = 0; i + n < src.Length; i++) sum += src[i] * src[i + n];
                dst[n] = sum;
            }
            return dst;
        }
    }
}
