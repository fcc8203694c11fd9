using System.Runtime.InteropServices;

namespace BraneRix.SignalProcessing.IPP
{
    /// <summary>
    /// General statistics functions
    /// </summary>
    public class Statistics
    {
        /// <summary>
        /// The member order gives the values 0, 1 and 2. These are passed straight to the native
        /// call as an integer hint, so members must not be reordered or renumbered.
        /// </summary>
        private enum HintOp
        {
            ippAlgHintNone,
            ippAlgHintFast,
            ippAlgHintAccurate
        }

        /// <summary>
        /// Values used to determine specific normalization method
        /// </summary>
        public enum NormOp
        {
            /// <summary>
            /// Norm and NormDiff switch on these members, and any value that is not L1 or L2 falls
            /// through to the C (infinity) norm. This includes casts of out-of-range integers.
            /// </summary>
            ippNormC,
            ippNormL1,
            ippNormL2
        }

        #region Imports
        /// <summary>
        /// Sums a vector for float arithmetic.
        /// </summary>
        /// <param name="pSrc">pointer to the input vector</param>
        /// <param name="len">length of the vector in elements</param>
        /// <param name="pSum">pointer to the output sum value</param>
        /// <param name="hint">hint to choose the code for implementation</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsSum_32f")]
        private static extern ErrorHandling.StatusCodes ippsSum_32f(float[] pSrc, int len, out float pSum, HintOp hint);

        /// <summary>
        /// Sums a vector for double arithmetic.
        /// </summary>
        /// <param name="pSrc">pointer to the input vector</param>
        /// <param name="len">length of the vector in elements</param>
        /// <param name="pSum">pointer to the output sum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsSum_64f")]
        private static extern ErrorHandling.StatusCodes ippsSum_64f(double[] pSrc, int len, out double pSum);

        /// <summary>
        /// Computes the maximum value of vector elements.
        /// </summary>
        /// <param name="pSrc">pointer to the input vector</param>
        /// <param name="len">length of the vector in elements</param>
        /// <param name="pMax">pointer to the output maximum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMax_32f")]
        private static extern ErrorHandling.StatusCodes ippsMax_32f(float[] pSrc, int len, out float pMax);

        /// <summary>
        /// Computes the maximum value of vector elements.
        /// </summary>
        /// <param name="pSrc">pointer to the input vector</param>
        /// <param name="len">length of the vector in elements</param>
        /// <param name="pMax">pointer to the output maximum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMax_64f")]
        private static extern ErrorHandling.StatusCodes ippsMax_64f(double[] pSrc, int len, out double pMax);

        /// <summary>
        /// Computes the maximum value of vector elements and its index
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMax">pointer to the output maximum value</param>
        /// <param name="pIndx">pointer to the index value of the first element that equal to the maximum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMaxIndx_32f")]
        private static extern ErrorHandling.StatusCodes ippsMaxIndx_32f(float[] pSrc, int len, out float pMax, out int pIndx);

        /// <summary>
        /// Computes the maximum value of vector elements and its index
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMax">pointer to the output maximum value</param>
        /// <param name="pIndx">pointer to the index value of the first element that equal to the maximum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMaxIndx_64f")]
        private static extern ErrorHandling.StatusCodes ippsMaxIndx_64f(double[] pSrc, int len, out double pMax, out int pIndx);

        /// <summary>
        /// Computes the minimum value of vector elements.
        /// </summary>
        /// <param name="pSrc">pointer to the input vector</param>
        ///<param name="len">length of the vector in elements</param>
        /// <param name="pMin">pointer to the output minimum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMin_32f")]
        private static extern ErrorHandling.StatusCodes ippsMin_32f(float[] pSrc, int len, out float pMin);

        /// <summary>
        /// Computes the minimum value of vector elements.
        /// </summary>
        /// <param name="pSrc">pointer to the input vector</param>
        ///<param name="len">length of the vector in elements</param>
        /// <param name="pMin">pointer to the output minimum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMin_64f")]
        private static extern ErrorHandling.StatusCodes ippsMin_64f(double[] pSrc, int len, out double pMin);

        /// <summary>
        /// Computes the minimum value of vector elements and its index
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMin">pointer to the output minimum value</param>
        /// <param name="pIndx">pointer to the index value of the first element that equal to the minimum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMinIndx_32f")]
        private static extern ErrorHandling.StatusCodes ippsMinIndx_32f(float[] pSrc, int len, out float pMin, out int pIndx);

        /// <summary>
        /// Computes the minimum value of vector elements and its index
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMin">pointer to the output minimum value</param>
        /// <param name="pIndx">pointer to the index value of the first element that equal to the minimum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMinIndx_64f")]
        private static extern ErrorHandling.StatusCodes ippsMinIndx_64f(double[] pSrc, int len, out double pMin, out int pIndx);

        /// <summary>
        /// Computes the minimum and maximum values of vector elements.
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMin">Pointer to the output minimum value</param>
        /// <param name="pMax">Pointer to the output maximum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMinMax_32f")]
        private static extern ErrorHandling.StatusCodes ippsMinMax_32f(float[] pSrc, int len, out float pMin, out float pMax);

        /// <summary>
        /// Computes the minimum and maximum values of vector elements.
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMin">Pointer to the output minimum value</param>
        /// <param name="pMax">Pointer to the output maximum value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMinMax_64f")]
        private static extern ErrorHandling.StatusCodes ippsMinMax_64f(double[] pSrc, int len, out double pMin, out double pMax);

        /// <summary>
        /// Computes the minimum and maximum values of vector elements and their index
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMin">Pointer to the output minimum value</param>
        /// <param name="pMinIndx">Pointer to the index value of the first element that equal to the min value</param>
        /// <param name="pMax">Pointer to the output maximum value</param>
        /// <param name="pMaxIndx">Pointer to the index value of the first element that equal to the max value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMinMaxIndx_32f")]
        private static extern ErrorHandling.StatusCodes ippsMinMaxIndx_32f(float[] pSrc, int len, out float pMin, out int pMinIndx, out float pMax, out int pMaxIndx);

        /// <summary>
        /// Computes the minimum and maximum values of vector elements and their index
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMin">Pointer to the output minimum value</param>
        /// <param name="pMinIndx">Pointer to the index value of the first element that equal to the min value</param>
        /// <param name="pMax">Pointer to the output maximum value</param>
        /// <param name="pMaxIndx">Pointer to the index value of the first element that equal to the max value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMinMaxIndx_64f")]
        private static extern ErrorHandling.StatusCodes ippsMinMaxIndx_64f(double[] pSrc, int len, out double pMin, out int pMinIndx, out double pMax, out int pMaxIndx);

        /// <summary>
        /// Computes the mean value of vector elements.
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMean">Pointer to the mean value</param>
        /// <param name="hint">Hint to choose the code for implementation</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMean_32f")]
        private static extern ErrorHandling.StatusCodes ippsMean_32f(float[] pSrc, int len, out float pMean, HintOp hint);

        /// <summary>
        /// Computes the mean value of vector elements.
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pMean">Pointer to the mean value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMean_64f")]
        private static extern ErrorHandling.StatusCodes ippsMean_64f(double[] pSrc, int len, out double pMean);

        /// <summary>
        /// Computes the standard deviation of vector elements.
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pStdDev">pointer to the output standard deviation value</param>
        /// <param name="hint">Hint to choose the code for implementation</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsStdDev_32f")]
        private static extern ErrorHandling.StatusCodes ippsStdDev_32f(float[] pSrc, int len, out float pStdDev, HintOp hint);

        /// <summary>
        /// Computes the standard deviation of vector elements.
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pStdDev">pointer to the output standard deviation value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsStdDev_64f")]
        private static extern ErrorHandling.StatusCodes ippsStdDev_64f(double[] pSrc, int len, out double pStdDev);

        /// <summary>
        /// Computes the C norm of a vector. 
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector </param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNorm_Inf_32f")]
        private static extern ErrorHandling.StatusCodes ippsNorm_Inf_32f(float[] pSrc, int len, out float pNorm);

        /// <summary>
        /// Computes the C norm of a vector. 
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector </param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNorm_Inf_64f")]
        private static extern ErrorHandling.StatusCodes ippsNorm_Inf_64f(double[] pSrc, int len, out double pNorm);

        /// <summary>
        /// Computes the L1 norm of a vector. 
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector </param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNorm_L1_32f")]
        private static extern ErrorHandling.StatusCodes ippsNorm_L1_32f(float[] pSrc, int len, out float pNorm);

        /// <summary>
        /// Computes the L1 norm of a vector. 
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector </param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNorm_L1_64f")]
        private static extern ErrorHandling.StatusCodes ippsNorm_L1_64f(double[] pSrc, int len, out double pNorm);

        /// <summary>
        /// Computes the L2 norm of a vector. 
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector </param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNorm_L2_32f")]
        private static extern ErrorHandling.StatusCodes ippsNorm_L2_32f(float[] pSrc, int len, out float pNorm);

        /// <summary>
        /// Computes the L2 norm of a vector. 
        /// </summary>
        /// <param name="pSrc">Pointer to the input vector </param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNorm_L2_64f")]
        private static extern ErrorHandling.StatusCodes ippsNorm_L2_64f(double[] pSrc, int len, out double pNorm);

        /// <summary>
        /// Calculates the C norm of the difference between two vectors. 
        /// </summary>
        /// <param name="pSrc1">Pointer to the first input vector</param>
        /// <param name="pSrc2">Pointer to the second input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNormDiff_Inf_32f")]
        private static extern ErrorHandling.StatusCodes ippsNormDiff_Inf_32f(float[] pSrc1, float[] pSrc2, int len, out float pNorm);

        /// <summary>
        /// Calculates the C norm of the difference between two vectors. 
        /// </summary>
        /// <param name="pSrc1">Pointer to the first input vector</param>
        /// <param name="pSrc2">Pointer to the second input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNormDiff_Inf_64f")]
        private static extern ErrorHandling.StatusCodes ippsNormDiff_Inf_64f(double[] pSrc1, double[] pSrc2, int len, out double pNorm);

        /// <summary>
        /// Calculates the L1 norm of the difference between two vectors. 
        /// </summary>
        /// <param name="pSrc1">Pointer to the first input vector</param>
        /// <param name="pSrc2">Pointer to the second input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNormDiff_L1_32f")]
        private static extern ErrorHandling.StatusCodes ippsNormDiff_L1_32f(float[] pSrc1, float[] pSrc2, int len, out float pNorm);

        /// <summary>
        /// Calculates the L1 norm of the difference between two vectors. 
        /// </summary>
        /// <param name="pSrc1">Pointer to the first input vector</param>
        /// <param name="pSrc2">Pointer to the second input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNormDiff_L1_64f")]
        private static extern ErrorHandling.StatusCodes ippsNormDiff_L1_64f(double[] pSrc1, double[] pSrc2, int len, out double pNorm);

        /// <summary>
        /// Calculates the L2 norm of the difference between two vectors. 
        /// </summary>
        /// <param name="pSrc1">Pointer to the first input vector</param>
        /// <param name="pSrc2">Pointer to the second input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNormDiff_L2_32f")]
        private static extern ErrorHandling.StatusCodes ippsNormDiff_L2_32f(float[] pSrc1, float[] pSrc2, int len, out float pNorm);

        /// <summary>
        /// Calculates the L2 norm of the difference between two vectors. 
        /// </summary>
        /// <param name="pSrc1">Pointer to the first input vector</param>
        /// <param name="pSrc2">Pointer to the second input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pNorm">Pointer to the norm value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsNormDiff_L2_64f")]
        private static extern ErrorHandling.StatusCodes ippsNormDiff_L2_64f(double[] pSrc1, double[] pSrc2, int len, out double pNorm);

        /// <summary>
        /// Computes the dot product of two vectors: float arithmetic.
        /// </summary>
        /// <param name="pSrc1">Pointer to the first input vector</param>
        /// <param name="pSrc2">Pointer to the second input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pDp">Pointer to the output dot product value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsDotProd_32f")]
        private static extern ErrorHandling.StatusCodes ippsDotProd_32f(float[] pSrc1, float[] pSrc2, int len, out float pDp);

        /// <summary>
        /// Computes the dot product of two vectors: double arithmetic.
        /// </summary>
        /// <param name="pSrc1">Pointer to the first input vector</param>
        /// <param name="pSrc2">Pointer to the second input vector</param>
        /// <param name="len">Length of the vector in elements</param>
        /// <param name="pDp">Pointer to the output dot product value</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsDotProd_64f")]
        private static extern ErrorHandling.StatusCodes ippsDotProd_64f(double[] pSrc1, double[] pSrc2, int len, out double pDp);

        /// <summary>
        /// Computes the maximum  values of the relevant elements of two vectors.
        /// </summary>
        /// <param name="pSrc">pointer to the input vector</param>
        /// <param name="pSrcDst">pointer to input and output vector</param>
        /// <param name="len">length of the vectors in elements</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMaxEvery_32f_I")]
        private static extern ErrorHandling.StatusCodes ippsMaxEvery_32f_I(float[] pSrc, float[] pSrcDst, int len);

        /// <summary>
        /// Computes the minimum  values of the relevant elements of two vectors.
        /// </summary>
        /// <param name="pSrc">pointer to the input vector</param>
        /// <param name="pSrcDst">pointer to input and output vector</param>
        /// <param name="len">length of the vectors in elements</param>
        /// <returns>Result of operation</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsMinEvery_32f_I")]
        private static extern ErrorHandling.StatusCodes ippsMinEvery_32f_I(float[] pSrc, float[] pSrcDst, int len);
        #endregion

        #region Helper Methods
        /// <summary>
        /// Sum all items in an array
        /// </summary>
        /// <param name="source">Array</param>
        /// <returns>Sum</returns>
        public static float Sum(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0f;
            // The hint None leaves the choice of algorithm to the native library. Fast or Accurate
            // could change the float result slightly.
            ErrorHandling.ThrowOnFailure(ippsSum_32f(source, source.GetLength(0), out result, HintOp.ippAlgHintNone));
            return result;
        }

        /// <summary>
        /// Sum all items in an array
        /// </summary>
        /// <param name="source">Array</param>
        /// <returns>Sum</returns>
        public static double Sum(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0d;
            // The double sum takes no hint argument, unlike the float version.
            ErrorHandling.ThrowOnFailure(ippsSum_64f(source, source.GetLength(0), out result));
            return result;
        }

        /// <summary>
        /// Maximum value in an array
        /// </summary>
        /// <param name="source">Array</param>
        /// <returns>Maximum Value</returns>
        public static float Max(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0f;
            // Whether an empty array gives a result or a failing status is decided by the native
            // call. A failing status becomes an exception through ThrowOnFailure.
            ErrorHandling.ThrowOnFailure(ippsMax_32f(source, source.GetLength(0), out result));
            return result;
        }

        /// <summary>
        /// Maximum value in an array
        /// </summary>
        /// <param name="source">Array</param>
        /// <param name="index">Index of Max</param>
        /// <returns>Maximum Value</returns>
        public static float Max(float[] source, out int index)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0f;
            // If the maximum appears more than once, index is the position of its first
            // occurrence. For example, {1, 5, 5} gives 5 at index 1.
            ErrorHandling.ThrowOnFailure(ippsMaxIndx_32f(source, source.GetLength(0), out result, out index));
            return result;
        }

        /// <summary>
        /// Maximum value in an array
        /// </summary>
        /// <param name="source">Array</param>
        /// <returns>Maximum Value</returns>
        public static double Max(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0d;
            ErrorHandling.ThrowOnFailure(ippsMax_64f(source, source.GetLength(0), out result));
            return result;
        }

        /// <summary>
        /// Maximum value in an array
        /// </summary>
        /// <param name="source">Array</param>
        /// <param name="index">Index of Max</param>
        /// <returns>Maximum Value</returns>
        public static double Max(double[] source, out int index)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0d;
            // Ties return the first index holding the maximum value.
            ErrorHandling.ThrowOnFailure(ippsMaxIndx_64f(source, source.GetLength(0), out result, out index));
            return result;
        }

        /// <summary>
        /// Minimum value in an array
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Minimum Value</returns>
        public static float Min(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0f;
            ErrorHandling.ThrowOnFailure(ippsMin_32f(source, source.GetLength(0), out result));
            return result;
        }

        /// <summary>
        /// Minimum value in an array
        /// </summary>
        /// <param name="source"></param>
        /// <param name="index">Index of Minimum</param>
        /// <returns>Minimum Value</returns>
        public static float Min(float[] source, out int index)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0f;
            // Ties return the first index holding the minimum value. For example, {2, 0, 0} gives
            // 0 at index 1.
            ErrorHandling.ThrowOnFailure(ippsMinIndx_32f(source, source.GetLength(0), out result, out index));
            return result;
        }

        /// <summary>
        /// Minimum value in an array
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Minimum Value</returns>
        public static double Min(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0d;
            ErrorHandling.ThrowOnFailure(ippsMin_64f(source, source.GetLength(0), out result));
            return result;
        }

        /// <summary>
        /// Minimum value in an array
        /// </summary>
        /// <param name="source"></param>
        /// <param name="index">Index of Minimum</param>
        /// <returns>Minimum Value</returns>
        public static double Min(double[] source, out int index)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0d;
            // When the minimum is repeated, the index reported is the earliest one.
            ErrorHandling.ThrowOnFailure(ippsMinIndx_64f(source, source.GetLength(0), out result, out index));
            return result;
        }

        /// <summary>
        /// Minimum and Maximum values in an array
        /// </summary>
        /// <param name="source">Source array</param>
        /// <param name="min">Minimum</param>
        /// <param name="max">Maximum</param>
        public static void MinMax(float[] source, out float min, out float max)
        {
            ErrorHandling.ThrowOnNull(source);
            // A single native pass returns both extremes. This avoids walking the array twice
            // through Min and Max.
            ErrorHandling.ThrowOnFailure(ippsMinMax_32f(source, source.Length, out min, out max));
        }

        /// <summary>
        /// Minimum and Maximum values in an array
        /// </summary>
        /// <param name="source">Source array</param>
        /// <param name="min">Minimum</param>
        /// <param name="max">Maximum</param>
        public static void MinMax(double[] source, out double min, out double max)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsMinMax_64f(source, source.Length, out min, out max));
        }

        /// <summary>
        /// Minimum and Maximum values in an array
        /// </summary>
        /// <param name="source">Source array</param>
        /// <param name="min">Minimum</param>
        /// <param name="minIdx">Index of minimum</param>
        /// <param name="max">Maximum</param>
        /// <param name="maxIdx">Index of Maximum</param>
        public static void MinMax(float[] source, out float min, out int minIdx, out float max, out int maxIdx)
        {
            ErrorHandling.ThrowOnNull(source);
            // Each index points to the first element equal to its extreme. For example, in {3, 1,
            // 4, 1, 4} the min is 1 at index 1 and the max is 4 at index 2.
            ErrorHandling.ThrowOnFailure(ippsMinMaxIndx_32f(source, source.Length, out min, out minIdx, out max, out maxIdx));
        }

        /// <summary>
        /// Minimum and Maximum values in an array
        /// </summary>
        /// <param name="source">Source array</param>
        /// <param name="min">Minimum</param>
        /// <param name="minIdx">Index of minimum</param>
        /// <param name="max">Maximum</param>
        /// <param name="maxIdx">Index of Maximum</param>
        public static void MinMax(double[] source, out double min, out int minIdx, out double max, out int maxIdx)
        {
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsMinMaxIndx_64f(source, source.Length, out min, out minIdx, out max, out maxIdx));
        }

        /// <summary>
        /// Mean of an array
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Mean</returns>
        public static float Mean(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0f;
            // The float mean uses no hint, so the native library picks the algorithm.
            ErrorHandling.ThrowOnFailure(ippsMean_32f(source, source.GetLength(0), out result, HintOp.ippAlgHintNone));
            return result;
        }

        /// <summary>
        /// Mean of an array
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Mean</returns>
        public static double Mean(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0d;
            ErrorHandling.ThrowOnFailure(ippsMean_64f(source, source.GetLength(0), out result));
            return result;
        }

        /// <summary>
        /// Standard Deviation of an array
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Standard Deviation</returns>
        public static float StandardDeviation(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0f;
            // The float overload always calls the native routine, even for arrays of length 0 or
            // 1. The double overload skips these cases.
            ErrorHandling.ThrowOnFailure(ippsStdDev_32f(source, source.GetLength(0), out result, HintOp.ippAlgHintNone));
            return result;
        }

        /// <summary>
        /// Standard Deviation of an array
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Standard Deviation</returns>
        public static double StandardDeviation(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            double result = 0;
            // The native call runs only when there are at least two samples. With 0 or 1 samples,
            // the method returns 0 instead of calling the native routine.
            if (source.Length > 1)
            {
                ErrorHandling.ThrowOnFailure(ippsStdDev_64f(source, source.GetLength(0), out result));
            }
            return result;
        }

        /// <summary>
        /// Norm of an array
        /// </summary>
        /// <param name="source"></param>
        /// <param name="normOp"></param>
        /// <returns>Norm</returns>
        public static float Norm(float[] source, NormOp normOp)
        {
            ErrorHandling.ThrowOnNull(source);
            var result = 0f;
            switch (normOp)
            {
                case NormOp.ippNormL1:
                    // The L1 norm is the sum of absolute values. For example, {3, -4} gives 7.
                    ErrorHandling.ThrowOnFailure(ippsNorm_L1_32f(source, source.GetLength(0), out result));
                    break;
                case NormOp.ippNormL2:
                    // The L2 norm is the square root of the sum of squares. For example, {3, -4}
                    // gives 5.
                    ErrorHandling.ThrowOnFailure(ippsNorm_L2_32f(source, source.GetLength(0), out result));
                    break;
                default:
                    // The C norm is the largest absolute value. For example, {3, -4} gives 4.
                    // Every NormOp that is not L1 or L2 ends up here.
                    ErrorHandling.ThrowOnFailure(ippsNorm_Inf_32f(source, source.GetLength(0), out result));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Norm of an array
        /// </summary>
        /// <param name="source"></param>
        /// <param name="normOp"></param>
        /// <returns>Norm</returns>
        public static double Norm(double[] source, NormOp normOp)
        {
            ErrorHandling.ThrowOnNull(source);
            // This is left unassigned because every switch branch passes it as an out argument,
            // which always assigns it.
            double result;
            switch (normOp)
            {
                case NormOp.ippNormL1:
                    // The L1 norm of {3, -4} is 7.
                    ErrorHandling.ThrowOnFailure(ippsNorm_L1_64f(source, source.GetLength(0), out result));
                    break;
                case NormOp.ippNormL2:
                    // The L2 norm of {3, -4} is 5.
                    ErrorHandling.ThrowOnFailure(ippsNorm_L2_64f(source, source.GetLength(0), out result));
                    break;
                default:
                    // This default branch serves ippNormC and any other value, and yields the
                    // largest absolute element.
                    ErrorHandling.ThrowOnFailure(ippsNorm_Inf_64f(source, source.GetLength(0), out result));
                    break;
            }
            return result;
        }

        /// <summary>
        /// NormDiff between two arrays
        /// </summary>
        /// <param name="source1"></param>
        /// <param name="source2"></param>
        /// <param name="normOp"></param>
        /// <returns>Result</returns>
        public static float NormDiff(float[] source1, float[] source2, NormOp normOp)
        {
            // Only source1 is null-checked. A null source2 is handed to the native call.
            ErrorHandling.ThrowOnNull(source1);
            if (source2 != null && source2.Length < source1.Length)
                throw new System.ArgumentException("source2 is shorter than source1", "source2");
            var result = 0f;
            switch (normOp)
            {
                case NormOp.ippNormL1:
                    // The length comes from source1 alone. source2 must be at least that long,
                    // because the native call reads that many elements from both arrays. For
                    // example, {1, 2} against {4, 0} gives an L1 result of |1-4| + |2-0| = 5.
                    ErrorHandling.ThrowOnFailure(ippsNormDiff_L1_32f(source1, source2, source1.GetLength(0), out result));
                    break;
                case NormOp.ippNormL2:
                    // This computes the L2 norm of the elementwise difference. For {1, 2} against
                    // {4, 0}, the result is sqrt(9 + 4), about 3.606.
                    ErrorHandling.ThrowOnFailure(ippsNormDiff_L2_32f(source1, source2, source1.GetLength(0), out result));
                    break;
                default:
                    // This computes the largest absolute elementwise difference. For {1, 2}
                    // against {4, 0}, the result is 3.
                    ErrorHandling.ThrowOnFailure(ippsNormDiff_Inf_32f(source1, source2, source1.GetLength(0), out result));
                    break;
            }
            return result;
        }

        /// <summary>
        /// NormDiff between two arrays
        /// </summary>
        /// <param name="source1"></param>
        /// <param name="source2"></param>
        /// <param name="normOp"></param>
        /// <returns>Result</returns>
        public static double NormDiff(double[] source1, double[] source2, NormOp normOp)
        {
            // Only source1 is checked for null here, the same as in the float overload.
            ErrorHandling.ThrowOnNull(source1);
            if (source2 != null && source2.Length < source1.Length)
                throw new System.ArgumentException("source2 is shorter than source1", "source2");
            double result;
            switch (normOp)
            {
                case NormOp.ippNormL1:
                    // The element count is taken from source1, and source2 must hold at least that
                    // many elements.
                    ErrorHandling.ThrowOnFailure(ippsNormDiff_L1_64f(source1, source2, source1.GetLength(0), out result));
                    break;
                case NormOp.ippNormL2:
                    ErrorHandling.ThrowOnFailure(ippsNormDiff_L2_64f(source1, source2, source1.GetLength(0), out result));
                    break;
                default:
                    ErrorHandling.ThrowOnFailure(ippsNormDiff_Inf_64f(source1, source2, source1.GetLength(0), out result));
                    break;
            }
            return result;
        }

        /// <summary>
        /// DotProduct of two arrays
        /// </summary>
        /// <param name="source1"></param>
        /// <param name="source2"></param>
        /// <returns>Dot Product</returns>
        public static float DotProduct(float[] source1, float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            var result = 0f;
            // The length comes from source1, so source2 must be at least as long. For example, {1,
            // 2} dot {3, 4} gives 11.
            ErrorHandling.ThrowOnFailure(ippsDotProd_32f(source1, source2, source1.GetLength(0), out result));
            return result;
        }

        /// <summary>
        /// DotProduct of two arrays
        /// </summary>
        /// <param name="source1"></param>
        /// <param name="source2"></param>
        /// <returns>Dot Product</returns>
        public static double DotProduct(double[] source1, double[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            if (source2.GetLength(0) < source1.GetLength(0)) throw new System.ArgumentException("source2 must be at least as long as source1.", nameof(source2));
            var result = 0d;
            // Only the first source1.Length elements of source2 take part in the product.
            ErrorHandling.ThrowOnFailure(ippsDotProd_64f(source1, source2, source1.GetLength(0), out result));
            return result;
        }

        /// <summary>
        /// Maximum of the relevant elements of both arrays
        /// </summary>
        /// <param name="source1"></param>
        /// <param name="source2"></param>
        public static void MaxEvery(float[] source1, ref float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            // The result is written into source2 in place. Each element becomes max(source1[i],
            // source2[i]) for i below source1.Length. Passing source2 by ref does not replace the
            // array; its contents are overwritten.
            if (source2.Length < source1.Length)
                throw new System.ArgumentException("source2 is shorter than source1", "source2");
            ErrorHandling.ThrowOnFailure(ippsMaxEvery_32f_I(source1, source2, source1.GetLength(0)));
        }

        /// <summary>
        /// Minimum of the relevant elements of both arrays
        /// </summary>
        /// <param name="source1"></param>
        /// <param name="source2"></param>
        public static void MinEvery(float[] source1, ref float[] source2)
        {
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnNull(source2);
            // This works in place on source2, storing min(source1[i], source2[i]). source2 must be
            // at least as long as source1.
            if (source2.Length < source1.Length)
                throw new System.ArgumentException("source2 is shorter than source1", "source2");
            ErrorHandling.ThrowOnFailure(ippsMinEvery_32f_I(source1, source2, source1.GetLength(0)));
        }
        #endregion
    }
}
