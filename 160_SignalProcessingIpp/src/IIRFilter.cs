/*
 * Runs IIR filtering with its state held in native memory. Init derives the order from the taps,
 * asks the library for the state size, allocates that state in an IppsIIRState_64f and initializes
 * it with the taps and a starting delay line. Filter runs blocks of samples through the state.
 * GetDelayLine and SetDelayLine read or replace its delay values between blocks, and disposing the
 * state frees the native block.
 */
using System;
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    public static class IIRFilter {
        /// <summary>
        /// Owns the native block whose pointer every filtering and delay-line call in this class
        /// passes to the library.
        /// </summary>
        public class IppsIIRState_64f : IDisposable {
            public nint Pointer { get; set; } = IntPtr.Zero;

            public IppsIIRState_64f(int bufferSize) {
                // ippsMalloc_64f counts in doubles, so bufferSize doubles are reserved.
                Pointer = ippsMalloc_64f(bufferSize);
            }

            internal byte[] Buffer { get; }

            public void Dispose() {
                ippsFree(Pointer);
            }
        }

        [DllImport("ipps")]
        static extern int ippsIIRInit_64f(out nint ppState, double[] pTaps, int order, double[] pDlyLine, nint pBuf);

        [DllImport("ipps")]
        static extern int ippsIIRGetStateSize_64f(int order, ref int pBufferSize);

        [DllImport("ipps")]
        static extern int ippsIIR_64f(double[] pSrc, double[] pDst, int len, nint pState);

        [DllImport("ipps")]
        private static extern nint ippsMalloc_64f(int size);

        [DllImport("ipps")]
        private static extern void ippsFree(nint ptr);

        [DllImport("ipps")]
        private static extern int ippsIIRGetDlyLine_64f(nint pState, double[] pDlyLine);

        [DllImport("ipps")]
        private static extern int ippsIIRSetDlyLine_64f(nint pState, double[] pDlyLine);

        public static IppsIIRState_64f Init(double[] taps, double[] delayLine) {
            taps.NullGuard();
            delayLine.NullGuard();
            // taps holds 2*(order+1) coefficients, so 6 taps give order 6/2-1 = 2. An odd count is
            // rounded down by integer division.
            var order = taps.GetLength(0) / 2 - 1;
            var bufferSize = 0;

            ippsIIRGetStateSize_64f(order, ref bufferSize)
                .ErrorGuard();

            var state = new IppsIIRState_64f(bufferSize);

            ippsIIRInit_64f(out nint stateInit, taps, order, delayLine, state.Pointer)
                .ErrorGuard();

            return state;
        }

        public static double[] Filter(double[] samples, IppsIIRState_64f state) {
            samples.NullGuard();

            var destination = new double[samples.GetLength(0)];

            // Empty input skips the native call and returns an empty array.
            if (samples.Length > 0) {
                ippsIIR_64f(samples, destination, samples.GetLength(0), state.Pointer).ErrorGuard();
            }

            return destination;
        }

        /// <summary>
        /// The native call fills delayLine in place, so it must already have room for the state's
        /// delay values.
        /// </summary>
        public static void GetDelayLine(ref double[] delayLine, IppsIIRState_64f state) {
            ippsIIRGetDlyLine_64f(state.Pointer, delayLine).ErrorGuard();
        }

        public static void SetDelayLine(double[] delayLine, IppsIIRState_64f state) {
            ippsIIRSetDlyLine_64f(state.Pointer, delayLine).ErrorGuard();
        }
    }
}
