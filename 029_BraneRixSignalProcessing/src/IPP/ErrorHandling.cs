/*
 * Turns native status codes into exceptions for the transform wrappers. Every native call in DCT,
 * DFT and FFT goes through ThrowOnFailure, and their input arrays are checked by ThrowOnNull
 * first. Bad arguments and native errors therefore both reach the caller as an IPPException built
 * from a StatusCodes value.
 */
using System.Runtime.InteropServices;
namespace BraneRix.SignalProcessing.IPP
{
    public class ErrorHandling
    {
         [DllImport("ippcore.dll")]
        private static extern string ippCoreGetStatusString(StatusCodes statusCode); 
        /// <summary>
        /// Status values returned by the native calls: zero is success, negative values are errors
        /// and positive ones are warnings.
        /// </summary>
        public enum StatusCodes : int
        {
            ippStsToneMagnErr = -38,
            ippStsToneFreqErr = -37,
            ippStsTonePhaseErr = -36,
            ippStsTrnglMagnErr = -35,
            ippStsTrnglFreqErr = -34,
            ippStsTrnglPhaseErr = -33,
            ippStsTrnglAsymErr = -32,
            ippStsHugeWinErr = -31,
            ippStsJaehneErr = -30,
            ippStsStepErr = -29,
            ippStsDlyLineIndexErr = -28,
            ippStsStrideErr = -27,
            ippStsEpsValErr = -26,
            ippStsScaleRangeErr = -25,
            ippStsThresholdErr = -24,
            ippStsWtOffsetErr = -23,
            ippStsAnchorErr = -22,
            ippStsMaskSizeErr = -21,
            ippStsShiftErr = -20,
            ippStsSampleFactorErr = -19,
            ippStsSamplePhaseErr = -18,
            ippStsFIRMRFactorErr = -17,
            ippStsFIRMRPhaseErr = -16,
            ippStsRelFreqErr = -15,
            ippStsFIRLenErr = -14,
            ippStsIIROrderErr = -13,
            ippStsResizeFactorErr = -12,
            ippStsDivByZeroErr = -11,
            ippStsInterpolationErr = -10,
            ippStsMirrorFlipErr = -9,
            ippStsMoment00ZeroErr = -8,
            ippStsThreshNegLevelErr = -7,
            ippStsContextMatchErr = -6,
            ippStsFftFlagErr = -5,
            ippStsFftOrderErr = -4,
            ippStsMemAllocErr = -3,
            ippStsNullPtrErr = -2,
            ippStsSizeErr = -1,
            ippStsNoErr = 0,
            ippStsNoOperation = 1,
            ippStsMisalignedBuf = 2,
            ippStsSqrtNegArg = 3,
            ippStsInvByZero = 4,
            ippStsEvenMedianMaskSize = 5,
            ippStsDivByZero = 6,
            ippStsLnZeroArg = 7,
            ippStsLnNegArg = 8,
            ippStsNanArg = 9,
        }
        


         /// <summary>
         /// Treats every non-zero value as failure, so a warning such as ippStsMisalignedBuf (2)
         /// throws just like ippStsSizeErr (-1).
         /// </summary>
         public static void ThrowOnFailure(StatusCodes code)
        {
            if (code != StatusCodes.ippStsNoErr)
            {
                IPPException ex = new IPPException(code);
                throw ex;
            }
        }



        /// <summary>
        /// Reports null with the same exception type as native failures, using ippStsNullPtrErr
        /// (-2), so callers handle one exception type for both.
        /// </summary>
        public static void ThrowOnNull(object data)
        {
            if (data == null)
            {
                IPPException e = new IPPException(StatusCodes.ippStsNullPtrErr);
                throw e;
            }
        }
    }
}
