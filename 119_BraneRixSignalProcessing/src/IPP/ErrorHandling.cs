using System;
using System.Runtime.InteropServices;

namespace BraneRix.SignalProcessing.IPP
{
	/// <summary>
	/// Error codes as defined in ippdefs.h.
	/// </summary>
	public class ErrorHandling
	{
		[DllImport("ippcore.dll")]  private static extern string ippCoreGetStatusString(StatusCodes code);
		
		/// <summary>
		/// The numeric values are the status codes the native library returns, so members must keep
		/// these exact values; zero alone means success.
		/// </summary>
		public enum StatusCodes 
		{
			//
			//These are the error codes as defined in the ipp.h file
			//
			ippStsToneMagnErr = -38,//   Tone magnitude is negative or zero or greater than 1.
			ippStsToneFreqErr =-37,//    Tone frequency is negative or zero or is greater than or equal to half the sample frequency.
			ippStsTonePhaseErr = -36,//   Tone phase is negative or zero or greater than 2*PI.
			ippStsTrnglMagnErr = -35,//   Triangle magnitude is negative or zero or greater than 1.
			ippStsTrnglFreqErr = -34,//   Triangle frequency is negative or zero or is greater than or equal to half the sample frequency.
			ippStsTrnglPhaseErr = -33,//   Triangle phase is negative or zero or greater than 2*PI.
			ippStsTrnglAsymErr = -32,//   Triangle asymmetry is less than -PI or is greater than or equal to or greater than PI.
			ippStsHugeWinErr = -31,//   Kaiser window is too big for the given alpha value.
			ippStsJaehneErr = -30,//   Magnitude value is negative.
			ippStsStepErr = -29,//   Step value is negative or zero.
			ippStsDlyLineIndexErr = -28,//   Initialized value of delay lines index is negative or exceeding dlyLineIndex value.
			ippStsStrideErr = -27,//   Stride value is less than row length.
			ippStsEpsValErr = -26,//   Negative epsilon value.
			ippStsScaleRangeErr = -25,//   Bad scaleFactor value in the integer down scaling functions.
			ippStsThresholdErr = -24,//   At least one of the threshold values is negative.
			ippStsWtOffsetErr = -23,//   Negative or zero offset.
			ippStsAnchorErr = -22,//   Anchor point is outside the mask.
			ippStsMaskSizeErr = -21,//   Wavelet mask size is equal to zero.
			ippStsShiftErr = -20,//   Shift value is less than zero.
			ippStsSampleFactorErr = -19,//   Sampling factor value is less than 1.
			ippStsSamplePhaseErr = -18,//   Sampling phase value is negative or exceeding sample factor value.
			ippStsFIRMRFactorErr = -17,//   FIR interpoation rate value is less or equal to zero.
			ippStsFIRMRPhaseErr = -16,//   FIR interpoation phase value is negative or exceeding interpoation rate value.
			ippStsRelFreqErr = -15,//   Relative frequency value exceeds 0.5 or is negative in the LowPassFilter, HighPassFilter or BandpassFilter functions.
			ippStsFIRLenErr = -14,//   Length of the FIR filter is less than or equal to zero, or the length of the bandpass FIR filter is less than three.
			ippStsIIROrderErr = -13,//   IIR filter order is either negative or zero or odd, or its value not supported by the particular function.
			ippStsResizeFactorErr = -12,//   Resize factor(s) is less than or equal to zero.
			ippStsDivByZeroErr = -11,//   An attempt to divide by zero.
			ippStsInterpolationErr = -10,//   Invalid inperpolation mode.
			ippStsMirrorFlipErr = -9,//   Invalid flip mode.
			ippStsMoment00ZeroErr = -8,//   Moment value(s) m_00 or m_00 * m_00 - m_20 * m_02 - m_11 * m_11 is equal to zero.
			ippStsThreshNegLevelErr = -7,//   Negative value of the level in the Threshold operations.
			ippStsContextMatchErr = -6,//   Context parameter doesnt match the operation.
			ippStsFftFlagErr = -5,//   Invalid value of the FFT flag parameter.
			ippStsFftOrderErr = -4,//   Invalid value of the FFT order parameter.
			ippStsMemAllocErr = -3,//   Memory allocation error.
			ippStsNullPtrErr = -2,//   Null pointer error.
			ippStsSizeErr = -1,//   Wrong value of data size.
			ippStsNoErr = 0,//   No errors.
			ippStsNoOperation = 1,//   No operation.
			ippStsMisalignedBuf = 2,//   Invalid pointer alignment - either on input or output or both.
			ippStsSqrtNegArg = 3,//   Square root of negative argument.
			ippStsInvByZero = 4,//   Inverse butterfly: Division by 0 error.
			ippStsEvenMedianMaskSize = 5,//   Even mask size error (even median).
			ippStsDivByZero = 6,//   Division by 0 error.
			ippStsLnZeroArg = 7,//   Natural logarithm: One or several arguments are equal to zero. 
			ippStsLnNegArg = 8,//   Natural logarithm: One or several arguments are negative.
			ippStsNanArg = 9,//   Invalid floating-point argument -- one or several arguments (floats or doubles) are either QNaN or SNaN.
			};

		/// <summary>
		/// Public constructor
		/// </summary>
		public ErrorHandling()
		{
		}

		/// <summary>
		/// If the status code is not NoErrors, throws a new IPPException.
		/// </summary>
		/// <param name="code">status code to check</param>
		public static void ThrowOnFailure(StatusCodes code)
		{
			// Any nonzero code throws, including positive ones such as ippStsNoOperation or
			// ippStsMisalignedBuf, so only ippStsNoErr returns normally.
			if (code != 0)
			{
				throw new IPPException(code);
			}
		}

		/// <summary>
		/// Checks whether a reference variable is null. If true, throws an IPPException
		/// with a StatusCode set to NullPtrErr.
		/// </summary>
		/// <param name="data">The data object to test.</param>
		public static void ThrowOnNull(object data)
		{
			// A boxed value type is never null, so only null references and empty nullables reach
			// the throw.
			if (data == null)
			{
				// Reuses the native null-pointer code so callers can handle managed null arguments
				// and native failures through the same StatusCode.
				throw new IPPException(StatusCodes.ippStsNullPtrErr);
			}
		}
	}
}
