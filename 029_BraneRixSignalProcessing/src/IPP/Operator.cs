/*
 * Wraps element-wise vector routines from the native IPP signal library as static methods over
 * float and double arrays. Every public method first passes its array arguments to
 * ErrorHandling.ThrowOnNull. It then calls a P/Invoke entry point with a length taken from the
 * first array and passes the returned StatusCodes to ErrorHandling.ThrowOnFailure. Overloads that
 * return an array allocate a new destination of the source's length. Overloads that take a ref
 * array write their results into that same array and never replace it. The class holds no state,
 * so calls interact only through arrays the caller passes to more than one of them.
 */
namespace BraneRix.SignalProcessing.IPP
{
    using System.Runtime.InteropServices;
    using StatusCodes = BraneRix.SignalProcessing.IPP.ErrorHandling.StatusCodes;

    public class Operator
    {
        /// <summary>
        /// Each extern binds by export name to ippspx.dll and returns the native status as
        /// StatusCodes. The 32f forms take float arrays, 64f forms take double arrays, and _I forms
        /// work in place on their single array argument. Float and double arrays are blittable, so
        /// the marshaler hands native code a pointer to the managed array's own data, and native
        /// writes land directly in that array.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAbs_32f(float[] pSrc, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAbs_32f_I(float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAbs_64f(double[] pSrc, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAbs_64f_I(double[] pSrcDst, int len);
        /// <summary>
        /// The two-source forms read len elements from both sources. The public wrappers compute
        /// len from the first array only, so the second must be at least that long.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAdd_32f(float[] pSrc1, float[] pSrc2, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAdd_32f_I(float[] pSrc, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAdd_64f(double[] pSrc1, double[] pSrc2, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAdd_64f_I(double[] pSrc, double[] pSrcDst, int len);
        /// <summary>
        /// The C forms combine every element with one scalar val. In the out-of-place signature the
        /// scalar sits between the source and destination pointers, while the _I form takes it
        /// first.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAddC_32f(float[] pSrc, float val, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAddC_32f_I(float val, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAddC_64f(double[] pSrc, double val, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAddC_64f_I(double val, double[] pSrcDst, int len);
        /// <summary>
        /// Accumulates into pSrcDst rather than overwriting it: each element gains pSrc1[n] *
        /// pSrc2[n].
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAddProduct_32f(float[] pSrc1, float[] pSrc2, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsAddProduct_64f(double[] pSrc1, double[] pSrc2, double[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsArctan_32f(float[] pSrc, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsArctan_32f_I(float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsArctan_64f(double[] pSrc, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsArctan_64f_I(double[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsCopy_32f(float[] pSrc, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsCopy_64f(double[] pSrc, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsCubrt_32f(float[] pSrc, float[] pDst, int len);
        /// <summary>
        /// In IPP's two-vector division the second source is the dividend, pDst[n] = pSrc2[n] /
        /// pSrc1[n]. The _I form divides pSrcDst by pSrc.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDiv_32f(float[] pSrc1, float[] pSrc2, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDiv_32f_I(float[] pSrc, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDiv_64f(double[] pSrc1, double[] pSrc2, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDiv_64f_I(double[] pSrc, double[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDivC_32f(float[] pSrc, float val, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDivC_32f_I(float val, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDivC_64f(double[] pSrc, double val, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDivC_64f_I(double val, double[] pSrcDst, int len);
        /// <summary>
        /// Reversed-constant division puts the scalar in the numerator, val / pSrc[n]. Only a float
        /// version is bound.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDivCRev_32f(float[] pSrc, float val, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsDivCRev_32f_I(float val, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsExp_32f(float[] pSrc, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsExp_32f_I(float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsExp_64f(double[] pSrc, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsExp_64f_I(double[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsLn_32f(float[] pSrc, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsLn_32f_I(float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsLn_64f(double[] pSrc, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsLn_64f_I(double[] pSrcDst, int len);
        /// <summary>
        /// Unlike Copy, the native move routine copies correctly even when source and destination
        /// memory overlap.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMove_32f(float[] pSrc, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMove_64f(double[] pSrc, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMul_32f(float[] pSrc1, float[] pSrc2, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMul_32f_I(float[] pSrc, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMul_64f(double[] pSrc1, double[] pSrc2, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMul_64f_I(double[] pSrc, double[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMulC_32f(float[] pSrc, float val, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMulC_32f_I(float val, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMulC_64f(double[] pSrc, double val, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsMulC_64f_I(double val, double[] pSrcDst, int len);
        /// <summary>
        /// Writes (pSrc[n] - vsub) / vdiv for each element.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsNormalize_32f(float[] pSrc, float[] pDst, int len, float vsub, float vdiv);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsNormalize_64f(double[] pSrc, double[] pDst, int len, double vsub, double vdiv);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSet_32f(float val, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSet_64f(double val, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSqr_32f(float[] pSrc, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSqr_32f_I(float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSqr_64f(double[] pSrc, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSqr_64f_I(double[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSqrt_32f(float[] pSrc, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSqrt_32f_I(float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSqrt_64f(double[] pSrc, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSqrt_64f_I(double[] pSrcDst, int len);
        /// <summary>
        /// Two-vector subtraction uses the same operand order as division, pDst[n] = pSrc2[n] -
        /// pSrc1[n]. The _I form subtracts pSrc from pSrcDst.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSub_32f(float[] pSrc1, float[] pSrc2, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSub_32f_I(float[] pSrc, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSub_64f(double[] pSrc1, double[] pSrc2, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSub_64f_I(double[] pSrc, double[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSubC_32f(float[] pSrc, float val, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSubC_32f_I(float val, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSubC_64f(double[] pSrc, double val, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSubC_64f_I(double val, double[] pSrcDst, int len);
        /// <summary>
        /// Reversed-constant subtraction yields val - pSrc[n] instead of pSrc[n] - val.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSubCRev_32f(float[] pSrc, float val, float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSubCRev_32f_I(float val, float[] pSrcDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSubCRev_64f(double[] pSrc, double val, double[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSubCRev_64f_I(double val, double[] pSrcDst, int len);
        /// <summary>
        /// The sum of natural logarithms comes back through one ref scalar, not an array, so the
        /// managed side supplies a variable for the native code to write.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSumLn_32f(float[] pSrc, int len, ref float pSum);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsSumLn_64f(double[] pSrc, int len, ref double pSum);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsZero_32f(float[] pDst, int len);
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsZero_64f(double[] pDst, int len);

        /// <summary>
        /// Returns a new array holding the absolute value of each element and leaves source1
        /// unchanged; for example [-2, 3] gives [2, 3]. The result is sized from source1, so it has
        /// the input's length.
        /// </summary>
        public static float[] Absolute(float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            // Allocated here so the native call has a buffer of exactly len elements to fill;
            // returning it hands the array to the caller.
            float[] destination = new float[source1.GetLength(0)];
            // The status goes to ThrowOnFailure before the destination is returned, so the
            // returned array has not skipped that check.
            ErrorHandling.ThrowOnFailure(ippsAbs_32f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Overwrites each element of the caller's array with its absolute value. The ref is not
        /// used to swap in a new array: the same array object is modified, so every other reference
        /// to it sees the change.
        /// </summary>
        public static void Absolute(ref float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsAbs_32f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning Absolute; it allocates a double destination and
        /// uses the 64f routine.
        /// </summary>
        public static double[] Absolute(double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsAbs_64f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place Absolute; the caller's array keeps its identity and length.
        /// </summary>
        public static void Absolute(ref double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsAbs_64f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Returns source2[n] + source1[n] in a new array sized from source1. Any elements of
        /// source2 past that length are ignored; for example [1, 2] with [10, 20, 30] gives [11,
        /// 22].
        /// </summary>
        public static float[] Add(float[] source1, float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            // The native call reads source1.Length elements from source2, so this guard rejects a
            // shorter source2. Equal or longer arrays pass.
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsAdd_32f(source1, source2, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Adds source1 into source2 element by element. Afterward source2 holds the sums and
        /// source1 is unchanged. Only the first source1.Length elements of source2 change.
        /// </summary>
        public static void Add(float[] source1, ref float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            // The in-place native form takes the addend first and the accumulating array second,
            // matching this method's argument order.
            ErrorHandling.ThrowOnFailure(ippsAdd_32f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning Add, with the same length rule and the same result
        /// length.
        /// </summary>
        public static double[] Add(double[] source1, double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsAdd_64f(source1, source2, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place Add; source2 accumulates the values of source1.
        /// </summary>
        public static void Add(double[] source1, ref double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            ErrorHandling.ThrowOnFailure(ippsAdd_64f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Adds the scalar to every element into a new array, giving source[n] + value even though
        /// value is the first parameter. For example 0.5 and [1, 2] give [1.5, 2.5].
        /// </summary>
        public static float[] Add(float value, float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            float[] destination = new float[source.GetLength(0)];
            // The scalar goes in the middle of the native argument list, unlike this method's
            // value-first order.
            ErrorHandling.ThrowOnFailure(ippsAddC_32f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of the scalar Add that returns a new array.
        /// </summary>
        public static double[] Add(double value, double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            double[] destination = new double[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsAddC_64f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In-place scalar add: every element of the caller's array grows by value.
        /// </summary>
        public static void Add(float value, ref float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsAddC_32f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Double version of in-place scalar Add.
        /// </summary>
        public static void Add(double value, ref double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsAddC_64f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Multiply-accumulate: result[n] becomes result[n] + src1[n] * src2[n], so result must
        /// already hold a starting value, and Zero can clear it first. For example result [1, 1],
        /// src1 [2, 3] and src2 [4, 5] give [9, 16].
        /// </summary>
        public static void AddProduct(float[] src1, float[] src2, ref float[] result)
        {
            ErrorHandling.ThrowOnNull(src1);
            ErrorHandling.ThrowOnNull(src2);
            ErrorHandling.ThrowOnNull(result);
            // The element count comes from src1 alone, so src2 and result are expected to hold at
            // least src1.Length elements each.
            ErrorHandling.ThrowOnFailure(ippsAddProduct_32f(src1, src2, result, src1.Length));
        }

        /// <summary>
        /// Double version of AddProduct, with the same accumulate-into-result rule and src1-driven
        /// count.
        /// </summary>
        public static void AddProduct(double[] src1, double[] src2, ref double[] result)
        {
            ErrorHandling.ThrowOnNull(src1);
            ErrorHandling.ThrowOnNull(src2);
            ErrorHandling.ThrowOnNull(result);
            ErrorHandling.ThrowOnFailure(ippsAddProduct_64f(src1, src2, result, src1.Length));
        }

        /// <summary>
        /// Returns the arctangent of each element in radians, each result between -π/2 and π/2; for
        /// example 1 maps to about 0.785.
        /// </summary>
        public static float[] Arctan(float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsArctan_32f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In-place arctangent; each element is replaced by its arctangent in radians.
        /// </summary>
        public static void Arctan(ref float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsArctan_32f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning Arctan.
        /// </summary>
        public static double[] Arctan(double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsArctan_64f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place Arctan.
        /// </summary>
        public static void Arctan(ref double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsArctan_64f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Returns a separate array of the same length with the same values. Later changes to
        /// either array do not affect the other.
        /// </summary>
        public static float[] Copy(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            float[] destination = new float[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsCopy_32f(source, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of Copy.
        /// </summary>
        public static double[] Copy(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            double[] destination = new double[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsCopy_64f(source, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Returns the cube root of each element in a new array; for example 27 gives 3. This
        /// operation exists only for float arrays.
        /// </summary>
        public static float[] CubeRoot(float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsCubrt_32f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// The operand order follows the native call: each result is source2[n] / source1[n], so
        /// source1 supplies the divisors. For example source1 [2, 4] and source2 [10, 20] give [5,
        /// 5].
        /// </summary>
        public static float[] Divide(float[] source1, float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsDiv_32f(source1, source2, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In place, source2[n] becomes source2[n] / source1[n]; source1 supplies the divisors and
        /// stays unchanged. For example source1 [2, 5] and source2 [8, 10] leave source2 as [4, 2].
        /// </summary>
        public static void Divide(float[] source1, ref float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            ErrorHandling.ThrowOnFailure(ippsDiv_32f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning Divide, with source2 as the dividend.
        /// </summary>
        public static double[] Divide(double[] source1, double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsDiv_64f(source1, source2, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place Divide; source2 is divided by source1 element by element.
        /// </summary>
        public static void Divide(double[] source1, ref double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            ErrorHandling.ThrowOnFailure(ippsDiv_64f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Divides every element by the scalar even though value is the first parameter; for
        /// example [6, 9] with value 3 gives [2, 3]. DivideRev is the overload that puts the scalar
        /// in the numerator.
        /// </summary>
        public static float[] Divide(float value, float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            float[] destination = new float[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsDivC_32f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of scalar Divide; the result is source[n] / value.
        /// </summary>
        public static double[] Divide(double value, double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            double[] destination = new double[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsDivC_64f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In-place scalar division: each element of the caller's array is divided by value.
        /// </summary>
        public static void Divide(float value, ref float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsDivC_32f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Double version of in-place scalar Divide.
        /// </summary>
        public static void Divide(double value, ref double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsDivC_64f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Divides the scalar by each element, so each result is value / source[n]; for example
        /// value 12 with [2, 3] gives [6, 4]. Only float arrays have this form.
        /// </summary>
        public static float[] DivideRev(float value, float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            float[] destination = new float[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsDivCRev_32f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In place, each element x becomes value / x.
        /// </summary>
        public static void DivideRev(float value, ref float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsDivCRev_32f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Raises e to the power of each element; for example [0, 1] gives [1, about 2.718]. Float
        /// results pass the float maximum once inputs exceed about 88.7, so exp(100) fits only the
        /// double overload.
        /// </summary>
        public static float[] Exp(float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsExp_32f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In-place exponential; each element x becomes e^x.
        /// </summary>
        public static void Exp(ref float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsExp_32f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning Exp, with a much wider input range before results
        /// overflow.
        /// </summary>
        public static double[] Exp(double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsExp_64f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place Exp.
        /// </summary>
        public static void Exp(ref double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsExp_64f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Returns the natural logarithm of each element; for example [1, e] gives [0, 1]. Zero and
        /// negative inputs lie outside the logarithm's domain.
        /// </summary>
        public static float[] Log(float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsLn_32f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In-place natural logarithm of each element.
        /// </summary>
        public static void Log(ref float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsLn_32f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning Log.
        /// </summary>
        public static double[] Log(double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsLn_64f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place Log.
        /// </summary>
        public static void Log(ref double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsLn_64f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Copies source into the caller's existing destination instead of allocating one, and
        /// destination must hold at least source.Length elements. The native move routine tolerates
        /// overlap, so the same array may be passed as both arguments.
        /// </summary>
        public static void Move(float[] source, ref float[] destination)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnNull(destination);
            ErrorHandling.ThrowOnFailure(ippsMove_32f(source, destination, source.GetLength(0)));
        }

        /// <summary>
        /// Double version of Move, with the same destination length requirement.
        /// </summary>
        public static void Move(double[] source, ref double[] destination)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnNull(destination);
            ErrorHandling.ThrowOnFailure(ippsMove_64f(source, destination, source.GetLength(0)));
        }

        /// <summary>
        /// Returns the element-wise product in a new array sized from source1, ignoring extra
        /// elements in source2; for example [2, 3] with [4, 5, 6] gives [8, 15].
        /// </summary>
        public static float[] Multiply(float[] source1, float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsMul_32f(source1, source2, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In place, source2[n] becomes source1[n] * source2[n] for the first source1.Length
        /// elements.
        /// </summary>
        public static void Multiply(float[] source1, ref float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            ErrorHandling.ThrowOnFailure(ippsMul_32f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning element-wise Multiply.
        /// </summary>
        public static double[] Multiply(double[] source1, double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsMul_64f(source1, source2, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place element-wise Multiply.
        /// </summary>
        public static void Multiply(double[] source1, ref double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            ErrorHandling.ThrowOnFailure(ippsMul_64f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Scales every element by value into a new array; for example 2 and [1.5, -3] give [3,
        /// -6].
        /// </summary>
        public static float[] Multiply(float value, float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            float[] destination = new float[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsMulC_32f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of scalar Multiply.
        /// </summary>
        public static double[] Multiply(double value, double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            double[] destination = new double[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsMulC_64f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Scales the caller's array in place by value.
        /// </summary>
        public static void Multiply(float value, ref float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsMulC_32f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Double version of in-place scalar Multiply.
        /// </summary>
        public static void Multiply(double value, ref double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsMulC_64f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Each result is (source[n] - subtract) / divide; for example [2, 4, 6] with subtract 4
        /// and divide 2 gives [-1, 0, 1]. Passing the mean and standard deviation standardizes the
        /// data.
        /// </summary>
        public static float[] Normalize(float[] source, float subtract, float divide)
        {
            ErrorHandling.ThrowOnNull(source);
            float[] destination = new float[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsNormalize_32f(source, destination, source.GetLength(0), subtract, divide));
            return destination;
        }

        /// <summary>
        /// Double version of Normalize, with the same (x - subtract) / divide formula.
        /// </summary>
        public static double[] Normalize(double[] source, double subtract, double divide)
        {
            ErrorHandling.ThrowOnNull(source);
            double[] destination = new double[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsNormalize_64f(source, destination, source.GetLength(0), subtract, divide));
            return destination;
        }

        /// <summary>
        /// Fills every element of the caller's array with newValue; the array keeps its length and
        /// identity.
        /// </summary>
        public static void Set(float newValue, ref float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsSet_32f(newValue, source, source.GetLength(0)));
        }

        /// <summary>
        /// Double version of Set.
        /// </summary>
        public static void Set(double newValue, ref double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsSet_64f(newValue, source, source.GetLength(0)));
        }

        /// <summary>
        /// Returns the square of each element in a new array; for example [-3, 0.5] gives [9,
        /// 0.25].
        /// </summary>
        public static float[] Square(float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSqr_32f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In-place squaring of each element.
        /// </summary>
        public static void Square(ref float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsSqr_32f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning Square.
        /// </summary>
        public static double[] Square(double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSqr_64f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place Square.
        /// </summary>
        public static void Square(ref double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsSqr_64f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Returns the square root of each element; for example [4, 2.25] gives [2, 1.5]. Negative
        /// inputs lie outside the real square root.
        /// </summary>
        public static float[] SquareRoot(float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSqrt_32f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In-place square root of each element.
        /// </summary>
        public static void SquareRoot(ref float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsSqrt_32f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning SquareRoot.
        /// </summary>
        public static double[] SquareRoot(double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSqrt_64f(source1, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place SquareRoot.
        /// </summary>
        public static void SquareRoot(ref double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsSqrt_64f_I(source1, source1.GetLength(0)));
        }

        /// <summary>
        /// The operand order follows the native call: each result is source2[n] - source1[n], not
        /// source1 minus source2. For example source1 [1, 2] and source2 [5, 7] give [4, 5].
        /// </summary>
        public static float[] Subtract(float[] source1, float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            float[] destination = new float[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSub_32f(source1, source2, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In place, source2[n] becomes source2[n] - source1[n], consistent with the
        /// array-returning overload. For example source1 [1, 2] and source2 [5, 7] leave source2 as
        /// [4, 5].
        /// </summary>
        public static void Subtract(float[] source1, ref float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            ErrorHandling.ThrowOnFailure(ippsSub_32f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Double version of the array-returning Subtract, again computing source2 minus source1.
        /// </summary>
        public static double[] Subtract(double[] source1, double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            double[] destination = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSub_64f(source1, source2, destination, source1.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of in-place Subtract; source1 is taken away from source2.
        /// </summary>
        public static void Subtract(double[] source1, ref double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            ErrorHandling.ThrowOnFailure(ippsSub_64f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Subtracts the scalar from every element even though value comes first; for example 2 and
        /// [1, 3] give [-1, 1]. SubtractRev gives value minus each element instead.
        /// </summary>
        public static float[] Subtract(float value, float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            float[] destination = new float[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSubC_32f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of scalar Subtract, computing source[n] - value.
        /// </summary>
        public static double[] Subtract(double value, double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            double[] destination = new double[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSubC_64f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In place, each element of the caller's array drops by value.
        /// </summary>
        public static void Subtract(float value, ref float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsSubC_32f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Double version of in-place scalar Subtract.
        /// </summary>
        public static void Subtract(double value, ref double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsSubC_64f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Each result is value - source[n]; for example value 10 with [1, 3] gives [9, 7].
        /// </summary>
        public static float[] SubtractRev(float value, float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            float[] destination = new float[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSubCRev_32f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// Double version of SubtractRev.
        /// </summary>
        public static double[] SubtractRev(double value, double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            double[] destination = new double[source.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsSubCRev_64f(source, value, destination, source.GetLength(0)));
            return destination;
        }

        /// <summary>
        /// In place, each element x becomes value - x.
        /// </summary>
        public static void SubtractRev(float value, ref float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsSubCRev_32f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Double version of in-place SubtractRev.
        /// </summary>
        public static void SubtractRev(double value, ref double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsSubCRev_64f_I(value, source, source.GetLength(0)));
        }

        /// <summary>
        /// Returns the sum of the natural logarithms of all elements; for example [1, e] gives 0 +
        /// 1 = 1. The result equals the log of the elements' product, but the product itself is
        /// never formed, so large products that would overflow float stay representable as a sum.
        /// </summary>
        public static float SumLog(float[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            // Set to a value only because C# requires a definite value before passing by ref; the
            // native call writes the sum into it.
            float pSum = 0;
            ErrorHandling.ThrowOnFailure(ippsSumLn_32f(source1, source1.GetLength(0), ref pSum));
            return pSum;
        }

        /// <summary>
        /// Double version of SumLog, returning a double sum.
        /// </summary>
        public static double SumLog(double[] source1)
        {
            ErrorHandling.ThrowOnNull(source1);
            double pSum = 0;
            ErrorHandling.ThrowOnFailure(ippsSumLn_64f(source1, source1.GetLength(0), ref pSum));
            return pSum;
        }

        /// <summary>
        /// Sets every element of the caller's array to zero in place, which readies an array for
        /// AddProduct to accumulate into.
        /// </summary>
        public static void Zero(ref float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsZero_32f(source, source.GetLength(0)));
        }

        /// <summary>
        /// Double version of Zero.
        /// </summary>
        public static void Zero(ref double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsZero_64f(source, source.GetLength(0)));
        }
    }
}
