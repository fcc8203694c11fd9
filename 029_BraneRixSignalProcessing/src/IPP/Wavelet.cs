using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace BraneRix.SignalProcessing.IPP
{
    /// <summary>
    /// Static wrappers over the native wavelet routines. Each native status code goes through
    /// ErrorHandling.ThrowOnFailure, so a failed call throws instead of returning. A state made by
    /// Init stays allocated until the matching Free is called.
    /// </summary>
    public class Wavelet
    {

        #region [IPP32b Dll imports]
        /// <summary>
        /// Allocates native state that holds copies of both tap sets and their offsets. It must be
        /// released with ippsWTFwdFree_32f, not the inverse free.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsWTFwdInitAlloc_32f(out IntPtr pState,
            [MarshalAs(UnmanagedType.LPArray)] float[] pTapsLow, int lenLow, int offsLow,
            [MarshalAs(UnmanagedType.LPArray)] float[] pTapsHigh, int lenHigh, int offsHigh);
        /// <summary>
        /// Inverse counterpart of the forward init. Its state must be released with
        /// ippsWTInvFree_32f.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsWTInvInitAlloc_32f(out IntPtr pState,  
				[MarshalAs(UnmanagedType.LPArray)] float[] pTapsLow, int lenLow, int offsLow,
				[MarshalAs(UnmanagedType.LPArray)] float[] pTapsHigh, int lenHigh, int offsHigh);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTFwdFree_32f(IntPtr pState);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTInvFree_32f(IntPtr pState); 
		/// <summary>
		/// dstLen is the length of each output band, and the source holds twice that many samples.
		/// </summary>
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTFwd_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDstLow,
			[MarshalAs(UnmanagedType.LPArray)] float[] pDstHigh, int dstLen, IntPtr pState);
		/// <summary>
		/// srcLen is the length of each input band, and pDst must hold 2 * srcLen samples.
		/// </summary>
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTInv_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrcLow, [MarshalAs(UnmanagedType.LPArray)] float[] pSrcHigh,
			int srcLen, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, IntPtr pState);
		/// <summary>
		/// The delay-line arrays are passed straight through, so their sizes must match what the
		/// state expects for its tap lengths and offsets.
		/// </summary>
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTFwdSetDlyLine_32f(IntPtr pState, [MarshalAs(UnmanagedType.LPArray)] float[] pDlyLow, [MarshalAs(UnmanagedType.LPArray)] float[] pDlyHigh);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTFwdGetDlyLine_32f(IntPtr pState, [MarshalAs(UnmanagedType.LPArray)] float[] pDlyLow, [MarshalAs(UnmanagedType.LPArray)] float[] pDlyHigh);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTInvSetDlyLine_32f(IntPtr pState, [MarshalAs(UnmanagedType.LPArray)] float[] pDlyLow, [MarshalAs(UnmanagedType.LPArray)] float[] pDlyHigh);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTInvGetDlyLine_32f(IntPtr pState, [MarshalAs(UnmanagedType.LPArray)] float[] pDlyLow, [MarshalAs(UnmanagedType.LPArray)] float[] pDlyHigh);
		/// <summary>
		/// lenSrc is the full source length; each output band holds half of it, rounded down.
		/// </summary>
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTHaarFwd_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, int lenSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDstLow, [MarshalAs(UnmanagedType.LPArray)] float[] pDstHigh);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTHaarFwd_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrc, int lenSrc, [MarshalAs(UnmanagedType.LPArray)] double[] pDstLow, [MarshalAs(UnmanagedType.LPArray)] double[] pDstHigh);
		/// <summary>
		/// lenDst is passed the reconstructed length by the callers below, not the band length.
		/// </summary>
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTHaarInv_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrcLow, [MarshalAs(UnmanagedType.LPArray)] float[] pSrcHigh, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, int lenDst);		
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWTHaarInv_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrcLow, [MarshalAs(UnmanagedType.LPArray)] double[] pSrcHigh, [MarshalAs(UnmanagedType.LPArray)] double[] pDst, int lenDst);

		#endregion
		/// <summary>
		/// This class holds a pointer to a native IPP Wavelet forward state structure.
		/// </summary>
		public struct IppsWTFwdState_32f
		{
			/// <summary>
			/// Declare the pointer
			/// </summary>
			private IntPtr _pointer;
			/// <summary>
			/// Property for _pointer
			/// </summary>
			internal IntPtr Pointer { get { return this._pointer; } set { this._pointer = value; } }
			/// <summary>
			/// Indicates whether the pointer is a valid state structure
			/// </summary>
            public bool Valid { get { return this._pointer != IntPtr.Zero; } }
		}

		/// <summary>
		/// This class holds a pointer to a native IPP Wavelet inverse state structure.
		/// </summary>
		public struct IppsWTInvState_32f
		{
			private IntPtr _pointer;
            internal IntPtr Pointer { get { return this._pointer; } set { this._pointer = value; } }
            /// <summary>
            /// A default struct holds a zero pointer and reports Valid as false.
            /// </summary>
            public bool Valid { get { return this._pointer != IntPtr.Zero; } }
		}
		/// <summary>
		/// Initializes the Wavelet Forward State structure.
		/// </summary>
		/// <param name="lowTaps">Low-pass filter taps.</param>
		/// <param name="offsLow">Low-pass offset.</param>
		/// <param name="highTaps">High-pass filter taps.</param>
		/// <param name="offsHigh">High-pass offset.</param>
		/// <param name="spec">Wavelet Forward State structure.</param>
		public static void Init(float[] lowTaps, int offsLow, float[] highTaps, int offsHigh, out IppsWTFwdState_32f spec)
		{
			// The native call writes the pointer. Tap lengths come from the arrays, so a null taps
			// array throws NullReferenceException before the native call.
			IntPtr r; 
			ErrorHandling.ThrowOnFailure(ippsWTFwdInitAlloc_32f(out r, lowTaps, lowTaps.GetLength(0), offsLow, highTaps, highTaps.GetLength(0), offsHigh));
			// The returned struct is a value copy of the pointer. Freeing through one copy leaves
			// the others pointing at released memory.
			spec = new IppsWTFwdState_32f();
			spec.Pointer = r;
		}
		/// <summary>
		/// Initializes the Wavelet Inverse State structure.
		/// </summary>
		/// <param name="lowTaps">Low-pass filter taps.</param>
		/// <param name="offsLow">Low-pass offset.</param>
		/// <param name="highTaps">High-pass filter taps.</param>
		/// <param name="offsHigh">High-pass offset.</param>
		/// <param name="spec">Wavelet Inverse State structure.</param>
		public static void Init(float[] lowTaps, int offsLow, float[] highTaps, int offsHigh, out IppsWTInvState_32f spec)
		{
			// Same contract as the forward Init: a null taps array throws before any native
			// allocation.
			IntPtr r; 
			ErrorHandling.ThrowOnFailure(ippsWTInvInitAlloc_32f(out r, lowTaps, lowTaps.GetLength(0), offsLow, highTaps, highTaps.GetLength(0), offsHigh));
			spec = new IppsWTInvState_32f();
			spec.Pointer = r;
		}
		/// <summary>
		/// Frees memory used by the Wavelet Forward State structure.
		/// </summary>
		/// <param name="spec">Wavelet Forward State structure pointer.</param>
		public static void Free(IppsWTFwdState_32f spec)
		{
			// Spec is a struct passed by value, so the caller's copy keeps its pointer and still
			// reports Valid after this call. Calling Free twice on the same pointer passes
			// released memory back to the native library.
			ErrorHandling.ThrowOnFailure(ippsWTFwdFree_32f(spec.Pointer));
		}
		/// <summary>
		/// Frees memory used by the Wavelet Inverse State structure.
		/// </summary>
		/// <param name="spec">Wavelet Inverse State structure pointer.</param>
		public static void Free(IppsWTInvState_32f spec)
		{
			ErrorHandling.ThrowOnFailure(ippsWTInvFree_32f(spec.Pointer));
		}
		/// <summary>
		/// Gets the low and high pass delay line values from the specified Wavelet forward state structure.
		/// </summary>
		/// <param name="lowTaps">Low-pass filter taps.</param>
		/// <param name="highTaps">High-pass filter taps.</param>
		/// <param name="spec">Wavelet Forward State structure.</param>
		public static void GetDelayLine(ref float[] lowTaps, ref float[] highTaps, IppsWTFwdState_32f spec)
		{
			ErrorHandling.ThrowOnNull(lowTaps);
			ErrorHandling.ThrowOnNull(highTaps);
			// The arrays are filled in place. The ref modifier never reassigns them, so the
			// caller's arrays must already have the delay-line sizes.
			ErrorHandling.ThrowOnFailure(ippsWTFwdGetDlyLine_32f(spec.Pointer, lowTaps, highTaps));
		}
		/// <summary>
		/// Gets the low and high pass delay line values from the specified Wavelet inverse state structure.
		/// </summary>
		/// <param name="lowTaps">Low-pass filter taps.</param>
		/// <param name="highTaps">High-pass filter taps.</param>
		/// <param name="spec">Wavelet Inverse State structure.</param>
		public static void GetDelayLine(ref float[] lowTaps, ref float[] highTaps, IppsWTInvState_32f spec)
		{
			ErrorHandling.ThrowOnNull(lowTaps);
			ErrorHandling.ThrowOnNull(highTaps);
			ErrorHandling.ThrowOnFailure(ippsWTInvGetDlyLine_32f(spec.Pointer, lowTaps, highTaps));
		}
		/// <summary>
		/// Sets the low and high pass delay line values in the specified Wavelet forward state structure.
		/// </summary>
		/// <param name="lowTaps">Low-pass filter taps.</param>
		/// <param name="highTaps">High-pass filter taps.</param>
		/// <param name="spec">Wavelet Forward State structure.</param>
		public static void SetDelayLine(float[] lowTaps, float[] highTaps, IppsWTFwdState_32f spec)
		{
			ErrorHandling.ThrowOnNull(lowTaps);
			ErrorHandling.ThrowOnNull(highTaps);
			ErrorHandling.ThrowOnFailure(ippsWTFwdSetDlyLine_32f(spec.Pointer, lowTaps, highTaps));
		}
		/// <summary>
		/// Sets the low and high pass delay line values in the specified Wavelet inverse state structure.
		/// </summary>
		/// <param name="lowTaps">Low-pass filter taps.</param>
		/// <param name="highTaps">High-pass filter taps.</param>
		/// <param name="spec">Wavelet Inverse State structure.</param>
		public static void SetDelayLine(float[] lowTaps, float[] highTaps, IppsWTInvState_32f spec)
		{
			ErrorHandling.ThrowOnNull(lowTaps);
			ErrorHandling.ThrowOnNull(highTaps);
			ErrorHandling.ThrowOnFailure(ippsWTInvSetDlyLine_32f(spec.Pointer, lowTaps, highTaps));
		}

		/// <summary>
		/// Performs the forward wavelet transform by using the specified wavelet forward state structure. The destination arrays are length adjusted to the source size.
		/// </summary>
		/// <param name="samples">Array containing the original signal to be transformed.</param>
		/// <param name="dstLow">Array to receive the low pass parameters created by the wavelet transform.</param>
		/// <param name="dstHigh">Array to receive the high pass parameters created by the wavelet transform.</param>
		/// <param name="spec">A wavelet forward state structure</param>
		public static void Forward(float[] samples, out float[] dstLow, out float[] dstHigh, IppsWTFwdState_32f spec)
		{
			ErrorHandling.ThrowOnNull(samples);
			// Odd lengths drop the last sample from the count. For example, 9 samples give 4
			// values per band, and the native call reads 8 of them.
			int len = samples.GetLength(0) / 2;
			dstLow = new float[len];
			dstHigh = new float[len];
			// The length passed is the per-band length, not the source length.
			ErrorHandling.ThrowOnFailure(ippsWTFwd_32f(samples, dstLow, dstHigh, len, spec.Pointer));
		}
		/// <summary>
		/// Performs the forward wavelet transform by using the specified wavelet forward state structure. The length of the destination arrays remains unchanged.
		/// </summary>
		/// <param name="samples">Array containing the original signal to be transformed.</param>
		/// <param name="dstLow">Array to receive the low pass parameters created by the wavelet transform.</param>
		/// <param name="dstHigh">Array to receive the high pass parameters created by the wavelet transform.</param>
		/// <param name="spec">A wavelet forward state structure</param>
		public static void Forward(float[] samples, float[] dstLow, float[] dstHigh, IppsWTFwdState_32f spec)
		{
			ErrorHandling.ThrowOnNull(samples);
			ErrorHandling.ThrowOnNull(dstLow);
			ErrorHandling.ThrowOnNull(dstHigh);
			// The band length comes from dstLow only. dstHigh must be at least as long, and
			// samples at least twice as long, for the native call to stay in bounds.
			int len = dstLow.GetLength(0);
			ErrorHandling.ThrowOnFailure(ippsWTFwd_32f(samples, dstLow, dstHigh, len, spec.Pointer));
		}
		/// <summary>
		/// Performs the inverse wavelet transform using the specified wavelet inverse state structure. The length of the reconstructed signal is 2x the length of the wavelet parameters.
		/// </summary>
		/// <param name="srcLow">Array containing low-pass wavelet parameters.</param>
		/// <param name="srcHigh">Array containing high-pass wavelet parameters.</param>
		/// <param name="spec">A wavelet inverse state structure</param>
		/// <returns></returns>
		public static float[] Inverse(float[] srcLow, float[] srcHigh, IppsWTInvState_32f spec)
		{
			ErrorHandling.ThrowOnNull(srcHigh);
			ErrorHandling.ThrowOnNull(srcLow);
			// The output length is twice srcLow's length. srcHigh is assumed to be the same length
			// and is never checked against it.
			float[] retVal = new float[srcLow.GetLength(0) * 2];
			ErrorHandling.ThrowOnFailure(ippsWTInv_32f(srcLow, srcHigh, srcLow.Length, retVal, spec.Pointer));
			return retVal;
		}
		/// <summary>
		/// Performs a Haar wavelet transform using a 2x oversampling method of the source. The length of the destination arrays are adjusted to the source.
		/// </summary>
		/// <param name="source">Array containing the original signal to be transformed.</param>
		/// <param name="dstLow">Array to receive the low pass parameters created by the wavelet transform.</param>
		/// <param name="dstHigh">Array to receive the high pass parameters created by the wavelet transform.</param>
		public static void HaarForward(float[] source, out float[] dstLow, out float[] dstHigh)
		{
			ErrorHandling.ThrowOnNull(source);
			// Half the source length, rounded down, for each band. For example, 7 samples give 3
			// per band.
			int len = source.GetLength(0) / 2;
			dstLow = new float[len];
			dstHigh = new float[len];
			// The full source length is passed, odd or not, so the native routine decides how to
			// treat a trailing sample.
			ErrorHandling.ThrowOnFailure(ippsWTHaarFwd_32f(source, source.Length, dstLow, dstHigh));
		}
		/// <summary>
		/// Performs a Haar wavelet transform using a 2x oversampling method of the source. The length of the destination arrays remains unchanged.
		/// </summary>
		/// <param name="source">Array containing the original signal to be transformed.</param>
		/// <param name="dstLow">Array to receive the low pass parameters created by the wavelet transform.</param>
		/// <param name="dstHigh">Array to receive the high pass parameters created by the wavelet transform.</param>
		public static void HaarForward(float[] source, float[] dstLow, float[] dstHigh)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnNull(dstLow);
			ErrorHandling.ThrowOnNull(dstHigh);
			// The destination lengths are not checked here. Each must hold at least half the
			// source length.
			ErrorHandling.ThrowOnFailure(ippsWTHaarFwd_32f(source, source.Length, dstLow, dstHigh));
		}
		/// <summary>
		/// Performs a Haar wavelet transform using a 2x oversampling method of the source. The length of the destination arrays are adjusted to the source.
		/// </summary>
		/// <param name="source">Array containing the original signal to be transformed.</param>
		/// <param name="dstLow">Array to receive the low pass parameters created by the wavelet transform.</param>
		/// <param name="dstHigh">Array to receive the high pass parameters created by the wavelet transform.</param>
		public static void HaarForward(double[] source, out double[] dstLow, out double[] dstHigh)
		{
			ErrorHandling.ThrowOnNull(source);
			int len = source.GetLength(0) / 2;
			dstLow = new double[len];
			dstHigh = new double[len];
			ErrorHandling.ThrowOnFailure(ippsWTHaarFwd_64f(source, source.Length, dstLow, dstHigh));
		}
		/// <summary>
		/// Performs a Haar wavelet transform using a 2x oversampling method of the source. The length of the destination arrays remains unchanged.
		/// </summary>
		/// <param name="source">Array containing the original signal to be transformed.</param>
		/// <param name="dstLow">Array to receive the low pass parameters created by the wavelet transform.</param>
		/// <param name="dstHigh">Array to receive the high pass parameters created by the wavelet transform.</param>
		public static void HaarForward(double[] source, double[] dstLow, double[] dstHigh)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnNull(dstLow);
			ErrorHandling.ThrowOnNull(dstHigh);
			ErrorHandling.ThrowOnFailure(ippsWTHaarFwd_64f(source, source.Length, dstLow, dstHigh));
		}
		/// <summary>
		/// Performs the inverse Haar wavelet transform. The length of the reconstructed signal is 2x the length of the wavelet parameters.
		/// </summary>
		/// <param name="srcLow">Array containing low-pass wavelet parameters.</param>
		/// <param name="srcHigh">Array containing high-pass wavelet parameters.</param>
		/// <returns></returns>
		public static float[] HaarInverse(float[] srcLow, float[] srcHigh)
		{
			ErrorHandling.ThrowOnNull(srcHigh);
			ErrorHandling.ThrowOnNull(srcLow);
			// The reconstructed length is twice the band length. For example, 4 low and 4 high
			// values give 8 samples.
			float[] retVal = new float[srcLow.GetLength(0) * 2];
			// The reconstructed length goes in the lenDst slot of the native signature, as it does in the
			// double overload.
			ErrorHandling.ThrowOnFailure(ippsWTHaarInv_32f(srcLow, srcHigh, retVal, retVal.Length));
			return retVal;
		}
		/// <summary>
		/// Performs the inverse Haar wavelet transform. The length of the reconstructed signal is 2x the length of the wavelet parameters.
		/// </summary>
		/// <param name="srcLow">Array containing low-pass wavelet parameters.</param>
		/// <param name="srcHigh">Array containing high-pass wavelet parameters.</param>
		/// <returns></returns>
		public static double[] HaarInverse(double[] srcLow, double[] srcHigh)
		{
			ErrorHandling.ThrowOnNull(srcHigh);
			ErrorHandling.ThrowOnNull(srcLow);
			double[] retVal = new double[srcLow.GetLength(0) * 2];
			// The reconstructed length goes in the lenDst slot, as in the float overload; retVal is
			// twice the band length.
			ErrorHandling.ThrowOnFailure(ippsWTHaarInv_64f(srcLow, srcHigh, retVal, retVal.Length));
			return retVal;
		}

    }
}
