/*
 * Computes the linear convolution of two double sequences in the native library. Convolute
 * allocates a result of length n+m-1 and hands it to Conv. Conv asks the library how much scratch
 * the two lengths need, allocates that scratch natively, runs the convolution into the result and
 * then frees the scratch. The library picks the algorithm itself (auto).
 */
using System;
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    public static class Convolution {

        [DllImport("ipps")]
        private static extern int ippsConvolve_64f(
            in double pSrc1,
            int src1Len,
            in double pSrc2,
            int src2Len,
            in double pDst,
            IppAlgType algType,
            IntPtr pBuffer);

        [DllImport("ipps")]
        private static extern int ippsConvolveGetBufferSize(
            int src1Len,
            int src2Len,
            IppDataType dataType,
            IppAlgType algType,
            ref int bufferSize);

        [DllImport("ipps")]
        private static extern IntPtr ippsMalloc_8u(int size);

        [DllImport("ipps")]
        private static extern void ippsFree(IntPtr ptr);

        /// <summary>
        /// For inputs of 3 and 4 values the result holds 3+4-1 = 6 values. The arrays convert
        /// implicitly to spans, and ToArray copies the returned span into a new array.
        /// </summary>
        public static double[] Convolute(double[] src1, double[] src2) {
            return Conv(src1, src2, new double[src1.Length + src2.Length - 1]).ToArray();
        }

        /// <summary>
        /// result may be longer than n+m-1. Only its first n+m-1 entries are written, but the whole
        /// span is returned.
        /// </summary>
        public static Span<double> Conv(this Span<double> src1, Span<double> src2, Span<double> result) {
            var bufferSize = 0;

            ippsConvolveGetBufferSize(
                    src1.Length,
                    src2.Length,
                    IppDataType.ipp64f,
                    IppAlgType.ippAlgAuto,
                    ref bufferSize)
                .ErrorGuard();

            // The scratch comes from the library's own allocator, so it is released with ippsFree
            // after the convolution.
            var buffer = ippsMalloc_8u(bufferSize);

            // If result holds fewer than n+m-1 entries, the Slice in the argument list throws
            // ArgumentOutOfRangeException.
            ippsConvolve_64f(
                    src1.GetPinnableReference(),
                    src1.Length,
                    src2.GetPinnableReference(),
                    src2.Length,
                    result.Slice(0, src1.Length + src2.Length - 1).GetPinnableReference(),
                    IppAlgType.ippAlgAuto,
                    buffer)
                .ErrorGuard();

            ippsFree(buffer);

            return result;
        }
    }
}
