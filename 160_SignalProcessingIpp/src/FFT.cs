/*
 * Computes a power-of-two forward FFT of real-valued input by running a complex transform with an
 * all-zero imaginary plane. Calculate queries the sizes for the order and scaling flag, allocates
 * the spec, init and work blocks natively, and initializes the spec. It then runs the forward
 * transform, frees the native blocks and returns the real and imaginary output planes. The enums
 * supply the scaling flag and the hint passed to each native call.
 */
using System;
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    /// <summary>
    /// Fast Fourier Transform API
    /// </summary>
    public static class FFT {
        /// <summary>
        /// Scaling choices for the forward and inverse transforms, passed unchanged to the size,
        /// init and transform calls.
        /// </summary>
        public enum IppsTransfromFlag {
            DivideForwardByN = 1,
            DivideInverseByN = 2,
            DivideForwAndInvWithSquareRootN = 4,
            NoScaling = 8
        }

        public enum IppsTransformHint {
            ippAlgHintNone = 0
        }

        [DllImport("ipps")]
        private static extern int ippsFFTFwd_CToC_64f(double[] pSrcRe, double[] pSrcIm, double[] pDstRe, double[] pDstIm, IntPtr pSpec, IntPtr pBuffer);

        [DllImport("ipps")]
        private static extern int ippsFFTInit_C_64f(out IntPtr ppFFTSpec, int order, IppsTransfromFlag flag, IppsTransformHint hint, IntPtr pSpec, IntPtr pSpecBuffer);

        [DllImport("ipps")]
        private static extern int ippsFFTGetSize_C_64f(int order, IppsTransfromFlag flag, IppsTransformHint hint,
            out int pSpecSize, out int pSpecBufferSize, out int pBufferSize);

        [DllImport("ipps")]
        private static extern IntPtr ippsMalloc_8u(int size);

        [DllImport("ipps")]
        private static extern IntPtr ippsMalloc_64f(int size);

        [DllImport("ipps")]
        private static extern void ippsFree(IntPtr ptr);

        /// <summary>
        /// FFT array of <see cref="System.Double"/>, using input only real part
        /// </summary>
        /// <param name="realInput">Input real part</param>
        /// <param name="order">Fft size as 2^order</param>
        /// <param name="flag">Scale flag</param>
        /// <returns>Real and imaginary part of result</returns>
        public static (double[] realResult, double[] imaginaryResult) Calculate(double[] realInput, int order, IppsTransfromFlag flag) {
            realInput.NullGuard();

            ippsFFTGetSize_C_64f(order, flag, IppsTransformHint.ippAlgHintNone, out var fftSize, out var initBufSize,
                    out var workBufSize)
                .ErrorGuard();

            // The shift is done in long. For example, order 3 needs at least 8 input values;
            // longer input is accepted.
            if (realInput.Length < (1L << order)) {
                throw new ArgumentException("Input must hold at least 2^order values.", nameof(realInput));
            }

            var fftSpec = ippsMalloc_8u(fftSize);
            var initBuffPtr = ippsMalloc_8u(initBufSize);

            ippsFFTInit_C_64f(out var pSpecPtr, order, flag, IppsTransformHint.ippAlgHintNone, fftSpec, initBuffPtr);

            // When the library reports no work size, it receives a null pointer, and the matching
            // ippsFree below is skipped.
            var buffPtr = workBufSize > 0 ? ippsMalloc_64f(workBufSize) : IntPtr.Zero;

            // All three arrays follow the input length. re stays all zeros and serves as the
            // imaginary input, while im and dst receive the real and imaginary output.
            var re = new double[realInput.Length];
            var im = new double[realInput.Length];
            var dst = new double[realInput.Length];

            ippsFFTFwd_CToC_64f(realInput, re, im, dst, pSpecPtr, buffPtr);

            if (workBufSize > 0) {
                ippsFree(buffPtr);
            }

            ippsFree(fftSpec);
            ippsFree(initBuffPtr);

            // im holds the real part of the result and dst the imaginary part.
            return (im, dst);
        }
    }
}
