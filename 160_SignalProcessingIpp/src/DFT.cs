/*
 * Runs a complex-to-complex forward DFT of arbitrary length in two stages. Init sizes and builds a
 * native spec plus a managed work buffer. Forward runs the transform with them as often as needed,
 * and Free releases the spec. The spec and buffer from one Init belong together and fix the
 * transform length. Free must be their last use.
 */
using System;
using System.Runtime.InteropServices;
using static SignalProcessingIpp.FFT;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    /// <summary>
    /// Fourier transform with arbitrary length. Further reading: https://software.intel.com/en-us/ipp-dev-reference-discrete-fourier-transform-functions-overview
    /// </summary>
    public static class DFT {
        /// <summary>
        /// Wraps the native spec pointer. Valid reports whether Init has stored a nonzero pointer.
        /// </summary>
        public class IppsDFTSpec_C_64f {
            public bool Valid => Pointer != IntPtr.Zero;
            internal IntPtr Pointer { get; set; } = IntPtr.Zero;
        }

        [DllImport("ipps")]
        private static extern int ippsDFTGetSize_C_64f(int length, IppsTransfromFlag flag, IppsTransformHint hint, ref int pSizeSpec, ref int pSizeInit, ref int pSizeBuf);

        [DllImport("ipps")]
        private static extern IntPtr ippsMalloc_64f(int length);

        [DllImport("ipps")]
        private static extern int ippsDFTInit_C_64f(int length, IppsTransfromFlag flag, IppsTransformHint hint, IntPtr pSpec, byte[] pSpecBuffer);

        [DllImport("ipps")]
        private static extern int ippsDFTFwd_CToC_64f(
            double[] pSrcRe, double[] pSrcIm,
            double[] pDstRe, double[] pDstIm,
            IntPtr pSpec,
            byte[] pBuffer);

        [DllImport("ipps")]
        private static extern int ippsFree(IntPtr ptr);

        public static void Init(int length, IppsTransfromFlag flag, IppsTransformHint hint, out IppsDFTSpec_C_64f spec, out byte[] buffer) {
            var specSize = 0;
            var initSize = 0;
            var bufferSize = 0;

            ippsDFTGetSize_C_64f(length, flag, hint, ref specSize, ref initSize, ref bufferSize);

            // The spec lives in native memory and is released only through Free.
            var specStruct = ippsMalloc_64f(specSize);

            buffer = new byte[bufferSize];
            // The init buffer is temporary scratch for ippsDFTInit_C_64f and is dropped when Init
            // returns. The work buffer handed out through buffer is kept for every Forward call.
            var initBuffer = new byte[initSize];

            ippsDFTInit_C_64f(length, flag, hint, specStruct, initBuffer).ErrorGuard();

            spec = new IppsDFTSpec_C_64f {
                Pointer = specStruct
            };
        }

        /// <summary>
        /// Inputs and outputs are separate real and imaginary planes, and all four must be
        /// non-null. Their lengths are not checked here; the native call works to the length fixed
        /// in the spec.
        /// </summary>
        public static void Forward(double[] re, double[] im, double[] dstRe, double[] dstIm, IppsDFTSpec_C_64f spec, byte[] buffer) {
            re.NullGuard();
            im.NullGuard();
            dstRe.NullGuard();
            dstIm.NullGuard();

            ippsDFTFwd_CToC_64f(re, im, dstRe, dstIm, spec.Pointer, buffer)
                .ErrorGuard();
        }

        public static void Free(IppsDFTSpec_C_64f spec) {
            // A null spec, or one that holds no pointer, is ignored.
            if (spec == null || spec.Pointer == IntPtr.Zero) {
                return;
            }

            ippsFree(spec.Pointer);
        }
    }
}
