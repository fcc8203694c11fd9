/*
 * Cross-correlates two double vectors through the library's normalized cross-correlation entry
 * point. The method sizes a full-length output, asks the library for the scratch size for those
 * lengths and that lag, allocates the scratch as a managed byte array and runs the correlation
 * into the output.
 */
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    public class Correlation {
        [DllImport("ipps")]
        private static extern int ippsCrossCorrNormGetBufferSize(
            int src1Len,
            int src2Len,
            int dstLen,
            int lowLag,
            IppDataType dataType,
            int algType,
            ref int pBufferSize);

        [DllImport("ipps")]
        private static extern int ippsCrossCorrNorm_64f(
            double[] pSrc1,
            int src1Len,
            double[] pSrc2,
            int src2Len,
            double[] pDst,
            int dstLen,
            int lowLag,
            int algType,
            byte[] pBuffer);

        /// <summary>
        /// Cross Correlation calculation.  Calculate the cross-correlation of two vectors. 
        /// </summary>
        /// <param name="src1">First array</param>
        /// <param name="src2">Second array.</param>
        /// <param name="lag">Lag offset.</param>
        /// <returns>Resulting vector</returns>
        public static double[] CrossCorrelation(double[] src1, double[] src2, int lag) {
            src1.NullGuard();
            src2.NullGuard();

            var src1Len = src1.Length;
            var src2Len = src2.Length;
            // The output covers n+m-1 lags starting at lag. For lengths 4 and 3 with lag -2, that
            // is six values, for lags -2 through 3.
            var destLen = src1Len + src2Len - 1;
            var dst = new double[destLen];
            // Zero is passed unchanged as the algorithm selector to both native calls. The size
            // query and the correlation must receive the same value.
            var algType = 0;
            var bufferSize = 0;

            ippsCrossCorrNormGetBufferSize(
                    src1Len,
                    src2Len,
                    destLen,
                    lag,
                    IppDataType.ipp64f,
                    algType,
                    ref bufferSize)
                .ErrorGuard();

            // The scratch is managed and sized by the query, so nothing has to be freed
            // afterwards.
            var buffer = new byte[bufferSize];

            ippsCrossCorrNorm_64f(src1, src1Len, src2, src2Len, dst, destLen, lag, algType, buffer)
                .ErrorGuard();

            return dst;
        }
    }
}
