using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace BraneRix.SignalProcessing.IPP
{
    /// <summary>
    /// Signal type conversions such as for sorting, flipping  and  
    /// converting time and frequency domain data to cartesian
    /// </summary>
    public class Conversion
    {
        #region enums
        /// <summary>
        /// Compare operation values
        /// </summary>
        public enum RelOp
        {
            /// <summary>
            /// Comparison operation &lt;
            /// </summary>
            ippCmpLess = 0,

            /// <summary>
            /// Comparison operation &lt;=
            /// </summary>
            ippCmpLessEq = 1,

            /// <summary>
            /// Comparison operation =
            /// </summary>
            ippCmpEq = 2,

            /// <summary>
            /// Comparison operation &gt;=
            /// </summary>
            ippCmpGreaterEq = 3,

            /// <summary>
            /// Comparison operation &gt; 
            /// </summary>
            ippCmpGreater = 4
        };

        /// <summary>
        /// Ascending or Descending sorting
        /// </summary>
        public enum SortOrder
        {
            /// <summary>
            /// Ascending sorting
            /// </summary>
            Ascending = 0,
            /// <summary>
            /// Descending sorting
            /// </summary>
            Descending = 1
        };
        #endregion
#region imports
        /// <summary>
        /// Every import in this class resolves through this one library name, so the native vector
        /// library must be loadable under it at the first call.
        /// </summary>
        private const string IPPSPX = "ippspx.dll";

        /// <summary>
        /// The _I imports sort in place. The marshaller pins or copies the managed array both ways,
        /// so the caller's array holds the sorted values when the call returns.
        /// </summary>
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsSortAscend_32f_I(
                                            [In] [Out]  float[] pSrcDst,
                                                        int len
                                                       );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsSortAscend_64f_I(
                                            [In] [Out]  double[] pSrcDst,
                                                        int len
                                                        );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsSortDescend_32f_I(
                                            [In] [Out]  float[] pSrcDst,
                                                        int len
                                                        );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsSortDescend_64f_I(
                                            [In] [Out]  double[] pSrcDst,
                                                        int len
                                                        );
        /// <summary>
        /// The destination must be allocated by the caller with at least len elements; the native
        /// side writes into it and never allocates.
        /// </summary>
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsConvert_32f64f(
                                            [In]                float[] pSrc,
                                            [In] [Out]          double[] pDst,
                                                                int len
                                                        );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsConvert_64f32f(
                                            [In]                double[] pSrc,
                                            [In] [Out]          float[] pDst,
                                                                int len
                                                        );
        /// <summary>
        /// Re, Im and destination arrays are read or written element by element up to len, so all
        /// three must hold at least len values.
        /// </summary>
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsMagnitude_32f(
                                            [In]                float[] pSrcRe,
                                            [In]                float[] pSrcIm,
                                            [In] [Out]          float[] pDst,
                                                                int len
                                                        );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsMagnitude_64f(
                                            [In]                double[] pSrcRe,
                                            [In]                double[] pSrcIm,
                                            [In] [Out]          double[] pDst,
                                                                int len
                                                        );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsPhase_32f(
                                            [In]                float[] pSrcRe,
                                            [In]                float[] pSrcIm,
                                            [In] [Out]          float[] pDst,
                                                                int len
                                                        );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsPhase_64f(
                                            [In]                double[] pSrcRe,
                                            [In]                double[] pSrcIm,
                                            [In] [Out]          double[] pDst,
                                                                int len
                                                        );


        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsPowerSpectr_32f(
                                            [In]                float[] pSrcRe,
                                            [In]                float[] pSrcIm,
                                            [In] [Out]          float[] pDst,
                                                                int len
                                                        );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsPowerSpectr_64f(
                                            [In]                double[] pSrcRe,
                                            [In]                double[] pSrcIm,
                                            [In] [Out]          double[] pDst,
                                                                int len
                                                        );
        /// <summary>
        /// The out-of-place overload leaves pSrc untouched and fills pDst. The in-place overload
        /// below overwrites its single array.
        /// </summary>
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsThreshold_32f(
                                            [In]                float[] pSrc,
                                            [In] [Out]          float[] pDst,
                                                                int len,
                                                                float level,
                                                                RelOp relOp
                                                        );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsThreshold_64f(
                                            [In]                double[] pSrc,
                                            [In] [Out]          double[] pDst,
                                                                int len,
                                                                double level,
                                                                RelOp relOp
                                                        );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsThreshold_32f_I(
                                            [In]    [Out]           float[] pSrcDst,
                                                                    int len,
                                                                    float level,
                                                                    RelOp relOp
                                                        );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsThreshold_64f_I(
                                            [In]    [Out]           double[] pSrcDst,
                                                                    int len,
                                                                    double level,
                                                                    RelOp relOp
                                                        );
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsCartToPolar_32f(
                                            [In]                    float[] pSrcRe,
                                            [In]                    float[] pSrcIm,
                                            [In] [Out]              float[] pDstMagn,
                                            [In] [Out]              float[] pDstPhase,
                                                                    int len
                                                        );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsCartToPolar_64f(
                                            [In]                    double[] pSrcRe,
                                            [In]                    double[] pSrcIm,
                                            [In] [Out]              double[] pDstMagn,
                                            [In] [Out]              double[] pDstPhase,
                                                                    int len
                                                        );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsPolarToCart_32f(
                                            [In]                    float[] pSrcMagn,
                                            [In]                    float[] pSrcPhase,
                                            [In] [Out]              float[] pDstReal,
                                            [In] [Out]              float[] pDstImag,
                                                                    int len
                                                        );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsPolarToCart_64f(
                                            [In]                    double[] pSrcMagn,
                                            [In]                    double[] pSrcPhase,
                                            [In] [Out]              double[] pDstReal,
                                            [In] [Out]              double[] pDstImag,
                                                                    int len
                                                        );
        /// <summary>
        /// pOrder is passed by reference so the native side can write the result straight into the
        /// caller's int.
        /// </summary>
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsMaxOrder_32f(
                                            [In]    float[] pSrc,
                                            [In]    int len,
                                            [In]   [Out] ref int pOrder
                                                    );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsMaxOrder_64f(
                                            [In]    double[] pSrc,
                                            [In]    int len,
                                            [In]   [Out] ref int pOrder
                                                    );
        /// <summary>
        /// The out-of-place flip needs separate source and destination arrays of equal length. The
        /// in-place form further down reverses one array.
        /// </summary>
        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsFlip_32f(
                                            [In]    float[] pSrc,
                                            [In] [Out] float[] pDst,
                                            [In] int len
                                                    );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsFlip_64f(
                                            [In]    double[] pSrc,
                                            [In] [Out] double[] pDst,
                                            [In] int len
                                                    );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsFlip_32f_I(
                                            [In] [Out]    float[] pSrcDst,
                                                          int len
                                                    );

        [DllImport(IPPSPX)]
        static extern ErrorHandling.StatusCodes ippsFlip_64f_I(
                                            [In] [Out]    double[] pSrcDst,
                                                          int len
                                                    );
#endregion
        /// <summary>
        /// Performs sorting of array elements in ascending or descending order. 
        /// <remarks>
        /// </remarks>
        /// <param name="source">variable containg array to sort.</param>
        /// <param name="sortOrder">sets the sorting order</param>
        public static void Sort(ref float[] source, SortOrder sortOrder)
        {
            // The length passed to the native call is read from the array itself, so a null array
            // has to be rejected before GetLength runs.
            ErrorHandling.ThrowOnNull(source);
            // An unlisted SortOrder value falls to the default branch and leaves the array as it
            // was, with no exception.
            switch (sortOrder)
            {
                // The elements are sorted in place. The ref on the parameter only lets the call
                // take a variable; the array reference itself is never reassigned.
                case SortOrder.Ascending:
                    {
                        ErrorHandling.ThrowOnFailure(
                            ippsSortAscend_32f_I(
                                source,
                                source.GetLength(0)
                                )
                            );
                        break;
                    }
                case SortOrder.Descending:
                    {
                        ErrorHandling.ThrowOnFailure(
                            ippsSortDescend_32f_I(
                                source,
                                source.GetLength(0)
                                )
                            );
                        break;
                    }
                // Casting an out-of-range integer to SortOrder lands here silently.
                default: break;
            }
        }

        /// <summary>
        /// Performs sorting of array elements in ascending or descending order. 
        /// <remarks>
        /// </remarks>
        /// <param name="source">variable containg array to sort.</param>
        /// <param name="sortOrder">sets the sorting order</param>
        public static void Sort(ref double[] source, SortOrder sortOrder)
        {
            ErrorHandling.ThrowOnNull(source);
            // This mirrors the single-precision overload: the sort happens in place, and an
            // unknown order is a no-op.
            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    {
                        ErrorHandling.ThrowOnFailure(
                            ippsSortAscend_64f_I(
                                source,
                                source.GetLength(0)
                                )
                            );
                        break;
                    }
                case SortOrder.Descending:
                    {
                        ErrorHandling.ThrowOnFailure(
                            ippsSortDescend_64f_I(
                                source,
                                source.GetLength(0)
                                )
                            );
                        break;
                    }
                // An unlisted order value leaves the array unchanged.
                default: break;
            }
        }

        /// <summary>
        /// Converts double data type to float
        /// <remarks>
        /// </remarks>
        /// <param name="source">variable containg array to convert.</param>
        public static float[] Convert(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            // The output length always equals the input length. Double-to-single narrowing loses
            // precision, and magnitudes beyond float range cannot be kept as they were.
            float[] convertedArray = new float[source.Length];
            // A non-success status from the native call becomes an exception, so a partly
            // converted array is never returned.
            ErrorHandling.ThrowOnFailure(ippsConvert_64f32f(
                source,
                convertedArray,
                source.GetLength(0)
                ));
            return convertedArray;
        }

        /// <summary>
        /// Converts float data type to double
        /// <remarks>
        /// </remarks>
        /// <param name="source">variable containg array to convert.</param>
        public static double[] Convert(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            // Widening float to double is exact, so each output element holds the same value as
            // its input.
            double[] convertedArray = new double[source.Length];
            ErrorHandling.ThrowOnFailure(ippsConvert_32f64f(
                source,
                convertedArray,
                source.GetLength(0)
                ));
            return convertedArray;
        }

        /// <summary>
        /// Computes magnitude of complex vector pSrc = pSrcRe+i*pSrcIm, [i=sqrt(-1)], 
        /// elementwise for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="real">variable containg real array</param>
        /// <param name="imag">variable containg imaginary array</param>
        public static float[] Magnitude(float[] real, float[] imag)
        {
            ErrorHandling.ThrowOnNull(real);
            ErrorHandling.ThrowOnNull(imag);
            // The output size comes from real alone; imag must hold at least that many elements,
            // because the native call reads len values from both.
            float[] magnitudeArray = new float[real.GetLength(0)];
            // For each element, magnitude is sqrt(re² + im²). For example, re = 3 and im = 4 give
            // 5.
            ErrorHandling.ThrowOnFailure(ippsMagnitude_32f(
                real,
                imag,
                magnitudeArray,
                real.GetLength(0)
                ));
            return magnitudeArray;
        }
        /// <summary>
        /// Computes magnitude of complex vector pSrc = pSrcRe+i*pSrcIm, [i=sqrt(-1)], 
        /// elementwise for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="real">variable containg real array</param>
        /// <param name="imag">variable containg imaginary array</param>
        public static double[] Magnitude(double[] real, double[] imag)
        {
            ErrorHandling.ThrowOnNull(real);
            ErrorHandling.ThrowOnNull(imag);
            // Only real's length sizes the result, so a shorter imag array breaks the precondition
            // that both inputs have len elements.
            double[] magnitudeArray = new double[real.GetLength(0)];
            // This is the double-precision form of the same formula: re = 3 and im = 4 give 5.0.
            ErrorHandling.ThrowOnFailure(ippsMagnitude_64f(
                real,
                imag,
                magnitudeArray,
                real.GetLength(0)
                ));
            return magnitudeArray;
            
        }

        /// <summary>
        ///  Computes phase of complex vector pSrc=pSrcRe+i*pSrcIm, [i=sqrt(-1)], 
        ///  elementwise for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="real">variable containg real array</param>
        /// <param name="imag">variable containg imaginary array</param>
        public static float[] Phase(float[] real, float[] imag)
        {
            ErrorHandling.ThrowOnNull(real);
            ErrorHandling.ThrowOnNull(imag);
            // The output has one phase value per element, and its length is taken from real.
            float[] phaseArray = new float[real.GetLength(0)];
            // Phase is the angle atan2(im, re) in radians, despite any angular naming elsewhere.
            // For example, re = 0 and im = 1 give about 1.5708.
            ErrorHandling.ThrowOnFailure(ippsPhase_32f(
                real,
                imag,
                phaseArray,
                real.GetLength(0)));
            return phaseArray;
        }
        /// <summary>
        ///  Computes phase of complex vector pSrc=pSrcRe+i*pSrcIm, [i=sqrt(-1)], 
        ///  elementwise for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="real">variable containg real array</param>
        /// <param name="imag">variable containg imaginary array</param>
        public static double[] Phase(double[] real, double[] imag)
        {
            ErrorHandling.ThrowOnNull(real);
            ErrorHandling.ThrowOnNull(imag);
            // The result is sized from real; imag must be at least as long.
            double[] phaseArray = new double[real.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsPhase_64f(
                real,
                imag,
                phaseArray,
                real.GetLength(0)));
            return phaseArray;
            
        }

        /// <summary>
        /// Computes power spectrum of complex vector pSrc = pSrcRe+i*pSrcIm, [i=sqrt(-1)], 
        /// elementwise for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="real">variable containg real array</param>
        /// <param name="imag">variable containg imaginary array</param>
        public static float[] Power(float[] real, float[] imag)
        {
            ErrorHandling.ThrowOnNull(real);
            ErrorHandling.ThrowOnNull(imag);
            // The power array is sized from real only; imag has to supply at least that many
            // values.
            float[] powerArray = new float[real.GetLength(0)];
            // Each element is re² + im², with no square root taken. For example, re = 3 and im = 4
            // give 25, where Magnitude gives 5.
            ErrorHandling.ThrowOnFailure(ippsPowerSpectr_32f(
                real,
                imag,
                powerArray,
                real.GetLength(0)));
            return powerArray;
        }
        /// <summary>
        /// Computes power spectrum of complex vector pSrc = pSrcRe+i*pSrcIm, [i=sqrt(-1)], 
        /// elementwise for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="real">variable containg real array</param>
        /// <param name="imag">variable containg imaginary array</param>
        public static double[] Power(double[] real, double[] imag)
        {
            ErrorHandling.ThrowOnNull(real);
            ErrorHandling.ThrowOnNull(imag);
            double[] powerArray = new double[real.GetLength(0)];
            // This is the double-precision form: re = 3 and im = 4 give 25.0.
            ErrorHandling.ThrowOnFailure(ippsPowerSpectr_64f(
                real,
                imag,
                powerArray,
                real.GetLength(0)));
            return powerArray;
        }
        /// <summary>
        /// Performs thresholding of bot level of single-precision floating-point
        /// vector values for specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="source1">variable containg source array to perform operation on</param>
        /// <param name="thresholdValue">threshold level</param>
        /// <param name="relOp">comparison operation</param>
        public static float[] Threshold(float[] source1, float thresholdValue, RelOp relOp )
        {
            ErrorHandling.ThrowOnNull(source1);
            // A fresh output array is allocated, so source1 is left unmodified. Elements that meet
            // relOp against thresholdValue are replaced by the level; the others are copied
            // through.
            float[] thresholdArray = new float[source1.GetLength(0)];
            // The RelOp enum is passed to native code as its integer value, so the numbering in
            // RelOp must not be changed or reordered.
            ErrorHandling.ThrowOnFailure(ippsThreshold_32f(
                source1, 
                thresholdArray,
                source1.GetLength(0),
                thresholdValue,
                relOp
                )); 
            return thresholdArray;
        }
        /// <summary>
        /// Performs thresholding of bot level of double-precision floating-point
        /// vector values for specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="source1">variable containg source array to perform operation on</param>
        /// <param name="thresholdValue">threshold level</param>
        /// <param name="relOp">comparison operation</param>
        public static double[] Threshold(double[] source1, double thresholdValue, RelOp relOp )
        {
            ErrorHandling.ThrowOnNull(source1);
            // This is the double-precision form of the copy-and-threshold: the input stays
            // untouched and the result is a new array.
            double[] thresholdArray = new double[source1.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsThreshold_64f(
                source1, 
                thresholdArray,
                source1.GetLength(0),
                thresholdValue,
                relOp
                )); 
            return thresholdArray;
        }
        /// <summary>
        /// Performs thresholding of bot level of single-precision floating-point
        /// vector values for specified length len. (In place)
        /// <remarks>
        /// </remarks>
        /// <param name="source1">variable containg source  to perform operation on</param>
        /// <param name="thresholdValue">threshold level</param>
        /// <param name="relOp">comparison operation</param>
        public static void Threshold(ref float[] source1, float thresholdValue, RelOp relOp)
        {
            // The in-place form overwrites source1's elements directly; no new array is allocated
            // and the reference stays the same.
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsThreshold_32f_I(
                source1,
                source1.GetLength(0),
                thresholdValue,
                relOp
                ));
        }
        /// <summary>
        /// Performs thresholding of bot level of double-precision floating-point
        /// vector values for specified length len. (In place)
        /// <remarks>
        /// </remarks>
        /// <param name="source1">variable containg source array to perform operation on</param>
        /// <param name="thresholdValue">threshold level</param>
        /// <param name="relOp">comparison operation</param>
        public static void Threshold(ref double[] source1, double thresholdValue, RelOp relOp)
        {
            // Elements are rewritten in place. Callers that need the original values must copy the
            // array first.
            ErrorHandling.ThrowOnNull(source1);
            ErrorHandling.ThrowOnFailure(ippsThreshold_64f_I(
                source1,
                source1.GetLength(0),
                thresholdValue,
                relOp
                ));
        }
        /// <summary>
        /// Computes magnitude pDstMagn and phase pDstPhase of complex vector pSrc=pSrcRe+i*pSrcIm
        /// for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="real">variable containg real array </param>
        /// <param name="imag">variable containg imaginary array</param>
        /// <param name="r">variable containg array assembled from resulting magnitudes</param>
        /// <param name="deg">variable containg array assembled from resulting phases</param>
        public static void CartToPolar(float[] real, float[] imag, out float[] r, out float[] deg)
        {
            ErrorHandling.ThrowOnNull(real);
            ErrorHandling.ThrowOnNull(imag);
            // Both outputs are allocated before the native call, with their size taken from real.
            // Because out parameters must be assigned before the method returns normally, a thrown
            // failure leaves the caller's variables unassigned.
            r = new float[real.GetLength(0)];
            deg = new float[real.GetLength(0)];
            // r receives the magnitude and deg the phase for each element. For example, re = 0 and
            // im = 2 give r = 2 and a phase of about 1.5708 radians.
            ErrorHandling.ThrowOnFailure(ippsCartToPolar_32f(
                real,
                imag,
                r,
                deg,
                real.GetLength(0)
                ));
        }
        /// <summary>
        /// Computes magnitude pDstMagn and phase pDstPhase of complex vector pSrc=pSrcRe+i*pSrcIm
        /// for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="real">variable containg real array </param>
        /// <param name="imag">variable containg imaginary array</param>
        /// <param name="r">variable containg array assembled from resulting magnitudes</param>
        /// <param name="deg">variable containg array assembled from resulting phases</param>
        public static void CartToPolar(double[] real, double[] imag, out double[] r, out double[] deg)
        {
            ErrorHandling.ThrowOnNull(real);
            ErrorHandling.ThrowOnNull(imag);
            // Magnitude and phase arrays always match the length of real; imag must be at least as
            // long.
            r = new double[real.GetLength(0)];
            deg = new double[real.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsCartToPolar_64f(
                real,
                imag,
                r,
                deg,
                real.GetLength(0)
                ));
        }
        /// <summary>
        /// Computes complex vector pDstReal+i*pDstImag = (pSrcMagn*cos(pSrcPhase), pSrcMagn*sin(pSrcPhase)) 
        /// based on specified magnitude and phase values for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="r">source  magnitude vector</param>
        /// <param name="deg">source phase vector</param>
        /// <param name="real">destination real vector</param>
        /// <param name="imag">destination imaginary vector</param>
        public static void PolarToCart(float[] r, float[] deg, out float[] real, out float[] imag)
        {
            ErrorHandling.ThrowOnNull(r);
            ErrorHandling.ThrowOnNull(deg);
            // The outputs are sized from r; deg has to hold at least as many elements.
            real = new float[r.GetLength(0)];
            imag = new float[r.GetLength(0)];
            // Each element becomes real = r·cos(deg) and imag = r·sin(deg). For example, r = 2
            // with a phase of 0 gives real 2 and imag 0.
            ErrorHandling.ThrowOnFailure(ippsPolarToCart_32f(
                r,
                deg,
                real,
               imag,
                r.GetLength(0)
                ));
        }
        /// <summary>
        /// Computes complex vector pDstReal+i*pDstImag = (pSrcMagn*cos(pSrcPhase), pSrcMagn*sin(pSrcPhase)) 
        /// based on specified magnitude and phase values for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="r">source  magnitude vector</param>
        /// <param name="deg">source phase vector</param>
        /// <param name="real">destination real vector</param>
        /// <param name="imag">destination imaginary vector</param>
        public static void PolarToCart(double[] r, double[] deg, out double[] real, out double[] imag)
        {
            ErrorHandling.ThrowOnNull(r);
            ErrorHandling.ThrowOnNull(deg);
            // r alone fixes the output length, so deg must not be shorter than r.
            real = new double[r.GetLength(0)];
            imag = new double[r.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsPolarToCart_64f(
                r,
                deg,
                real,
                imag,
                r.GetLength(0)
                ));
        }
        /// <summary>
        /// Determines the maximum order in a normalized vector pSrc 
        /// for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="source">source vector</param>
        public static int MaxOrder(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            // This -1 is only the starting value handed over by reference. On success the native
            // call writes the order into it, and any failure status throws before the return.
            int order = -1;
            ErrorHandling.ThrowOnFailure(ippsMaxOrder_32f(
                source ,
                source.Length ,
                ref order ));
            return order;
        }
        /// <summary>
        /// Determines the maximum order in a normalized vector pSrc 
        /// for vectors of specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="source">source vector</param>
        public static int MaxOrder(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            // The initial value is overwritten by the native call whenever it reports success.
            int order = -1;
            ErrorHandling.ThrowOnFailure(ippsMaxOrder_64f(
                source,
                source.Length,
                ref order));
            return order;
        }
        /// <summary>
        /// Performs flipping of single-precision floating for the specified 
        /// length len.
        /// <remarks>
        /// </remarks>
        /// <param name="source">source vector</param>
        public static float[] Flip(float[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            // A new array is returned in reverse order, and source keeps its original order. For
            // example, {1, 2, 3} gives {3, 2, 1}.
            float[] dst = new float[source.Length];
            ErrorHandling.ThrowOnFailure(ippsFlip_32f(source, dst, source.Length));
            return dst;
        }
        /// <summary>
        /// Performs flipping of double precision for the specified 
        /// length len.
        /// <remarks>
        /// </remarks>
        /// <param name="source">source vector</param>
        public static double[] Flip(double[] source)
        {
            ErrorHandling.ThrowOnNull(source);
            // The double-precision copy keeps the input intact and returns the reversed elements
            // in a new array.
            double[] dst = new double[source.Length];
            ErrorHandling.ThrowOnFailure(ippsFlip_64f(source, dst, source.Length));
            return dst;
        }
        /// <summary>
        ///  Performs in-place flipping of single-precision floating 
        ///  for the specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="source">source vector to be flipped</param>
        public static void Flip(ref float[] source)
        {
            // The array's own elements are reversed in place; the reference passed by ref is not
            // replaced.
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsFlip_32f_I(source, source.Length));
        }
        /// <summary>
        ///  Performs in-place flipping of double precision 
        ///  for the specified length len.
        /// <remarks>
        /// </remarks>
        /// <param name="source">source vector to be flipped</param>
        public static void Flip(ref double[] source)
        {
            // The in-place reversal mutates the caller's array directly.
            ErrorHandling.ThrowOnNull(source);
            ErrorHandling.ThrowOnFailure(ippsFlip_64f_I(source, source.Length));
        }
    }
}
