using System.Runtime.InteropServices;

namespace BraneRix.SignalProcessing.IPP
{
    /// <summary>
    /// Correlation operations
    /// </summary>
    public class Correlation
    {
        #region enums
        /// <summary>
        /// Correlation Types
        /// </summary>
        public enum CorrelationType
        {
            /// <summary>
            /// Result scaled by 1
            /// </summary>
            Normal = 0x0001,
            /// <summary>
            /// Result normalized, scale by dividing by signal length
            /// </summary>
            Biased = 0x0002,
            /// <summary>
            /// Result normalized, scale by dividing by signal length - Lag
            /// </summary>
            Unbiased = 0x0003
        };
        #endregion
        #region imports
        /// <summary>
        /// All imports in this class bind to the same native library name.
        /// </summary>
        private const string IPPSPX = "ippspx.dll";

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsAutoCorr_32f(
                                          [In] float[] pSrc,
                                          [In] int srcLen,
                                          [In] [Out] float[] pDst,
                                          [In] int dstLen 
                                         );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsAutoCorr_NormA_32f(
                                          [In] float[] pSrc,
                                          [In] int srcLen,
                                          [In] [Out] float[] pDst,
                                          [In] int dstLen
                                         );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsAutoCorr_NormB_32f(
                                          [In] float[] pSrc,
                                          [In] int srcLen,
                                          [In] [Out] float[] pDst,
                                          [In] int dstLen
                                         );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsAutoCorr_64f(
                                          [In] double[] pSrc,
                                          [In] int srcLen,
                                          [In] [Out] double[] pDst,
                                          [In] int dstLen
                                         );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsAutoCorr_NormA_64f(
                                          [In] double[] pSrc,
                                          [In] int srcLen,
                                          [In] [Out] double[] pDst,
                                          [In] int dstLen
                                         );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsAutoCorr_NormB_64f(
                                          [In] double[] pSrc,
                                          [In] int srcLen,
                                          [In] [Out] double[] pDst,
                                          [In] int dstLen
                                         );

        /// <summary>
        /// lowLag sets the first lag computed, and dstLen sets how many consecutive lags follow it.
        /// </summary>
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsCrossCorr_32f(
                                          [In] float[] pSrc1,
                                          [In] int len1,
                                          [In] float[] pSrc2,
                                          [In] int len2,
                                          [In] [Out]float[] pDst,
                                          [In] int dstLen,
                                          [In] int lowLag
                                         );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsCrossCorr_64f(
                                          [In] double[] pSrc1,
                                          [In] int len1,
                                          [In] double[] pSrc2,
                                          [In] int len2,
                                          [In] [Out]double[] pDst,
                                          [In] int dstLen,
                                          [In] int lowLag
                                         );
#endregion
        /// <summary>
        /// Calculates the auto correlation, based on the specified <see cref="CorrelationType"/>
        /// <see cref="Correlation.CorrelationType"/> for single precision floats.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="type"></param>
        public static float[] AutoCorrelation(float[] src, CorrelationType type)
        {
            // The Normal, Biased and Unbiased overloads all compute as many lags as src has
            // elements, so dst has the same length as src.
            ErrorHandling.ThrowOnNull(src);
            float[] dst = new float[src.GetLength(0)];
            // A CorrelationType outside the three listed values matches no case and returns an
            // all-zero array without calling native code.
            switch (type)
            {
                // Normal applies no scaling; the value at lag 0 is the plain sum of squares. For
                // example, {1, 2} gives 5 at lag 0.
                case CorrelationType.Normal:
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_32f(
                        src,
                        src.GetLength(0),
                        dst,
                        dst.GetLength(0)
                        ));
                    break;
                // Biased divides every lag by the signal length. For example, {1, 2} gives 2.5 at
                // lag 0.
                case CorrelationType.Biased:
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_NormA_32f(
                        src,
                        src.GetLength(0),
                        dst,
                        dst.GetLength(0)
                        ));
                    break;
                // Unbiased divides each lag by the signal length minus that lag, which keeps the
                // divisor at least 1 for every lag below the length.
                case CorrelationType.Unbiased:
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_NormB_32f(
                        src,
                        src.GetLength(0),
                        dst,
                        dst.GetLength(0)
                        ));
                    break;
            }

            return dst;
        }
        /// <summary>
        /// Calculates the auto correlation, based on the specified <see cref="CorrelationType"/>
        /// <see cref="Correlation.CorrelationType"/> for single precision floats.
        /// </summary>
        /// <param name="src"></param>
        public static float[] AutoCorrelation(float[] src)
        {
            // The overload without a type defaults to unscaled correlation.
            return AutoCorrelation(src, CorrelationType.Normal);
        }

        /// <summary>
        /// Calculates the auto correlation, based on the specified <see cref="CorrelationType"/>
        /// <see cref="Correlation.CorrelationType"/> for double precision floats
        /// </summary>
        /// <param name="src"></param>
        /// <param name="type"></param>
        public static double[] AutoCorrelation(double[] src, CorrelationType type)
        {
            ErrorHandling.ThrowOnNull(src);
            // One lag is computed per source element, so the output has the same length as src.
            double[] dst = new double[src.GetLength(0)];
            // An unlisted type skips every native call, and the zero-filled dst is returned as it
            // stands.
            switch (type)
            {
                case CorrelationType.Normal:
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_64f(
                        src,
                        src.GetLength(0),
                        dst,
                        dst.GetLength(0)
                        ));
                    break;
                case CorrelationType.Biased:
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_NormA_64f(
                        src,
                        src.GetLength(0),
                        dst,
                        dst.GetLength(0)
                        ));
                    break;
                case CorrelationType.Unbiased:
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_NormB_64f(
                        src,
                        src.GetLength(0),
                        dst,
                        dst.GetLength(0)
                        ));
                    break;
            }

            return dst;
        }

        /// <summary>
        /// Calculates the auto correlation, based on the specified <see cref="CorrelationType"/>
        /// <see cref="Correlation.CorrelationType"/> over a specified order range, for double precision.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="order"></param>
        /// <param name="type"></param>
        public static double[] AutoCorrelation(double[] src, int order, CorrelationType type)
        {
            ErrorHandling.ThrowOnNull(src);
            // order sets how many lags, from 0 up, are computed and returned; it is independent of
            // src's length. A negative order makes the array allocation throw.
            double[] dst = new double[order];
            // An unmatched type returns order zeros without calling native code.
            switch (type)
            {
                case CorrelationType.Normal:
                    // dstLen here is order, not src's length, so the native side fills exactly the
                    // array allocated above.
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_64f(
                        src,
                        src.GetLength(0),
                        dst,
                        order
                        ));
                    break;
                case CorrelationType.Biased:
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_NormA_64f(
                        src,
                        src.GetLength(0),
                        dst,
                        order
                        ));
                    break;
                case CorrelationType.Unbiased:
                    ErrorHandling.ThrowOnFailure(ippsAutoCorr_NormB_64f(
                        src,
                        src.GetLength(0),
                        dst,
                        order
                        ));
                    break;
            }

            return dst;
        }
        /// <summary>
        /// Calculates the auto correlation, based on the specified <see cref="CorrelationType"/>
        /// <see cref="Correlation.CorrelationType"/> for double precision floats.
        /// </summary>
        /// <param name="src"></param>
        public static double[] AutoCorrelation(double[] src)
        {
            // This defaults to unscaled correlation over one lag per source element.
            return AutoCorrelation(src, CorrelationType.Normal);
        }
        /// <summary>
        /// Calculates the real-valued cross-correlation for the real-valued vectors pSrc1 and pSrc2
        /// over a given operating range specified by the applicable values of the lowLag and the 
        /// highLag parameters regulating the results to be computed.
        /// </summary>
        /// <remarks></remarks>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <param name="lag"></param>
        public static float[] CrossCorrelation(float[] src1, float[] src2, int lag)
        {
            ErrorHandling.ThrowOnNull(src1);
            ErrorHandling.ThrowOnNull(src2);
            // Output room for len1 + len2 − 1 lags is allocated, so lengths 4 and 3 give 6 values.
            // Two empty inputs give a length of −1, and the allocation throws.
            float[] dst = new float[(src1.GetLength(0)+src2.GetLength(0)-1)];
            // lag is passed as lowLag, so dst[k] holds the correlation at lag + k. With lag = −2
            // and 6 outputs, the lags run from −2 to 3.
            ErrorHandling.ThrowOnFailure(ippsCrossCorr_32f(
                src1,
                src1.GetLength(0),
                src2,
                src2.GetLength(0),
                dst,
                dst.GetLength(0),
                lag
                ));
            return dst;
        }

        /// <summary>
        /// Calculates the real-valued cross-correlation for the real-valued vectors pSrc1 and pSrc2
        /// over a given operating range specified by the applicable values of the lowLag and the 
        /// highLag parameters regulating the results to be computed.
        /// </summary>
        /// <remarks></remarks>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <param name="lag"></param>
        public static double[] CrossCorrelation(double[] src1, double[] src2, int lag)
        {
            ErrorHandling.ThrowOnNull(src1);
            ErrorHandling.ThrowOnNull(src2);
            // The double-precision result also holds len1 + len2 − 1 lags, starting at lag.
            double[] dst = new double[(src1.GetLength(0)+src2.GetLength(0)-1)];
            // dst[0] corresponds to the lag given, and each following element advances the lag by
            // one.
            ErrorHandling.ThrowOnFailure(ippsCrossCorr_64f(
                src1,
                src1.GetLength(0),
                src2,
                src2.GetLength(0),
                dst,
                dst.GetLength(0),
                lag
                ));
            return dst;
        }
    }
}
