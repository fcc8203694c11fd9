/*
 * Wraps the native convolution routine for float and double arrays. Each overload null-checks both
 * inputs, allocates a result sized for the full linear convolution, lets the native call fill it,
 * and turns a failing status into an exception through ErrorHandling.ThrowOnFailure.
 */
using System.Runtime.InteropServices;

namespace BraneRix.SignalProcessing.IPP
{
    /// <summary>
    /// Convolution Operations
    /// </summary>
    public class Convolution
    {
        #region Imports
        /// <summary>
        /// Both imports resolve this library name when first called, so the DLL must be findable at
        /// runtime.
        /// </summary>
        private const string IPPSPX = "ippspx.dll";

        /// <summary>
        /// pDst is marshalled [In][Out], so native code writes into the caller's array, which must
        /// already hold lenSrc1+lenSrc2-1 elements.
        /// </summary>
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsConv_32f(
                                                [In] float[] pSrc1,
                                                [In] int lenSrc1,
                                                [In] float[] pSrc2,
                                                [In] int lenSrc2,
                                                [In] [Out] float[] pDst
                                             );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsConv_64f(
                                             [In] double[] pSrc1,
                                             [In] int lenSrc1,
                                             [In] double[] pSrc2,
                                             [In] int lenSrc2,
                                             [In] [Out] double[] pDst
                                         );

        #endregion
        /// <summary>
        /// Performs calculation of convolution for pSrc1 and pSrc2
        /// <remarks>
        /// </remarks>
        /// <param name="src1">source vector1</param>
        /// <param name="src2">source vector2</param>
        public static float[] Convolute(float[] src1, float[] src2)
        {
            ErrorHandling.ThrowOnNull(src1);
            ErrorHandling.ThrowOnNull(src2);
            // A full linear convolution has n1+n2-1 samples, e.g. lengths 3 and 4 give 6; two
            // empty inputs give -1 and the allocation throws.
            long length = (src1.GetLength(0) + src2.GetLength(0)) - 1;
           
            float[] dst = new float[length];
            // Whole arrays are convolved because their own lengths are passed; a failing status
            // throws before dst is returned.
            ErrorHandling.ThrowOnFailure(ippsConv_32f(
                src1,
                src1.GetLength(0),
                src2,
                src2.GetLength(0),
                dst
                ));
            return dst;
        }

        /// <summary>
        /// Performs calculation of convolution for pSrc1 and pSrc2
        /// <remarks>
        /// </remarks>
        /// <param name="src1">source vector1</param>
        /// <param name="src2">source vector2</param>
        public static double[] Convolute(double[] src1, double[] src2)
        {
            ErrorHandling.ThrowOnNull(src1);
            ErrorHandling.ThrowOnNull(src2);
            // Same sizing rule as the float overload: lengths 5 and 2 give 6 outputs.
            long length = (src1.GetLength(0) + src2.GetLength(0)) - 1;

            double[] dst = new double[length];
            ErrorHandling.ThrowOnFailure(ippsConv_64f(
                src1,
                src1.GetLength(0),
                src2,
                src2.GetLength(0),
                dst
                ));
            return dst;
        }
    }
}
