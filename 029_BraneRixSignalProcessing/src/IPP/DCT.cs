/*
 * Wraps the native IPP discrete cosine transform, forward and inverse, for float and double data.
 * A caller first calls Init to have the native side allocate a spec for a given length. Next it
 * calls GetBufferSize on that spec and allocates a byte array of that many bytes. It then calls
 * Forward or Inverse as often as needed with the spec and buffer, and finally Free. Each spec is a
 * small struct that only carries the native pointer, and every native status passes through
 * ErrorHandling.ThrowOnFailure, so any non-zero status becomes an exception.
 */
using System;
using System.Runtime.InteropServices;

using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.IPP
{

    /// <summary>
    /// Static entry points only; the class holds no state of its own, and all state lives in the
    /// native spec pointers that callers keep and pass back in.
    /// </summary>
    public class DCT
    {

        /// <summary>
        /// Sequential layout around a single IntPtr, so the struct is exactly pointer-sized. Being
        /// a struct, it is copied on assignment and on every call, so all copies refer to the same
        /// native memory; freeing through one copy leaves the others pointing at released memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IppsDCTFwdSpec_32f
        {
            /// <summary>
            /// Zero in a default value, which is what Valid tests; within this class only Init sets
            /// it to a native address.
            /// </summary>
            private IntPtr _pointer;
            /// <summary>
            /// Internal, so outside the assembly a spec can only come from Init and its address
            /// cannot be set directly.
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
            /// True once Init has stored a non-zero pointer. It does not become false after Free,
            /// because Free receives a copy of the struct and does not clear it.
            /// </summary>
            public bool Valid
            {
                get { return _pointer != IntPtr.Zero; }
            }
        }

        /// <summary>
        /// Inverse float counterpart of IppsDCTFwdSpec_32f with the same layout; the separate type
        /// makes overload resolution pick the inverse native functions and keeps a forward spec
        /// from being passed where an inverse one is required.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IppsDCTInvSpec_32f
        {
            private IntPtr _pointer;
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
        /// Forward double-precision spec with the same pointer-only layout; the type selects the
        /// _64f native calls.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IppsDCTFwdSpec_64f
        {
            private IntPtr _pointer;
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
        /// Inverse double-precision spec, accepted only by the _64f inverse Init, Free,
        /// GetBufferSize and Inverse overloads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IppsDCTInvSpec_64f
        {
            private IntPtr _pointer;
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
        /// Writes the address of a newly allocated spec for the given length through pDCTSpec and
        /// returns a status; the four InitAlloc imports differ only in direction and element type.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTFwdInitAlloc_32f(out IntPtr pDCTSpec, int length, Transform.IppsTransformHint hint);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTInvInitAlloc_32f(out IntPtr pDCTSpec, int length, Transform.IppsTransformHint hint);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTFwdInitAlloc_64f(out IntPtr pDCTSpec, int length, Transform.IppsTransformHint hint);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTInvInitAlloc_64f(out IntPtr pDCTSpec, int length, Transform.IppsTransformHint hint);

        /// <summary>
        /// Each Free import must receive a pointer created by the InitAlloc of the same direction
        /// and element type.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTFwdFree_32f(IntPtr pDCTSpec);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTInvFree_32f(IntPtr pDCTSpec);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTFwdFree_64f(IntPtr pDCTSpec);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTInvFree_64f(IntPtr pDCTSpec);

        /// <summary>
        /// Writes the required work-buffer size in bytes into pSize, which the managed side passes
        /// by ref after setting it to zero.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTFwdGetBufSize_32f(IntPtr pDCTSpec, ref int pSize);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTInvGetBufSize_32f(IntPtr pDCTSpec, ref int pSize);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTFwdGetBufSize_64f(IntPtr pDCTSpec, ref int pSize);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTInvGetBufSize_64f(IntPtr pDCTSpec, ref int pSize);

        /// <summary>
        /// The transform imports take only arrays, a spec pointer and a work buffer. No element
        /// counts cross the boundary, so the length can only come from the spec, and the arrays
        /// must be at least that long.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTFwd_32f(
                   float[] pSrc,
                   float[] pDst,
                   IntPtr pDCTSpec,
                   byte[] pBuffer);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTInv_32f(
                   float[] pSrc,
                   float[] pDst,
                   IntPtr pDCTSpec,
                   byte[] pBuffer);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTFwd_64f(
           double[] pSrc,
           double[] pDst,
           IntPtr pDCTSpec,
           byte[] pBuffer);

        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsDCTInv_64f(
          double[] pSrc,
          double[] pDst,
          IntPtr pDCTSpec,
          byte[] pBuffer);

        /// <summary>
        /// Initializes DCT specification structure
        /// </summary>
        /// <param name="length"></param>
        /// <param name="hint"></param>
        /// <param name="spec"></param>
        public static void Init(int length, Transform.IppsTransformHint hint, out IppsDCTFwdSpec_32f spec)
        {

            // The pointer lands in a local first, so spec is built only after the status has been
            // checked; on failure the exception leaves before spec is assigned.
            IntPtr tmp;
            ErrorHandling.ThrowOnFailure(
                ippsDCTFwdInitAlloc_32f(out tmp, length, hint));
            // A fresh value each time: a spec the caller already held is not freed, so calling
            // Init again without Free keeps both native allocations alive.
            spec = new IppsDCTFwdSpec_32f();
            spec.Pointer = tmp;

        }

        /// <summary>
        /// Initializes DCT specification structure
        /// </summary>
        /// <param name="length"></param>
        /// <param name="hint"></param>
        /// <param name="spec"></param>
        public static void Init(int length, Transform.IppsTransformHint hint, out IppsDCTFwdSpec_64f spec)
        {
            // Same sequence as the float overload, but with the double-precision allocator.
            IntPtr tmp;
            ErrorHandling.ThrowOnFailure(
                ippsDCTFwdInitAlloc_64f(out tmp, length, hint));
            spec = new IppsDCTFwdSpec_64f();
            spec.Pointer = tmp;
        }
        /// <summary>
        /// Initializes inverse DCT specification structure
        /// </summary>
        /// <param name="length"></param>
        /// <param name="hint"></param>
        /// <param name="spec"></param>
        public static void Init(int length, Transform.IppsTransformHint hint, out IppsDCTInvSpec_32f spec)
        {

            IntPtr tmp;
            ErrorHandling.ThrowOnFailure(
                ippsDCTInvInitAlloc_32f(out tmp, length, hint));
            spec = new IppsDCTInvSpec_32f();
            spec.Pointer = tmp;
        }

        /// <summary>
        /// Initializes inverse DCT specification structure
        /// </summary>
        /// <param name="length"></param>
        /// <param name="hint"></param>
        /// <param name="spec"></param>
        public static void Init(int length, Transform.IppsTransformHint hint, out IppsDCTInvSpec_64f spec)
        {
            IntPtr tmp;
            ErrorHandling.ThrowOnFailure(
                ippsDCTInvInitAlloc_64f(out tmp, length, hint));
            spec = new IppsDCTInvSpec_64f();
            spec.Pointer = tmp;
        }

        /// <summary>
        /// Frees DCT specification structure
        /// </summary>
        /// <param name="spec"></param>
        public static void Free(IppsDCTFwdSpec_32f spec)
        {

            // Hands the stored pointer straight to the native free; a default spec with a zero
            // pointer is passed as is, and whatever status comes back goes through ThrowOnFailure.
            ErrorHandling.ThrowOnFailure(
                ippsDCTFwdFree_32f( spec.Pointer));

        }

        /// <summary>
        /// Frees DCT specification structure
        /// </summary>
        /// <param name="spec"></param>
        public static void Free(IppsDCTFwdSpec_64f spec)
        {

            // The struct arrives by value, so the caller's copy keeps its pointer and Valid stays
            // true after this returns; that copy must not be used or freed again.
            ErrorHandling.ThrowOnFailure(
                ippsDCTFwdFree_64f( spec.Pointer));
            
        }
        /// <summary>
        /// Frees inverse DCT specification structure
        /// </summary>
        /// <param name="spec"></param>
        public static void Free(IppsDCTInvSpec_32f spec)
        {

            ErrorHandling.ThrowOnFailure(
                ippsDCTInvFree_32f(spec.Pointer));

        }
        /// <summary>
        /// Frees inverse DCT specification structure
        /// </summary>
        /// <param name="spec"></param>
        public static void Free(IppsDCTInvSpec_64f spec)
        {
            ErrorHandling.ThrowOnFailure(
                ippsDCTInvFree_64f(spec.Pointer));
        }

        /// <summary>
        /// Gets required buffer size in bytes
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static int GetBufferSize(DCT.IppsDCTFwdSpec_32f spec)
        {
            // Starts at zero and is overwritten by the native call through ref; if the call fails,
            // ThrowOnFailure throws and the zero is never returned.
            int result = 0;

            // For example, if the native side reports 512, the caller allocates new byte[512] and
            // passes that one array to every Forward call made with this spec.
            ErrorHandling.ThrowOnFailure(
                ippsDCTFwdGetBufSize_32f(
                spec.Pointer, ref result));

            return result;
        }

        /// <summary>
        /// Gets required buffer size in bytes
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static int GetBufferSize(DCT.IppsDCTFwdSpec_64f spec)
        {
            int result = 0;

            ErrorHandling.ThrowOnFailure(
                ippsDCTFwdGetBufSize_64f(
                spec.Pointer, ref result));

            return result;
        }
        /// <summary>
        /// Gets required buffer size in bytes
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static int GetBufferSize(DCT.IppsDCTInvSpec_32f spec)
        {
            int result = 0;

            ErrorHandling.ThrowOnFailure(
                ippsDCTInvGetBufSize_32f(
                spec.Pointer, ref result));

            return result;
        }
        /// <summary>
        /// Gets required buffer size in bytes
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static int GetBufferSize(DCT.IppsDCTInvSpec_64f spec)
        {
            int result = 0;

            ErrorHandling.ThrowOnFailure(
                ippsDCTInvGetBufSize_64f(
                spec.Pointer, ref result));

            return result;
        }
        /// <summary>
        /// Computes forward Discrete Cosine Transform of a signal
        /// </summary>
        /// <param name="samples"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static float[] Forward(float[] samples, IppsDCTFwdSpec_32f spec, byte[] buffer)
        {

            // Both checks run before any allocation, so a null argument raises an exception
            // carrying ippStsNullPtrErr instead of reaching native code.
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(buffer);
            // The output has exactly the input's length: for 8 samples an 8-element array is
            // created. For this one-dimensional array, GetLength(0) equals Length.
            float[] result = new float[samples.GetLength(0)];

            // Any non-zero status, including a positive warning code, throws here, and the
            // allocated result is then discarded.
            ErrorHandling.ThrowOnFailure(
                ippsDCTFwd_32f(
                   samples,
                   result,
                   spec.Pointer,
                   buffer));

            return result;
        }
        /// <summary>
        /// Computes forward Discrete Cosine Transform of a signal
        /// </summary>
        /// <param name="samples"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static double[] Forward(double[] samples, IppsDCTFwdSpec_64f spec, byte[] buffer)
        {

            // Same flow as the float overload: null checks, an output as long as the input, then
            // the native transform writing into it.
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(buffer);
            double[] result = new double[samples.GetLength(0)];

            ErrorHandling.ThrowOnFailure(
                ippsDCTFwd_64f(
                   samples,
                   result,
                   spec.Pointer,
                   buffer));

            return result;
        }
        /// <summary>
        /// Computes inverse Discrete Cosine Transform of a signal
        /// </summary>
        /// <param name="samples"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static float[] Inverse(float[] samples, IppsDCTInvSpec_32f spec, byte[] buffer)
        {

            // Takes an inverse spec, so the types keep direction and precision matched to the
            // native call.
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(buffer);
            float[] result = new float[samples.GetLength(0)];

            ErrorHandling.ThrowOnFailure(
                ippsDCTInv_32f(
                   samples,
                   result,
                   spec.Pointer,
                   buffer));

            return result;
        }
        /// <summary>
        /// Computes inverse Discrete Cosine Transform of a signal
        /// </summary>
        /// <param name="samples"></param>
        /// <param name="spec"></param>
        /// <param name="buffer"></param>
        public static double[] Inverse(double[] samples, IppsDCTInvSpec_64f spec, byte[] buffer)
        {

            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(buffer);
            // A new output array is allocated on every call, while the work buffer comes from the
            // caller and can be reused across calls with the same spec.
            double[] result = new double[samples.GetLength(0)];
            ErrorHandling.ThrowOnFailure(
                ippsDCTInv_64f(
                   samples,
                   result,
                   spec.Pointer,
                   buffer));

            return result;
        }
    }
}
