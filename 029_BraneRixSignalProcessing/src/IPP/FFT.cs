/*
 * Wraps the native IPP complex-to-complex fast Fourier transform for float and double data, with
 * real and imaginary parts in separate arrays. Init allocates a spec for an order, flag and hint,
 * where the transform length is 2 to the power of order. GetBufferSize then reports the
 * work-buffer size, Forward and Inverse run the transform with that spec and a caller-allocated
 * byte buffer, and Free releases the native memory. Specs are classes whose Pointer all references
 * share, and every native status is turned into an exception through ErrorHandling.
 */
using System;
using System.Runtime.InteropServices;

using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.IPP
{

    /// <summary>
    /// Static methods only; state lives in the spec objects the caller keeps between Init and Free.
    /// </summary>
    public class FFT
    {
        /// <summary>
        /// Reference type holding the native FFT spec address; a new instance is invalid until Init
        /// stores an allocated pointer.
        /// </summary>
        public class IppsFFTSpec_C_32f
        {
            /// <summary>
            /// Set explicitly to zero, so Valid is false for an instance that did not come from
            /// Init.
            /// </summary>
            private IntPtr _pointer = IntPtr.Zero;
            /// <summary>
            /// Assembly-internal; Init sets it once, after a successful allocation.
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
            /// Only tells whether a pointer was ever stored; it stays true after Free, which does
            /// not clear it.
            /// </summary>
            public bool Valid
            {
                get { return _pointer != IntPtr.Zero; }
            }
        }

        /// <summary>
        /// Double-precision counterpart that routes overloads to the _64f native functions.
        /// </summary>
        public class IppsFFTSpec_C_64f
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
        /// Takes an order, not a length: order 10 means 1024 complex points, so arrays for this
        /// spec need 1024 elements.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTInitAlloc_C_32f(out IntPtr pFFTSpec, int order, Transform.IppsTransformFlags flag, Transform.IppsTransformHint hint);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTInitAlloc_C_64f(out IntPtr pFFTSpec, int order, Transform.IppsTransformFlags flag, Transform.IppsTransformHint hint);

        /// <summary>
        /// Each Free must pair with the InitAlloc of the same element type.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTFree_C_32f(IntPtr pFFTSpec);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTFree_C_64f(IntPtr pFFTSpec);

        /// <summary>
        /// Writes the work-buffer size in bytes through pSize.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTGetBufSize_C_32f(IntPtr pFFTSpec, ref int pSize);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTGetBufSize_C_64f(IntPtr pFFTSpec, ref int pSize);

        /// <summary>
        /// No element counts are passed; the native side works on 2 to the power of order points
        /// taken from the spec, so all four arrays must hold at least that many.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTFwd_CToC_32f(
                   float[] pSrcRe,
                   float[] pSrcIm,
                   float[] pDstRe,
                   float[] pDstIm,
                   IntPtr pFFTSpec,
                   byte[] pBuffer);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTInv_CToC_32f(
                   float[] pSrcRe,
                   float[] pSrcIm,
                   float[] pDstRe,
                   float[] pDstIm,
                   IntPtr pFFTSpec,
                   byte[] pBuffer);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTFwd_CToC_64f(
           double[] pSrcRe,
           double[] pSrcIm,
           double[] pDstRe,
           double[] pDstIm,
           IntPtr pFFTSpec,
           byte[] pBuffer);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFFTInv_CToC_64f(
          double[] pSrcRe,
          double[] pSrcIm,
          double[] pDstRe,
          double[] pDstIm,
          IntPtr pFFTSpec,
          byte[] pBuffer);

        /// <summary>
        /// Allocates and initializes complex Fast Fourier Transform specification structure
        /// </summary>
        /// <param name="order"></param>
        /// <param name="flag"></param>
        /// <param name="hint"></param>
        /// <param name="spec"></param>
        public static void Init(int order, Transform.IppsTransformFlags flag,
            Transform.IppsTransformHint hint, out IppsFFTSpec_C_32f spec)
        {

            // The status is checked before a spec object exists, so a failing call produces no
            // instance and leaves spec unassigned.
            IntPtr tmp;
            ErrorHandling.ThrowOnFailure(
                ippsFFTInitAlloc_C_32f(out tmp, order, flag, hint));
            // Each call yields a new instance; a spec the caller already held is not freed here.
            spec = new IppsFFTSpec_C_32f();
            spec.Pointer = tmp;

        }
        /// <summary>
        /// Allocates and initializes complex Fast Fourier Transform specification structure
        /// </summary>
        /// <param name="order"></param>
        /// <param name="flag"></param>
        /// <param name="hint"></param>
        /// <param name="spec"></param>
        public static void Init(int order, Transform.IppsTransformFlags flag,
            Transform.IppsTransformHint hint, out IppsFFTSpec_C_64f spec)
        {

            // Same sequence as the float overload, but with the double-precision allocator.
            IntPtr tmp;
            ErrorHandling.ThrowOnFailure(
                ippsFFTInitAlloc_C_64f(out tmp, order, flag, hint));
            spec = new IppsFFTSpec_C_64f();
            spec.Pointer = tmp;

        }

        /// <summary>
        /// Frees complex Fast Fourier Transform structure spec.
        /// </summary>
        /// <param name="spec"></param>
        public static void Free(IppsFFTSpec_C_32f spec)
        {

            // All references to this spec share its pointer, so once this returns none should be
            // used again. A null spec fails with NullReferenceException on spec.Pointer before the
            // native call.
            ErrorHandling.ThrowOnFailure(
                ippsFFTFree_C_32f(spec.Pointer));

        }

        /// <summary>
        /// Frees complex Fast Fourier Transform structure spec.
        /// </summary>
        /// <param name="spec"></param>
        public static void Free(IppsFFTSpec_C_64f spec)
        {

            ErrorHandling.ThrowOnFailure(
                ippsFFTFree_C_64f(spec.Pointer));

        }

        /// <summary>
        ///Returns required buffer size in bytes
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static int GetBufferSize(IppsFFTSpec_C_32f spec)
        {
            // Zero until the native call writes through ref; the caller allocates a byte array of
            // this size for Forward and Inverse with the same spec.
            int result = 0;

            ErrorHandling.ThrowOnFailure(
                ippsFFTGetBufSize_C_32f(
                spec.Pointer, ref result));

            return result;

        }

        /// <summary>
        ///Returns required buffer size in bytes
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static int GetBufferSize(IppsFFTSpec_C_64f spec)
        {
            // Same as the float overload, read from a double-precision spec.
            int result = 0;
            ErrorHandling.ThrowOnFailure(
                ippsFFTGetBufSize_C_64f(
                spec.Pointer, ref result));
            return result;
        }

        /// <summary>
        /// Computes forward Fast Fourier Transform of a complex signal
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
                    IppsFFTSpec_C_32f spec,
                    byte[] buffer)
        {
            // The caller supplies the outputs here, so all four arrays are checked; the buffer is
            // passed on unchecked.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            ErrorHandling.ThrowOnNull(dstRe);
            ErrorHandling.ThrowOnNull(dstIm);

            // Results are written into the caller's dstRe and dstIm, and the method returns
            // nothing.
            ErrorHandling.ThrowOnFailure(
                ippsFFTFwd_CToC_32f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }


        /// <summary>
        /// Computes forward Fast Fourier Transform of a complex signal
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
                    IppsFFTSpec_C_32f spec,
                    byte[] buffer)
        {
            // Only the inputs are checked, because this overload creates the outputs.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            // Outputs are sized from re alone: with order 3, re has 8 elements and two new
            // 8-element arrays are made. im must be at least as long as re.
            dstRe = new float[re.GetLength(0)];
            dstIm = new float[re.GetLength(0)];

            ErrorHandling.ThrowOnFailure(
                ippsFFTFwd_CToC_32f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }

        /// <summary>
        /// Computes inverse Fast Fourier Transform of a complex signal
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
                    IppsFFTSpec_C_32f spec,
                    byte[] buffer)
        {
            // Inverse with caller-supplied outputs; same checks and ordering as the matching
            // Forward.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            ErrorHandling.ThrowOnNull(dstRe);
            ErrorHandling.ThrowOnNull(dstIm);

            ErrorHandling.ThrowOnFailure(
                ippsFFTInv_CToC_32f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }

        /// <summary>
        /// Computes inverse Fast Fourier Transform of a complex signal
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
                    IppsFFTSpec_C_32f spec,
                    byte[] buffer)
        {
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            // Sized from re, as in the allocating Forward overload.
            dstRe = new float[re.GetLength(0)];
            dstIm = new float[re.GetLength(0)];

            ErrorHandling.ThrowOnFailure(
                ippsFFTInv_CToC_32f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }
        /// <summary>
        /// Computes forward Fast Fourier Transform of a complex signal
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
                IppsFFTSpec_C_64f spec,
                byte[] buffer)
        {
            // Double data has only caller-supplied-output overloads; no out variant in this class
            // allocates dstRe and dstIm for doubles.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            ErrorHandling.ThrowOnNull(dstRe);
            ErrorHandling.ThrowOnNull(dstIm);

            ErrorHandling.ThrowOnFailure(
                ippsFFTFwd_CToC_64f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }

        /// <summary>
        /// Computes inverse Fast Fourier Transform of a complex signal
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
                IppsFFTSpec_C_64f spec,
                byte[] buffer)
        {

            // All four arrays must be non-null before the native inverse runs; a non-zero status
            // from it then throws through ThrowOnFailure.
            ErrorHandling.ThrowOnNull(re);
            ErrorHandling.ThrowOnNull(im);
            ErrorHandling.ThrowOnNull(dstRe);
            ErrorHandling.ThrowOnNull(dstIm);

            ErrorHandling.ThrowOnFailure(
                ippsFFTInv_CToC_64f(
                   re,
                   im,
                   dstRe,
                   dstIm,
                   spec.Pointer,
                   buffer));
        }
    }
}
