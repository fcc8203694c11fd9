/*
 * Wraps the native IPP complex-to-complex discrete Fourier transform for float and double data,
 * with real and imaginary parts held in separate arrays. Init creates a spec for a given size,
 * flag and hint, and GetBufferSize reports its work-buffer size. Forward and Inverse then run the
 * transform with that spec and a caller-allocated byte buffer, and Free releases the native
 * memory. Unlike the DCT wrappers, specs here are classes, so every reference shares one Pointer
 * value. Null input arrays and non-zero native status codes both surface as exceptions through
 * ErrorHandling.
 */
using System;
using System.Runtime.InteropServices;

using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.IPP
{

    /// <summary>
    /// Static methods only; each call pulls everything it needs from its arguments and the spec's
    /// native pointer.
    /// </summary>
    public class DFT
    {
        /// <summary>
        /// Reference type holding the native spec address; a new instance has Pointer zero and
        /// Valid false until Init stores an allocated one.
        /// </summary>
        public class IppsDFTSpec_C_32f
        {
            /// <summary>
            /// Set explicitly to zero so that Valid reports false for an instance that did not come
            /// from Init.
            /// </summary>
            private IntPtr _pointer = IntPtr.Zero;
            /// <summary>
            /// Settable only inside the assembly; Init assigns it once, after the native allocation
            /// succeeds.
            /// </summary>
            internal IntPtr Pointer
            {
                get
                {
                    return _pointer;
                }
                set
                {
                    _pointer = value;
                }
            }
            /// <summary>
            /// Checks only that a pointer was stored; Free does not reset it, so an instance stays
            /// Valid after its native memory is released.
            /// </summary>
            public bool Valid
            {
                get { return _pointer != IntPtr.Zero; }
            }
        }

        /// <summary>
        /// Double-precision counterpart; the separate class routes overloads to the _64f native
        /// functions.
        /// </summary>
        public class IppsDFTSpec_C_64f
        {
            private IntPtr _pointer = IntPtr.Zero;

            internal IntPtr Pointer
            {
                get
                {
                    return _pointer;
                }
                set
                {
                    _pointer = value;
                }
            }
            public bool Valid
            {
                get { return _pointer != IntPtr.Zero; }
            }
        }

        /// <summary>
        /// The flag and hint pass unchanged to the native allocator, and length is the number of
        /// complex points the spec will handle.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTInitAlloc_C_32f(out IntPtr pDFTSpec, int length, Transform.IppsTransformFlags flag, Transform.IppsTransformHint hint);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTInitAlloc_C_64f(out IntPtr pDFTSpec, int length, Transform.IppsTransformFlags flag, Transform.IppsTransformHint hint);

        /// <summary>
        /// Each Free must pair with the InitAlloc of the same element type.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTFree_C_32f(IntPtr pDFTSpec);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTFree_C_64f(IntPtr pDFTSpec);

        /// <summary>
        /// Writes the byte count of the required work buffer through pSize.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTGetBufSize_C_32f(IntPtr pDFTSpec, ref int pSize);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTGetBufSize_C_64f(IntPtr pDFTSpec, ref int pSize); 

        /// <summary>
        /// Four arrays of split complex data: source real and imaginary parts, then destination
        /// real and imaginary parts. No counts are passed, so each array must hold at least the
        /// spec's size.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTFwd_CToC_32f(
                   float[] pSrcRe,
                   float[] pSrcIm,
                   float[] pDstRe,
                   float[] pDstIm,
                   IntPtr pDFTSpec,
                   byte[] pBuffer);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTInv_CToC_32f(
                   float[] pSrcRe,
                   float[] pSrcIm,
                   float[] pDstRe,
                   float[] pDstIm,
                   IntPtr pDFTSpec,
                   byte[] pBuffer); 

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTFwd_CToC_64f(
           double[] pSrcRe,
           double[] pSrcIm,
           double[] pDstRe,
           double[] pDstIm,
           IntPtr pDFTSpec,
           byte[] pBuffer);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDFTInv_CToC_64f(
          double[] pSrcRe,
          double[] pSrcIm,
          double[] pDstRe,
          double[] pDstIm,
          IntPtr pDFTSpec,
          byte[] pBuffer);

        /// <summary>
        /// Allocates and initializes complex Discrete Fourier Transform specification structure
        /// </summary>
        /// <param name="size"></param>
        /// <param name="flag"></param>
        /// <param name="hint"></param>
        /// <param name="spec"></param>
        public static void Init(int size, Transform.IppsTransformFlags flag,
            Transform.IppsTransformHint hint, out IppsDFTSpec_C_32f spec)
        {

            // The status is checked before a spec object is created, so on failure no instance
            // exists and spec stays unassigned for the caller.
            IntPtr tmp;
            ErrorHandling.ThrowOnFailure(
                ippsDFTInitAlloc_C_32f(out tmp, size, flag, hint));
            // Each call creates a new instance; a spec the caller held before is not freed by
            // this.
            spec = new IppsDFTSpec_C_32f();
            spec.Pointer = tmp;

        }
        /// <summary>
        /// Allocates and initializes complex Discrete Fourier Transform specification structure
        /// </summary>
        /// <param name="size"></param>
        /// <param name="flag"></param>
        /// <param name="hint"></param>
        /// <param name="spec"></param>
        public static void Init(int size, Transform.IppsTransformFlags flag,
            Transform.IppsTransformHint hint, out IppsDFTSpec_C_64f spec)
        {

            // Same sequence as the float overload, but with the double-precision allocator.
            IntPtr tmp;
            ErrorHandling.ThrowOnFailure(
                ippsDFTInitAlloc_C_64f(out tmp, size, flag, hint));
            spec = new IppsDFTSpec_C_64f();
            spec.Pointer = tmp;
        }

        /// <summary>
        /// Frees complex Discrete Fourier Transform structure spec.
        /// </summary>
        /// <param name="spec"></param>
        public static void Free(IppsDFTSpec_C_32f spec)
        {

            // All references share one object, so freeing through any of them affects them all,
            // and none should reach Forward, Inverse or GetBufferSize afterwards. A null spec
            // fails with NullReferenceException on spec.Pointer before any native call.
            ErrorHandling.ThrowOnFailure(
                ippsDFTFree_C_32f(spec.Pointer));

        }

        /// <summary>
        /// Frees complex Discrete Fourier Transform structure spec.
        /// </summary>
        /// <param name="spec"></param>
        public static void Free(IppsDFTSpec_C_64f spec)
        {

            ErrorHandling.ThrowOnFailure(
                ippsDFTFree_C_64f(spec.Pointer));

        }

        /// <summary>
        ///Returns required buffer size in bytes
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static int GetBufferSize(IppsDFTSpec_C_32f spec)
        {
            // Zero until the native call writes the size through ref; the value is the byte count
            // for the buffer argument of Forward and Inverse with this same spec.
            int result = 0;

            ErrorHandling.ThrowOnFailure(
                ippsDFTGetBufSize_C_32f(
                spec.Pointer, ref result));

            return result;

        }

        /// <summary>
        ///Returns required buffer size in bytes
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static int GetBufferSize(IppsDFTSpec_C_64f spec)
        {
            // Same as the float overload, read from a double-precision spec.
            int result = 0;

            ErrorHandling.ThrowOnFailure(
                ippsDFTGetBufSize_C_64f(
                spec.Pointer, ref result));

            return result;
        }

        /// <summary>
        /// Computes forward Discrete Fourier Transform of a complex signal
        /// </summary>
        /// <param name="re"></param>
        /// <param name="im"></param>
        /// <param name="dstRe"></param>
        /// <param name="dstIm"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static void Forward(float[] re,
                    float[] im,
                    float[] dstRe,
                    float[] dstIm,
                    IppsDFTSpec_C_32f spec,
                    byte[] buffer)
        {
            // All four arrays are checked, because in this overload the caller supplies the
            // outputs; the buffer is passed on as given.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            ErrorHandling.ThrowOnNull(dstRe);
            ErrorHandling.ThrowOnNull(dstIm);

            // Results land in the caller's dstRe and dstIm, and nothing is returned.
            ErrorHandling.ThrowOnFailure(
                ippsDFTFwd_CToC_32f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }


        /// <summary>
        /// Computes forward Discrete Fourier Transform of a complex signal
        /// </summary>
        /// <param name="re"></param>
        /// <param name="im"></param>
        /// <param name="dstRe"></param>
        /// <param name="dstIm"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static void Forward(float[] re,
                    float[] im,
                    out float[] dstRe,
                    out float[] dstIm,
                    IppsDFTSpec_C_32f spec,
                    byte[] buffer)
        {
            // Only the inputs are checked here, since this method creates the outputs itself.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            // Both outputs take the length of re, so re of 16 elements gives two new 16-element
            // arrays. im plays no part in the sizing, so it has to be at least as long as re.
            dstRe = new float[re.GetLength(0)];
            dstIm = new float[re.GetLength(0)];

            ErrorHandling.ThrowOnFailure(
                ippsDFTFwd_CToC_32f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }

        /// <summary>
        /// Computes inverse Discrete Fourier Transform of a complex signal
        /// </summary>
        /// <param name="re"></param>
        /// <param name="im"></param>
        /// <param name="dstRe"></param>
        /// <param name="dstIm"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static void Inverse(float[] re,
                    float[] im,
                    float[] dstRe,
                    float[] dstIm,
                    IppsDFTSpec_C_32f spec,
                    byte[] buffer)
        {
            // Inverse with caller-supplied outputs; same checks and ordering as the matching
            // Forward overload.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            ErrorHandling.ThrowOnNull(dstRe);
            ErrorHandling.ThrowOnNull(dstIm);

            ErrorHandling.ThrowOnFailure(
                ippsDFTInv_CToC_32f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }

        /// <summary>
        /// Computes inverse Discrete Fourier Transform of a complex signal
        /// </summary>
        /// <param name="re"></param>
        /// <param name="im"></param>
        /// <param name="dstRe"></param>
        /// <param name="dstIm"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static void Inverse(float[] re,
                    float[] im,
                    out float[] dstRe,
                    out float[] dstIm,
                    IppsDFTSpec_C_32f spec,
                    byte[] buffer)
        {
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            // Sized from re alone, as in the allocating Forward overload.
            dstRe = new float[re.GetLength(0)];
            dstIm = new float[re.GetLength(0)];

            ErrorHandling.ThrowOnFailure(
                ippsDFTInv_CToC_32f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }
        /// <summary>
        /// Computes forward Discrete Fourier Transform of a complex signal
        /// </summary>
        /// <param name="re"></param>
        /// <param name="im"></param>
        /// <param name="dstRe"></param>
        /// <param name="dstIm"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static void Forward(double[] re,
                double[] im,
                double[] dstRe,
                double[] dstIm,
                IppsDFTSpec_C_64f spec,
                byte[] buffer)
        {
            // Double data has only caller-supplied-output overloads; no out variant here allocates
            // dstRe and dstIm for doubles.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            ErrorHandling.ThrowOnNull(dstRe);
            ErrorHandling.ThrowOnNull(dstIm);

            ErrorHandling.ThrowOnFailure(
                ippsDFTFwd_CToC_64f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }

        /// <summary>
        /// Computes inverse Discrete Fourier Transform of a complex signal
        /// </summary>
        /// <param name="re"></param>
        /// <param name="im"></param>
        /// <param name="dstRe"></param>
        /// <param name="dstIm"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static void Inverse(double[] re,
                double[] im,
                double[] dstRe,
                double[] dstIm,
                IppsDFTSpec_C_64f spec,
                byte[] buffer)
        {

            // All four arrays must be non-null before the native inverse runs.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            ErrorHandling.ThrowOnNull(dstRe);
            ErrorHandling.ThrowOnNull(dstIm);

            ErrorHandling.ThrowOnFailure(
                ippsDFTInv_CToC_64f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }
    }
}
