/*
 * Downsamples by an integer factor, keeping every factor-th sample. The phase is read and updated
 * through ref so that consecutive blocks stay aligned.
 */
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    public static class Sampling {
        [DllImport("ipps")]
        public static extern int ippsSampleDown_64f(
            double[] pSrc,
            int srcLen,
            double[] pDst,
            ref int pDstLen,
            int factor,
            ref int pPhase);

        public static double[] DownSample(double[] samples, int factor, ref int phase) {
            samples.NullGuard();

            // The output is sized to the input length as an upper bound. The library reports the
            // real count in dstLen, and the loop copies that many values. For example, 10 samples
            // with factor 3 and phase 0 keep indices 0, 3, 6 and 9, so dstLen is 4.
            var outputLength = samples.Length;
            var output = new double[outputLength];
            var dstLen = 0;

            ippsSampleDown_64f(
                    samples,
                    outputLength,
                    output,
                    ref dstLen,
                    factor,
                    ref phase)
                .ErrorGuard();

            var returnedSamples = new double[dstLen];
            for (var i = 0; i < dstLen; i++) {
                returnedSamples[i] = output[i];
            }

            return returnedSamples;
        }
    }
}
