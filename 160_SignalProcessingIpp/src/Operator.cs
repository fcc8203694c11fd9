/*
 * Applies elementwise arithmetic and math functions to double arrays through the native library.
 * Most methods null-check their inputs, allocate a new result array and run the matching native
 * call. Set and the in-place Divide write into the caller's array instead. Two-array forms use the
 * first array's length, and scalar forms apply one value to every element.
 */
using System;
using System.Runtime.InteropServices;
using static SignalProcessingIpp.IppErrorHandling;

namespace SignalProcessingIpp {
    public static class Operator {
        [DllImport("ipps")]
        static extern int ippsSet_64f(double val, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsAdd_64f(double[] pSrc1, double[] pSrc2, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsAddC_64f(double[] pSrc, double val, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsSub_64f(double[] pSrc1, double[] pSrc2, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsSubC_64f(double[] pSrc, double val, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsMul_64f(double[] pSrc1, double[] pSrc2, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsMulC_64f(double[] pSrc, double val, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsDiv_64f(double[] pSrc1, double[] pSrc2, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsDivC_64f(double[] pSrc, double val, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsDivC_64f_I(double val, double[] pSrcDst, int len);

        [DllImport("ipps")]
        static extern int ippsAbs_64f(double[] pSrc, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsSqrt_64f(double[] pSrc, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsExp_64f(double[] pSrc, double[] pDst, int len);

        [DllImport("ipps")]
        static extern int ippsLn_64f(double[] pSrc, double[] pDst, int len);

        /// <summary>
        /// Overwrites every element of the caller's array with newValue; no new array is created.
        /// </summary>
        public static void Set(double newValue, ref double[] source) {
            source.NullGuard();

            ippsSet_64f(newValue, source, source.Length).ErrorGuard();
        }

        /// <summary>
        /// The result has source1's length, so with lengths 3 and 5 only the first 3 entries of
        /// source2 are read. The length check keeps the native call from reading past the end of
        /// source2.
        /// </summary>
        public static double[] Add(double[] source1, double[] source2) {
            source1.NullGuard();
            source2.NullGuard();
            if (source2.Length < source1.Length) throw new ArgumentException("source2 must be at least as long as source1.", nameof(source2));

            var destination = new double[source1.Length];

            ippsAdd_64f(source1, source2, destination, source1.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Adds value to each element: Add(1, [2, 3]) gives [3, 4].
        /// </summary>
        public static double[] Add(double value, double[] source) {
            source.NullGuard();

            var destination = new double[source.Length];

            ippsAddC_64f(source, value, destination, source.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Computes source1[i] - source2[i] over source1's length.
        /// </summary>
        public static double[] Subtract(double[] source1, double[] source2) {
            source1.NullGuard();
            source2.NullGuard();
            if (source2.Length < source1.Length) throw new ArgumentException("source2 must be at least as long as source1.", nameof(source2));

            var destination = new double[source1.Length];

            ippsSub_64f(source1, source2, destination, source1.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Computes source - value, not value - source: Subtract(2, [5, 1]) gives [3, -1].
        /// </summary>
        public static double[] Subtract(double value, double[] source) {
            source.NullGuard();

            var destination = new double[source.Length];

            ippsSubC_64f(source, value, destination, source.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Computes the elementwise product over source1's length.
        /// </summary>
        public static double[] Multiply(double[] source1, double[] source2) {
            source1.NullGuard();
            source2.NullGuard();
            if (source2.Length < source1.Length) throw new ArgumentException("source2 must be at least as long as source1.", nameof(source2));

            var destination = new double[source1.Length];

            ippsMul_64f(source1, source2, destination, source1.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Scales each element by value: Multiply(2, [1.5, -3]) gives [3, -6].
        /// </summary>
        public static double[] Multiply(double value, double[] source) {
            source.NullGuard();

            var destination = new double[source.Length];

            ippsMulC_64f(source, value, destination, source.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Computes source1[i] / source2[i] over source1's length.
        /// </summary>
        public static double[] Divide(double[] source1, double[] source2) {
            source1.NullGuard();
            source2.NullGuard();
            if (source2.Length < source1.Length) throw new ArgumentException("source2 must be at least as long as source1.", nameof(source2));

            var destination = new double[source1.Length];

            ippsDiv_64f(source1, source2, destination, source1.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Divides each element by value: Divide(2, [8, 3]) gives [4, 1.5].
        /// </summary>
        public static double[] Divide(double value, double[] source) {
            source.NullGuard();

            var destination = new double[source.Length];

            ippsDivC_64f(source, value, destination, source.Length).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Computes the same quotient as the overload above but writes it back into source.
        /// </summary>
        public static void Divide(double value, ref double[] source) {
            source.NullGuard();

            ippsDivC_64f_I(value, source, source.GetLength(0)).ErrorGuard();
        }

        public static double[] Absolute(double[] source) {
            source.NullGuard();

            var len = source.Length;
            var destination = new double[len];

            ippsAbs_64f(source, destination, len).ErrorGuard();

            return destination;
        }

        public static double[] SquareRoot(double[] source) {
            source.NullGuard();

            var len = source.Length;
            var destination = new double[len];

            ippsSqrt_64f(source, destination, len).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Applies e^x to each element.
        /// </summary>
        public static double[] Exp(double[] source) {
            source.NullGuard();

            var len = source.Length;
            var destination = new double[len];

            ippsExp_64f(source, destination, len).ErrorGuard();

            return destination;
        }

        /// <summary>
        /// Applies the natural logarithm to each element.
        /// </summary>
        public static double[] Log(double[] source) {
            source.NullGuard();

            var len = source.Length;
            var destination = new double[len];

            ippsLn_64f(source, destination, len);

            return destination;
        }
    }
}
