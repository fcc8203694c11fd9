/*
 * Generates windowed FIR taps for lowpass, highpass, bandpass and bandstop responses. Each method
 * follows the same steps: ask the library how much scratch a design of the given size needs,
 * allocate the taps array and a managed scratch array, let the library fill the taps, and return
 * them. The returned array can be passed straight to FIRFilter.Init.
 */
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    public class FIRFilterDesigner {
        [DllImport("ipps")]
        private static extern int ippsFIRGenGetBufferSize(
            int tapsLen,
            ref int bufferSize);

        /// <summary>
        /// Frequencies are passed unchanged, as cutoffs normalized to the sampling rate. doNormal
        /// is a .NET bool, which default marshalling passes as a four-byte value.
        /// </summary>
        [DllImport("ipps")]
        private static extern int ippsFIRGenLowpass_64f(
            double rFreq,
            double[] taps,
            int tapsLen,
            WindowType winType,
            bool doNormal,
            byte[] buffer);

        [DllImport("ipps")]
        private static extern int ippsFIRGenHighpass_64f(
            double rFreq,
            double[] taps,
            int tapsLen,
            WindowType winType,
            bool doNormal,
            byte[] buffer);

        [DllImport("ipps")]
        private static extern int ippsFIRGenBandpass_64f(
            double rLowFreq,
            double rHighFreq,
            double[] taps,
            int tapsLen,
            WindowType winType,
            bool doNormal,
            byte[] buffer);

        [DllImport("ipps")]
        private static extern int ippsFIRGenBandstop_64f(
            double rLowFreq,
            double rHighFreq,
            double[] taps,
            int tapsLen,
            WindowType winType,
            bool doNormal,
            byte[] buffer);

        /// <summary>
        /// size is the tap count and the length of the returned array. The scratch size depends
        /// only on size, so all four designs use the same query.
        /// </summary>
        public static double[] LowPassFilter(double frequency, int size, WindowType windowType, bool normalize) {
            var bufferSize = 0;

            ippsFIRGenGetBufferSize(size, ref bufferSize).ErrorGuard();

            var taps = new double[size];
            var buffer = new byte[bufferSize];

            ippsFIRGenLowpass_64f(
                    frequency,
                    taps,
                    size,
                    windowType,
                    normalize,
                    buffer)
                .ErrorGuard();

            return taps;
        }

        /// <summary>
        /// Follows the same flow as LowPassFilter but calls the highpass generator, with frequency
        /// as the single cutoff.
        /// </summary>
        public static double[] HighPassFilter(double frequency, int size, WindowType windowType, bool normalize) {
            var bufferSize = 0;
            ippsFIRGenGetBufferSize(size, ref bufferSize).ErrorGuard();

            var taps = new double[size];
            var buffer = new byte[bufferSize];

            ippsFIRGenHighpass_64f(
                    frequency,
                    taps,
                    size,
                    windowType,
                    normalize,
                    buffer)
                .ErrorGuard();

            return taps;
        }

        /// <summary>
        /// lowerFrequency and upperFrequency bound the passband and reach the library in that
        /// order.
        /// </summary>
        public static double[] BandPassFilter(double lowerFrequency, double upperFrequency, int size, WindowType windowType, bool normalize) {
            var bufferSize = 0;
            ippsFIRGenGetBufferSize(size, ref bufferSize).ErrorGuard();

            var taps = new double[size];
            var buffer = new byte[bufferSize];

            ippsFIRGenBandpass_64f(
                    lowerFrequency,
                    upperFrequency,
                    taps,
                    size,
                    windowType,
                    normalize,
                    buffer)
                .ErrorGuard();

            return taps;
        }

        /// <summary>
        /// Uses the same two-edge layout as BandPassFilter, except that the edges bound the
        /// stopband.
        /// </summary>
        public static double[] BandStopFilter(double lowerFrequency, double upperFrequency, int size, WindowType windowType, bool normalize) {
            var bufferSize = 0;
            ippsFIRGenGetBufferSize(size, ref bufferSize).ErrorGuard();

            var taps = new double[size];
            var buffer = new byte[bufferSize];

            ippsFIRGenBandstop_64f(
                    lowerFrequency,
                    upperFrequency,
                    taps,
                    size,
                    windowType,
                    normalize,
                    buffer)
                .ErrorGuard();

            return taps;
        }
    }
}
