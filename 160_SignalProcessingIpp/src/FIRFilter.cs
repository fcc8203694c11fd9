/*
 * Runs single-rate FIR filtering of doubles in the native library. IppsFIRSpec_64f owns the native
 * filter spec on the unmanaged heap together with a pooled work buffer. FIRFilter.Init sizes that
 * spec and fills it from the taps. The two Filter overloads run the filter either into freshly
 * allocated arrays or into caller-supplied spans. A spec must come from Init before filtering and
 * be disposed by its owner afterwards.
 */
using System;
using System.Buffers;
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    /// <summary>
    /// Finite Impulse Response filter
    /// </summary>
    public class IppsFIRSpec_64f : IDisposable {
        /// <summary>
        /// The pool may return more bytes than requested, so BufferSize keeps the size the library
        /// actually asked for.
        /// </summary>
        private readonly IMemoryOwner<byte> _bufferOwner;
        internal IntPtr SpecPointer { get; set; } = IntPtr.Zero;

        /// <summary>
        /// The spec block and the pooled buffer are both acquired here and released together in
        /// Dispose.
        /// </summary>
        public IppsFIRSpec_64f(int specSize, int bufferSize) {
            SpecPointer = Marshal.AllocHGlobal(specSize);
            BufferSize = bufferSize;
            _bufferOwner = MemoryPool<byte>.Shared.Rent(bufferSize);
        }

        internal int BufferSize { get; set; }
        internal Memory<byte> Buffer => _bufferOwner.Memory;

        /// <summary>
        /// Dispose clears SpecPointer, so a second call does not free the same pointer again.
        /// </summary>
        public void Dispose() {
            _bufferOwner.Dispose();

            if (SpecPointer != IntPtr.Zero) {
                Marshal.FreeHGlobal(SpecPointer);
                SpecPointer = IntPtr.Zero;
            }
        }
    }

    public static class FIRFilter {
        [DllImport("ipps")]
        private static extern int ippsFIRSR_64f(
            double[] pSrc,
            double[] pDst,
            int numIters,
            IntPtr pSpec,
            double[] pDlySrc,
            double[] pDlyDst,
            byte[] pBuf);

        [DllImport("ipps")]
        private static extern int ippsFIRSR_64f(
            in double pSrc,
            out double pDst,
            int numIters,
            IntPtr pSpec,
            in double pDlySrc,
            out double pDlyDst,
            ref byte pBuf);

        [DllImport("ipps")]
        private static extern int ippsFIRSRInit_64f(
            in double pTaps,
            int tapsLen,
            IppAlgType algType,
            IntPtr pSpec);

        [DllImport("ipps")]
        private static extern int ippsFIRSRGetSize(
            int tapsLen,
            IppDataType tapsType,
            ref int pSpecSize,
            ref int pBufSize);

        /// <summary>
        /// Arrays convert implicitly to spans, so all the work happens in the span overload.
        /// </summary>
        public static IppsFIRSpec_64f Init(double[] taps) {
            Span<double> span = taps;
            return Init(span);
        }

        /// <summary>
        /// The order matters: query the sizes, allocate the spec, then let the library copy the
        /// taps into it. ippAlgAuto leaves the choice of filtering method to the library.
        /// </summary>
        private static IppsFIRSpec_64f Init(in Span<double> taps) {
            var specSize = 0;
            var bufferSize = 0;
            ippsFIRSRGetSize(taps.Length, IppDataType.ipp64f, ref specSize, ref bufferSize).ErrorGuard();

            var spec = new IppsFIRSpec_64f(specSize, bufferSize);

            ippsFIRSRInit_64f(
                    taps.GetPinnableReference(),
                    taps.Length,
                    IppAlgType.ippAlgAuto,
                    spec.SpecPointer)
                .ErrorGuard();

            return spec;
        }

        /// <summary>
        /// Filtering of 64-bit floating point data.
        /// </summary>
        /// <param name="samples">Source vector</param>
        /// <param name="dlySrc">Delay values</param>
        public static (double[] samples, double[] dlySrc) Filter(double[] samples, IppsFIRSpec_64f spec, double[] dlySrc) {
            samples.NullGuard();

            // The output length equals the input length. dlyDst has the same length as dlySrc and
            // receives the delay state at the end of the block, so it can be passed as dlySrc for
            // the next block of a stream.
            var results = new double[samples.GetLength(0)];
            var dlyDst = new double[dlySrc.Length];

            // This overload gives the library a fresh scratch array of spec.BufferSize bytes on
            // each call instead of the pooled buffer.
            ippsFIRSR_64f(
                    samples,
                    results,
                    samples.GetLength(0),
                    spec.SpecPointer,
                    dlySrc,
                    dlyDst,
                    new byte[spec.BufferSize])
                .ErrorGuard();

            return (results, dlyDst);
        }

        public static void Filter(
            in Span<double> samples,
            IppsFIRSpec_64f spec,
            Span<double> dlySrc,
            Span<double> dlyDst,
            Span<double> buffer) {
            // buffer is the output span and must match the sample count exactly; for example, 256
            // samples need a 256-entry buffer.
            if (buffer.Length != samples.Length) {
                throw new ArgumentException("buffer length must equal samples length");
            }

            // This overload uses the spec's pooled buffer as scratch, so all calls that share one
            // spec also share that scratch.
            ippsFIRSR_64f(
                    samples.GetPinnableReference(),
                    out buffer.GetPinnableReference(),
                    samples.Length,
                    spec.SpecPointer,
                    dlySrc.GetPinnableReference(),
                    out dlyDst.GetPinnableReference(),
                    ref spec.Buffer.Span.GetPinnableReference())
                .ErrorGuard();
        }
    }
}
