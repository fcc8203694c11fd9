using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    // Operations for format conversion and complex to polar, coordinate transformation
    // Conversions for magnitude, phase and power
    public static class Conversion {
        [DllImport("ipps")]
        private static extern int ippsConvert_32f64f(float[] pSrc, double[] pDst, int len);

        [DllImport("ipps")]
        private static extern int ippsConvert_64f32f(double[] pSrc, float[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsMagnitude_64f(double[] pSrcRe, double[] pSrcIm, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsPhase_64f(double[] pSrcRe, double[] pSrcIm, double[] pDst, int len);
        [DllImport("ipps")]
        static extern int ippsPowerSpectr_64f(double[] pSrcRe, double[] pSrcIm, double[] pDst, int len);

        /// <summary>
        /// Convert single to double
        /// </summary>
        /// <param name="source">Source array</param>
        /// <returns>Double array</returns>
        public static double[] Convert(float[] source) {
            source.NullGuard();

            // Output length always equals input length; an empty source yields an empty array.
            var destination = new double[source.Length];

            // The status code returned here is not passed to ErrorGuard, so a native failure
            // leaves the destination as zeros instead of throwing.
            ippsConvert_32f64f(source, destination, source.Length);

            return destination;
        }

        /// <summary>
        /// Convert double to single
        /// </summary>
        /// <param name="source">Source array</param>
        /// <returns>Single aray</returns>
        public static float[] Convert(double[] source) {
            source.NullGuard();

            var destination = new float[source.Length];

            // Narrowing to single precision loses digits beyond about seven significant figures
            // and can overflow large values to infinity.
            ippsConvert_64f32f(source, destination, source.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Returns a polar array from real and imaginary parts
        /// </summary>
        /// <param name="real">Array containing real part</param>
        /// <param name="imaginary">Array containing imaginary part</param>
        /// <returns>double[] contained of polar vector</returns>
        public static double[] Magnitude(double[] real, double[] imaginary) {
            real.NullGuard();
            imaginary.NullGuard();

            // Only the real array's length is used, so the imaginary array must be at least as
            // long as the real one.
            var length = real.Length;
            var destination = new double[length];

            // Each element is the square root of re squared plus im squared; for re 3 and im 4 the
            // result is 5.
            ippsMagnitude_64f(real, imaginary, destination, length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Returns a phase array from real and imaginary parts
        /// </summary>
        /// <param name="real">Real part</param>
        /// <param name="imaginary">Imaginary part</param>
        public static double[] Phase(double[] real, double[] imaginary) {
            real.NullGuard();
            imaginary.NullGuard();

            var length = real.Length;
            var destination = new double[length];

            // Each element is the angle of the complex value in radians, as atan2 of imaginary
            // over real.
            ippsPhase_64f(real, imaginary, destination, length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Returns a power array from real and imaginary parts
        /// </summary>
        /// <param name="real">Real parts</param>
        /// <param name="imaginary">Imaginary parts</param>
        public static double[] Power(double[] real, double[] imaginary) {
            real.NullGuard();
            imaginary.NullGuard();

            var length = real.Length;
            var destination = new double[length];

            // Each element is re squared plus im squared; for re 3 and im 4 the result is 25.
            ippsPowerSpectr_64f(real, imaginary, destination, length).ErrorGuard();

            return destination;
        }
    }
}
