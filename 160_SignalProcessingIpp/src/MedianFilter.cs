/*
 * Median-filters doubles with a sliding mask. Filter queries the scratch size for the mask,
 * allocates the output, the scratch and the outgoing delay array, and runs the filter once over
 * the whole input.
 */
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    public static class MedianFilter {
        [DllImport("ipps")]
        private static extern int ippsFilterMedian_64f(double[] pSrc, double[] pDst, int len, int maskSize, double[] pDlySrc, double[] pDlyDst, byte[] pBuffer);

        [DllImport("ipps")]
        private static extern int ippsFilterMedianGetBufferSize(int maskSize, IppDataType dataType, ref int bufferSize);

        public static double[] Filter(double[] input, int maskSize, double[] inputBuffer, out double[] outputBuffer) {
            input.NullGuard();

            var inputLength = input.Length;
            var buffer = GetBufferSize(maskSize);

            var destination = new double[inputLength];

            var workBuffer = new byte[buffer];

            // The outgoing delay state holds maskSize-1 values, for example 4 for mask 5. It can
            // be passed back as inputBuffer for the next block. A mask of 0 gives a negative
            // length, and the allocation throws OverflowException unless the size query already
            // failed.
            outputBuffer = new double[maskSize - 1];

            ippsFilterMedian_64f(
                    input,
                    destination,
                    inputLength,
                    maskSize,
                    inputBuffer,
                    outputBuffer,
                    workBuffer)
                .ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Asks the library how much byte scratch a median of this mask needs for doubles.
        /// </summary>
        private static int GetBufferSize(int maskSize) {
            var bufferSize = 0;

            ippsFilterMedianGetBufferSize(maskSize, IppDataType.ipp64f, ref bufferSize).ErrorGuard();

            return bufferSize;
        }
    }
}
