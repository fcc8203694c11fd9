/*
 * Applies the native IPP median filter to float and double sample arrays, either into a newly
 * allocated array or in place. maskSize is passed through unchanged. Each wrapper accepts both the
 * no-error status and the even-mask-size status as success, and any other status goes to
 * ThrowOnFailure.
 */
using System;
using System.Runtime.InteropServices;
using static BraneRix.SignalProcessing.IPP.ErrorHandling;

namespace BraneRix.SignalProcessing.IPP
{
    public class MedianFilter
    {
        #region IPP Import Methods

        //Non In Place
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsFilterMedian_32f(Single[] pSrc, Single[] pDst, int len, int maskSize);
        
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsFilterMedian_64f(Double[] pSrc, Double[] pDst, int len, int maskSize);
        
        //In Place
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsFilterMedian_32f_I(Single[] pSrcDst, int len, int maskSize);
        
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsFilterMedian_64f_I(Double[] pSrcDst, int len, int maskSize);

        #endregion
        
        #region public Static Methods

        public static Single[] Filter(Single[] samples, int maskSize)
        {
            ThrowOnNull(samples);
            Single[] destination = new Single[samples.GetLength(0)];
            StatusCodes result = ippsFilterMedian_32f(samples, destination, samples.GetLength(0), maskSize);
            // The even-mask-size status is treated like success here, so the filled destination is
            // returned and that status never reaches ThrowOnFailure.
            if (result == StatusCodes.ippStsNoErr || result == StatusCodes.ippStsEvenMedianMaskSize)
                return destination;
            ThrowOnFailure(result);
            // This line is reached only if ThrowOnFailure returns for the status, in which case
            // the caller gets null rather than the buffer.
            return null;
        }

        public static void Filter(ref Single[] samples, int maskSize)
        {
            ThrowOnNull(samples);
            // Overwrites the contents of samples in place; the array reference passed by ref is
            // not replaced.
            StatusCodes result = ippsFilterMedian_32f_I(samples, samples.GetLength(0), maskSize);
            if (result == StatusCodes.ippStsNoErr || result == StatusCodes.ippStsEvenMedianMaskSize)
                return;
            ThrowOnFailure(result);
        }

        public static Double[] Filter(Double[] samples, int maskSize)
        {
            ThrowOnNull(samples);
            Double[] destination = new Double[samples.GetLength(0)];

            // The destination has the same length as the input, and the input array is left
            // unchanged.
            StatusCodes result = ippsFilterMedian_64f(samples, destination, samples.GetLength(0), maskSize);
            if (result == StatusCodes.ippStsNoErr || result == StatusCodes.ippStsEvenMedianMaskSize)
                return destination;
            ThrowOnFailure(result);
            return null;
        }

        public static void Filter(ref Double[] samples, int maskSize)
        {
            ThrowOnNull(samples);
            StatusCodes result = ippsFilterMedian_64f_I(samples, samples.GetLength(0), maskSize);
            if (result == StatusCodes.ippStsNoErr || result == StatusCodes.ippStsEvenMedianMaskSize)
                return;
            ThrowOnFailure(result);
        }

        #endregion
    }
}
