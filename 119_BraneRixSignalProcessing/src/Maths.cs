using System;
using System.Linq;
using System.Text;
using BraneRix.SignalProcessing;
using SignalProcessingIpp;
using Lorvitor;

namespace BraneRix.SignalProcessing
{
    /// <summary>
    /// Contains scientific and library methods dealing with mathematical processing.
    /// </summary>
    public partial class Maths
    {
        #region Constants
        /// <summary>
        /// Euler's number (e).
        /// </summary>
        public const double E = Math.E;

        /// <summary>
        /// Ratio of the circumference of a circle to its diameter.
        /// </summary>
        public const double PI = Math.PI;

        /// <summary>
        /// Ratio of the circumference of a circle to its radius.
        /// </summary>
        public const double PI2 = (2 * Math.PI);
        #endregion

        #region Trigonometric functions

        /// <summary>Returns the cosine of the specified angle.</summary>
        /// <returns>The cosine of <span class="paramref">d</span>. If <span class="paramref">d</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.NaN" />.</returns>
        /// <param name="mat">The angle, measured in radians.</param>
        /// <exception cref="T:System.ArgumentException">
        ///     If an element of <span class="paramref">mat</span> is equal to <see cref="P:System.Double.NaN" />,
        ///     <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns
        ///     <see cref="P:System.Double.NaN" />.
        /// </exception>
        static public Matrix Cos(Matrix mat)
        {
			Matrix ret = new Matrix(mat.Rows, mat.Columns);
			for (int i = 0; i < mat.Rows; i++)
				for (int j = 0; j < mat.Columns; j++)
					ret[i, j] = System.Math.Cos(mat[i, j]);

            return ret;
        }

        /// <summary>Returns the sine of the specified angle.</summary>
        /// <remarks>
        /// To convert a degree measure to radians, multiply degrees by 
        /// <code>(Math.PI/180)</code>
        /// .
        /// </remarks>
        /// <returns>The sine of <span class="paramref">a</span>. If <span class="paramref">a</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.NaN" />.</returns>
        /// <param name="mat">An angle, measured in radians.</param>
        /// <exception cref="T:System.ArgumentException">
        ///     If an element of <span class="paramref">mat</span> is equal to <see cref="P:System.Double.NaN" />,
        ///     <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns
        ///     <see cref="P:System.Double.NaN" />.
        /// </exception>
        static public Matrix Sin(Matrix mat)
        {
			Matrix ret = new Matrix(mat.Rows, mat.Columns);
			for (int i = 0; i < mat.Rows; i++)
				for (int j = 0; j < mat.Columns; j++)
					ret[i, j] = System.Math.Sin(mat[i, j]);

            return ret;
        }

        /// <summary>Returns the tangent of the specified angle.</summary>
        /// <returns>The tangent of <span class="paramref">matrix</span>. If <span class="paramref">a</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.NaN" />.</returns>
        /// <param name="mat">An angle, measured in radians.</param>
        /// <exception cref="T:System.ArgumentException">
        ///     If an element of <span class="paramref">mat</span> is equal to <see cref="P:System.Double.NaN" />,
        ///     <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns
        ///     <see cref="P:System.Double.NaN" />.
        /// </exception>
        static public Matrix Tan(Matrix mat)
        {
			// Math.Tan(Math.PI / 2) returns about 1.6e16 rather than infinity, because π/2 is not
			// exact in double.
			Matrix ret = new Matrix(mat.Rows, mat.Columns);
			for (int i = 0; i < mat.Rows; i++)
				for (int j = 0; j < mat.Columns; j++)
					ret[i, j] = System.Math.Tan(mat[i, j]);

            return ret;
        }

        /// <summary>Returns the angle whose cosine is the specified number.</summary>
        /// <returns>An angle, θ, measured in radians, such that -π≤θ≤π, -and- <code>cos(θ) == mat</code>.-or- <span class="paramref">matrix</span> is equal to <see cref="P:System.Double.NaN" />, -or- <span class="paramref">a</span> &lt; -1, -or- <span class="paramref">a</span> &gt; 1. If <span class="paramref">a</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.NaN" />.</returns>
        /// <param name="mat">A number representing a cosine, where <code>mat</code> must be greater than or equal to -1, but less than or equal to 1.</param>
        static public Matrix Acos(Matrix mat)
        {
			// Elements outside [-1, 1] become NaN. Nothing is thrown.
			Matrix ret = new Matrix(mat.Rows, mat.Columns);
			for (int i = 0; i < mat.Rows; i++)
				for (int j = 0; j < mat.Columns; j++)
					ret[i, j] = System.Math.Acos(mat[i, j]);

            return ret;
        }

        /// <summary>Returns the angle whose sine is the specified number.</summary>
        /// <returns>An angle, θ, measured in radians, such that -π/2≤θ≤π/2, -and- <code>sin(θ) == mat</code>.-or- <span class="paramref">matrix</span> is equal to <see cref="P:System.Double.NaN" />, -or- <span class="paramref">a</span> &lt; -1, -or- <span class="paramref">a</span> &gt; 1. If <span class="paramref">a</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.NaN" />.</returns>
        /// <param name="mat">A number representing a sine, where <code>mat</code> must be greater than or equal to -1, but less than or equal to 1.</param>
        /// <filterpriority>1</filterpriority>
        static public Matrix Asin(Matrix mat)
        {
			// Elements outside [-1, 1] become NaN. Nothing is thrown.
			Matrix ret = new Matrix(mat.Rows, mat.Columns);
			for (int i = 0; i < mat.Rows; i++)
				for (int j = 0; j < mat.Columns; j++)
					ret[i, j] = System.Math.Asin(mat[i, j]);

            return ret;
        }

        /// <summary>Returns the angle whose tangent is the specified number.</summary>
        /// <returns>An angle, θ, measured in radians, such that -π/2≤θ≤π/2, -and- <code>Math.Tan(θ) == mat</code>. -or- If <span class="paramref">a</span> equals <see cref="P:System.Double.Nan" />, -or- <span class="paramref">a</span> equals <see cref="P:System.Double.NegativeInfinity" />, -or- <span class="paramref">a</span> equals <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.Nan" />.</returns>
        /// <param name="mat">A number representing a tangent.</param>
        /// <filterpriority>1</filterpriority>
        static public Matrix Atan(Matrix mat)
        {
			Matrix ret = new Matrix(mat.Rows, mat.Columns);
			for (int i = 0; i < mat.Rows; i++)
				for (int j = 0; j < mat.Columns; j++)
					ret[i, j] = System.Math.Atan(mat[i, j]);

            return ret;
        }

        /// <summary>Returns the angle whose tangent is the specified number.</summary>
        /// <returns>An angle, θ, measured in radians, such that -π/2≤θ≤π/2, -and- <code>Math.Tan(θ) == mat</code>. -or- If <span class="paramref">a</span> equals <see cref="P:System.Double.Nan" />, -or- <span class="paramref">a</span> equals <see cref="P:System.Double.NegativeInfinity" />, -or- <span class="paramref">a</span> equals <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.Nan" />.</returns>
        /// <param name="xmat">A number representing a tangent.</param>
        /// <param name="ymat">A number representing a tangent.</param>
        /// <filterpriority>1</filterpriority>
        static public Matrix Atan2(Matrix ymat, Matrix xmat)
        {
            // Shapes are checked before any element is read. The arguments follow Math.Atan2's
            // order, y first.
            if (!Matrix.CompareDimensions(ymat, xmat))
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 305, "The number of rows and columns in both matrices much be the same"));

            Matrix ret = new Matrix(ymat.Rows, ymat.Columns);
            for (int i = 0; i < ymat.Rows; i++)
                for (int j = 0; j < ymat.Columns; j++)
                    ret[i, j] = System.Math.Atan2(ymat[i, j], xmat[i, j]);

            return ret;
        }

        /// <summary>Returns the cosine of the specified angle.</summary>
        /// <returns>The cosine of <span class="paramref">complex</span>. If <span class="paramref">complex</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.NaN" />.</returns>
        /// <param name="complex">The angle, measured in radians.</param>
        /// <exception cref="T:System.ArgumentException">
        ///     If an element of <span class="paramref">complex</span> is equal to <see cref="P:System.Double.NaN" />,
        ///     <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns
        ///     <see cref="P:System.Complex.NaN" />.
        /// </exception>
        static public Complex Cos(Complex complex)
        {
            // cos z = (e^{iz} + e^{-iz}) / 2.
            return 0.5 * (Maths.Exp(Complex.I * complex) + Maths.Exp(-Complex.I * complex));
        }

        /// <summary>Returns the sine of the specified angle.</summary>
        /// <remarks>
        /// To convert a degree measure to radians, multiply degrees by 
        /// <code>(Math.PI/180)</code>
        /// .
        /// </remarks>
        /// <returns>The sine of <span class="paramref">complex</span>. If <span class="paramref">complex</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.NaN" />.</returns>
        /// <param name="complex">An angle, measured in radians.</param>
        /// <exception cref="T:System.ArgumentException">
        ///     If an element of <span class="paramref">complex</span> is equal to <see cref="P:System.Double.NaN" />,
        ///     <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns
        ///     <see cref="P:System.Complex.NaN" />.
        /// </exception>
        static public Complex Sin(Complex complex)
        {
            // sin z = (e^{iz} - e^{-iz}) / (2i). The factor -0.5i equals 1 / (2i).
            return -0.5 * Complex.I * (Maths.Exp(Complex.I * complex) - Maths.Exp(-Complex.I * complex));
        }

        /// <summary>Returns the tangent of the specified angle.</summary>
        /// <returns>The tangent of <span class="paramref">complex</span>. If <span class="paramref">complex</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.NaN" />.</returns>
        /// <param name="complex">An angle, measured in radians.</param>
        /// <exception cref="T:System.ArgumentException">
        ///     If an element of <span class="paramref">complex</span> is equal to <see cref="P:System.Double.NaN" />,
        ///     <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns
        ///     <see cref="P:System.Complex.NaN" />.
        /// </exception>
        static public Complex Tan(Complex complex)
        {
            // Near π/2 the cosine is tiny but not exactly zero, because π/2 is not exact in
            // double, so the quotient is large rather than infinite.
            return Maths.Sin(complex) / Maths.Cos(complex);
        }

        /// <summary>Returns the angle whose cosine is the specified number.</summary>
        /// <returns>An angle, θ, measured in radians, such that -π≤θ≤π, -and- <code>cos(θ) == mat</code>.-or- <span class="paramref">Complex</span> is equal to <see cref="P:System.Double.NaN" />, -or- <span class="paramref">complex</span> &lt; -1, -or- <span class="paramref">complex</span> &gt; 1. If <span class="paramref">complex</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Complex.NaN" />.</returns>
        /// <param name="complex">A number representing a cosine, where <code>mat</code> must be greater than or equal to -1, but less than or equal to 1.</param>
        static public Complex Acos(Complex complex)
        {
            // myInitialGuess is |z + 1| / 2 and myInitialGuess1 is |z - 1| / 2. The result is
            // built from their sum and difference.
            double myInitialGuess = 0.5 * Math.Sqrt(Math.Pow(complex.Real + 1.0, 2) + Math.Pow(complex.Imag, 2));
            double myInitialGuess1 = 0.5 * Math.Sqrt(Math.Pow(complex.Real - 1.0, 2) + Math.Pow(complex.Imag, 2));
            // By the triangle inequality |z + 1| + |z - 1| >= 2, so the sum is at least 1 and the
            // square root below is of a non-negative number. The difference lies in [-1, 1], the
            // domain of Math.Acos.
            double myMyGuess = myInitialGuess + myInitialGuess1;
            double realPartResult = Math.Acos(myInitialGuess - myInitialGuess1);
            // ln(s + sqrt(s * s - 1)) with s >= 1 is never negative, so only the branch below sets
            // its sign. For z = 0.5: halves 0.75 and 0.25, s = 1, difference 0.5, result (π/3 ≈
            // 1.0472, 0). For z = 2: halves 1.5 and 0.5, s = 2, difference 1, result (0, -1.317).
            double imagPartResult = Math.Log(myMyGuess + Math.Sqrt(Math.Pow(myMyGuess, 2) - 1.0));

            // The imaginary part of the result takes the opposite sign to z's. An imaginary part
            // of exactly 0 counts as non-negative, so real inputs above 1 get a negative imaginary
            // part.
            if (complex.Imag >= 0.0)
                return new Complex(realPartResult, -imagPartResult);

            return new Complex(realPartResult, imagPartResult);
        }

        /// <summary>Returns the angle whose sine is the specified number.</summary>
        /// <returns>An angle, θ, measured in radians, such that -π/2≤θ≤π/2, -and- <code>sin(θ) == mat</code>.-or- <span class="paramref">Complex</span> is equal to <see cref="P:System.Double.NaN" />, -or- <span class="paramref">complex</span> &lt; -1, -or- <span class="paramref">complex</span> &gt; 1. If <span class="paramref">complex</span> is equal to <see cref="P:System.Double.NaN" />, <see cref="P:System.Double.NegativeInfinity" />, or <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Complex.NaN" />.</returns>
        /// <param name="complex">A number representing a sine, where <code>mat</code> must be greater than or equal to -1, but less than or equal to 1.</param>
        /// <filterpriority>1</filterpriority>
        static public Complex Asin(Complex complex)
        {
            // Same half-distances as Acos: |z + 1| / 2 and |z - 1| / 2. Their sum is at least 1
            // and their difference lies in [-1, 1].
            double myInitialGuess = 0.5 * Math.Sqrt(Math.Pow(complex.Real + 1.0, 2) + Math.Pow(complex.Imag, 2));
            double myInitialGuess1 = 0.5 * Math.Sqrt(Math.Pow(complex.Real - 1.0, 2) + Math.Pow(complex.Imag, 2));
            double myMyGuess = myInitialGuess + myInitialGuess1;
            double R = Math.Asin(myInitialGuess - myInitialGuess1);
            double Img = Math.Log(myMyGuess + Math.Sqrt(Math.Pow(myMyGuess, 2) - 1.0));

            // Here the imaginary part follows z's sign, with 0 counted as non-negative. For z =
            // 0.5 the result is (π/6 ≈ 0.5236, 0), and for z = 2 it is (π/2, 1.317).
            if (complex.Imag >= 0.0)
                return new Complex(R, Img);

            return new Complex(R, -Img);
        }

        /// <summary>Returns the angle whose tangent is the specified number.</summary>
        /// <returns>An angle, θ, measured in radians, such that -π/2≤θ≤π/2, -and- <code>Math.Tan(θ) == mat</code>. -or- If <span class="paramref">a</span> equals <see cref="P:System.Double.Nan" />, -or- <span class="paramref">a</span> equals <see cref="P:System.Double.NegativeInfinity" />, -or- <span class="paramref">a</span> equals <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.Nan" />.</returns>
        /// <param name="z">A number representing a tangent.</param>
        static public Complex Atan(Complex z)
        {
            // http://www.mathscrazy.com/complex_trigonometry/inverse_trigonometry/inverse_tangent.php
            var r = z.Real;
            // With z = x + iy: real part 0.5 * atan2(2x, 1 - x² - y²), imaginary part 0.25 *
            // ln((x² + (y + 1)²) / (x² + (y - 1)²)).
            var i = z.Imag;
            var realSquared = Math.Pow(r, 2);
            var imagSquared = Math.Pow(i, 2);
            var imagPlusOneSquared = Math.Pow(i + 1, 2);
            var imagMinusOneSquared = Math.Pow(i - 1, 2);
            // atan2 keeps the real part in (-π/2, π/2] and stays defined when 1 - x² - y² is zero.
            // For z = 1: atan2(2, 0) = π/2, so the real part is π/4 ≈ 0.7854, and the ratio 2/2
            // gives imaginary part 0. At z = i the denominator is 0, and at z = -i the numerator
            // is 0, so the imaginary part becomes infinite.
            return new Complex(
                0.5 * Math.Atan2(2.0 * r, 1.0 - realSquared - imagSquared),
                0.25 * Math.Log((realSquared + imagPlusOneSquared) / (realSquared + imagMinusOneSquared))
            );
        }

        /// <summary>Returns the angle whose tangent is the specified number.</summary>
        /// <returns>An angle, θ, measured in radians, such that -π/2≤θ≤π/2, -and- <code>Math.Tan(θ) == mat</code>. -or- If <span class="paramref">a</span> equals <see cref="P:System.Double.Nan" />, -or- <span class="paramref">a</span> equals <see cref="P:System.Double.NegativeInfinity" />, -or- <span class="paramref">a</span> equals <see cref="P:System.Double.PositiveInfinity" />, this method returns <see cref="P:System.Double.Nan" />.</returns>
        /// <param name="zx"></param>
        /// <param name="zy"></param>
        /// <filterpriority>1</filterpriority>
        static public Complex Atan2(Complex zy, Complex zx)
        {
            // http://www.mathsisfun.com/algebra/complex-polar.html
            return -Complex.I * Maths.Log((zx + Complex.I * zy) / (((zx ^ 2.0) + (zy ^ 2.0)) ^ 0.5));
        }

        /// <summary>
        /// Converts angles in degrees to angles in radians
        /// </summary>
        /// <param name="degrees"></param>
        /// <returns></returns>
        static public Matrix DegreesToRadians(Matrix degrees)
        {
            // 180 maps to π and 90 maps to π/2.
            Matrix ret = new Matrix(degrees.Rows, degrees.Columns);
            for (int i = 0; i < degrees.Rows; i++)
                for (int j = 0; j < degrees.Columns; j++)
                    ret[i, j] = Maths.PI * degrees[i, j] / 180.0;
            
            return ret;
        }

        /// <summary>
        /// Converts angles in radians to angles in degrees
        /// </summary>
        /// <param name="degrees"></param>
        /// <returns></returns>
        static public Matrix RadiansToDegrees(Matrix degrees)
        {
            // π maps to 180.
            Matrix ret = new Matrix(degrees.Rows, degrees.Columns);
            for (int i = 0; i < degrees.Rows; i++)
                for (int j = 0; j < degrees.Columns; j++)
                    ret[i, j] = (180.0 * degrees[i, j]) / Maths.PI;
            
            return ret;
        }

        /// <summary>
        /// Gets the phase angle in radians of each pair of y and x values
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        static public DoubleVector Phase(DoubleVector y, DoubleVector x)
        {
            // Lengths are checked before Atan2 is called.
            if (x.Length != y.Length)
                throw new System.ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 306, "The length of both vectors much be the same"));

            return Maths.Atan2(y, x) % Maths.PI2;
        }

        /// <summary>
        /// Gets the angle in degrees of each pair of y and x values
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        static public DoubleVector Angle(DoubleVector y, DoubleVector x)
        {
            if (x.Length != y.Length)
                throw new System.ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 306, "The length of both vectors much be the same"));

            return RadiansToDegrees(Maths.Atan2(y, x)) % 360.0;
        }

        /// <summary>
        /// Gets the phase angle in radians of each pair of y and x values
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        static public Matrix Phase(Matrix y, Matrix x)
        {
            if (!Matrix.CompareDimensions(y, x))
                throw new System.ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 305, "The number of rows and columns in both matrices much be the same"));

            return Maths.Atan2(y, x) % Maths.PI2;
        }

        /// <summary>
        /// Gets the angle in degrees of each pair of y and x values
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        static public Matrix Angle(Matrix y, Matrix x)
        {
            if (!Matrix.CompareDimensions(y, x))
                throw new System.ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 305, "The number of rows and columns in both matrices much be the same"));

            return RadiansToDegrees(Maths.Atan2(y, x)) % 360.0;
        }

        /// <summary>
        /// Gets the phase angle in radians of a complex number
        /// </summary>
        /// <param name="complex"></param>
        /// <returns></returns>
        static public double Phase(Complex complex)
        {
            // The result lies in [-π, π]. Zero gives 0, because Math.Atan2(0, 0) is 0.
            return Math.Atan2(complex.Imag, complex.Real);
        }

        /// <summary>
        /// Gets the complex phase angle of a pair of complex numbers
        /// </summary>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <returns></returns>
        static public Complex Phase(Complex z1, Complex z2)
        {
            return Maths.Atan2(z1, z2);
        }

        #endregion

        #region Numerical functions
        /// <summary>
        /// Returns the absolute value of each vector element.
        /// </summary>
        /// <param name="data">Input vector</param>
        /// <returns>DoubleVector</returns>
        static public DoubleVector Abs(DoubleVector data)
        {
            // An empty input is returned as the same object rather than a new vector.
            if (data.Length <= 0)
                return data;

            return (DoubleVector)Operator.Absolute(data);
        }

        /// <summary>
        /// Returns the absolute value of each matrix element.
        /// </summary>
        /// <param name="data">Input matrix</param>
        /// <returns>Matrix</returns>
        static public Matrix Abs(Matrix data)
        {
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Abs(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Returns the absolute value of the complex element.
        /// </summary>
        /// <param name="complex">Input complex element</param>
        /// <returns>double</returns>
        static public double Abs(Complex complex)
        {
            // 3 + 4i gives 5. Squaring a part larger than about 1.3e154 overflows to infinity, so
            // the result is infinity even though the true magnitude would fit in a double.
            return Math.Sqrt(Math.Pow(complex.Real, 2) + Math.Pow(complex.Imag, 2));
        }

        /// <summary>
        /// Maps each value in matrix to its least integer value greater than input value.
        /// </summary>
        /// <param name="data">The input matrix</param>
        /// <returns>Matrix</returns>
        static public Matrix Ceiling(Matrix data)
        {
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Ceiling(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Maps each value in matrix to its least integer value greater than input value.
        /// </summary>
        /// <param name="z">The input complex value</param>
        /// <returns>Complex</returns>
        static public Complex Ceiling(Complex z)
        {
            // Each part is rounded up on its own: 1.2 - 1.8i gives 2 - 1i.
            return new Complex(Math.Ceiling(z.Real), Math.Ceiling(z.Imag));
        }

        /// <summary>
        /// Maps each value in matrix to its greatest integer value less than input value.
        /// </summary>
        /// <param name="data">The input matrix</param>
        /// <returns>Matrix</returns>
        static public Matrix Floor(Matrix data)
        {
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Floor(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Maps each value in complex value to its greatest integer value less than input value.
        /// </summary>
        /// <param name="z">The input complex value</param>
        /// <returns>Complex</returns>
        static public Complex Floor(Complex z)
        {
            // Each part is rounded down on its own: -1.5 + 2.5i gives -2 + 2i.
            return new Complex(Math.Floor(z.Real), Math.Floor(z.Imag));
        }

        /// <summary>
        /// Returns the maximum element of a Vector object.
        /// </summary>
        /// <param name="vector">The Vector object</param>
        /// <returns>double</returns>
        static public double Max(DoubleVector vector)
        {
            if (vector.Length == 0)
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 307, "The length of the vector must be greater than zero"));

            return SignalProcessingIpp.Statistics.Max(vector);
        }

        /// <summary>
        /// Returns the maximum element of a Vector object and its index.
        /// </summary>
        static public double Max(DoubleVector vector, out int index)
        {
            if (vector.Length == 0)
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 307, "The length of the vector must be greater than zero"));

            // the stand-in's MinMaxIndex (stubs/IntelIpp): IPP.Statistics calls the native ippspx, which can't be had
            var (_, _, max, maxIndex) = SignalProcessingIpp.Statistics.MinMaxIndex((double[])vector, vector.Length);
            index = maxIndex;
            return max;
        }

        /// <summary>
        /// Returns the minimum element of a Vector object.
        /// </summary>
        /// <param name="vector">The Vector object</param>
        /// <returns>double</returns>
        static public double Min(DoubleVector vector)
        {
            if (vector.Length == 0)
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 307, "The length of the vector must be greater than zero"));

            return SignalProcessingIpp.Statistics.Min(vector);
        }

        /// <summary>
        /// Compares two matrices element by element and returns a matrix of the maximum element from each location in the matrices.
        /// </summary>
        /// <param name="matrix1">The first matrix to compare</param>
        /// <param name="matrix2">The second matrix to compare</param>
        /// <returns>Matrix</returns>
        static public Matrix Max(Matrix matrix1, Matrix matrix2)
        {
            if (!Matrix.CompareDimensions(matrix1, matrix2))
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 308, "Failed to create matrix object because number of columns must be greater than zero"));

            // Rows come from matrix1 and columns from matrix2. These are equal after the dimension
            // check.
            Matrix ret = new Matrix(matrix1.Rows, matrix2.Columns);
            for (int i = 0; i < ret.Rows; i++)
                for (int j = 0; j < ret.Columns; j++)
                    ret[i, j] = Math.Max(matrix1[i, j], matrix2[i, j]);

            return ret;
        }

        /// <summary>
        /// Returns the maximum element of a Matrix object.
        /// </summary>
        /// <param name="matrix">The Matrix object</param>
        /// <returns>double</returns>
        static public double Max(Matrix matrix)
        {
            // Same as the three-argument overload, with the position discarded. An empty matrix
            // throws there.
            int row, col;
            return Max(matrix, out row, out col);
        }
        
        /// <summary>
        /// Returns the maximum element of a Matrix object.
        /// </summary>
        /// <param name="matrix">The Matrix object</param>
        /// <param name="row">Row containing the maximum value</param>
        /// <param name="col">Column containing the maximum value</param>
        /// <returns>double</returns>
        static public double Max(Matrix matrix, out int row, out int col)
        {
            if (matrix.IsEmpty)
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 309, "The matrix is empty"));

            // The IsEmpty check above makes [0, 0] a valid start. Position (0, 0) is reported if
            // nothing beats it.
            double ret = matrix[0, 0];
			row = 0;
			col = 0;
            for (int i = 0; i < matrix.Rows; i++)
            {
                for (int j = 0; j < matrix.Columns; j++)
                {
                    // The comparison is strict, so on ties the first occurrence in row-major order
                    // is kept. Comparisons with NaN are false, so a NaN element is never chosen,
                    // and a NaN at [0, 0] is never replaced.
                    if (matrix[i, j] > ret)
                    {
                        ret = matrix[i, j];
						row = i;
						col = j;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Compares two matrices element by element and returns a matrix reflecting the minimum element from each location in the matrices.
        /// </summary>
        /// <param name="matrix1">The first matrix to compare</param>
        /// <param name="matrix2">The second matrix to compare</param>
        /// <returns>Matrix</returns>
        static public Matrix Min(Matrix matrix1, Matrix matrix2)
        {
            if (!Matrix.CompareDimensions(matrix1, matrix2))
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 308, "Failed to create matrix object because number of columns must be greater than zero"));

            Matrix ret = new Matrix(matrix1.Rows, matrix2.Columns);
            for (int i = 0; i < ret.Rows; i++)
                for (int j = 0; j < ret.Columns; j++)
                    ret[i, j] = Math.Min(matrix1[i, j], matrix2[i, j]);

            return ret;
        }

        /// <summary>
        /// Returns the minimum element of a Matrix.
        /// </summary>
        /// <param name="matrix">The Matrix object</param>
        /// <returns>double</returns>
        static public double Min(Matrix matrix)
        {
            int row, col;
            return Min(matrix, out row, out col);
        }
        
        /// <summary>
        /// Returns the minimum element of a Matrix.
        /// </summary>
        /// <param name="matrix">The Matrix object</param>
        /// <param name="row">Row containing the minimum value</param>
        /// <param name="col">Column containing the minimum value</param>
        /// <returns>double</returns>
        static public double Min(Matrix matrix, out int row, out int col)
        {
            if (matrix.IsEmpty)
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 309, "The matrix is empty"));

            double ret = matrix[0, 0];
			row = 0;
			col = 0;
            for (int i = 0; i < matrix.Rows; i++)
            {
                for (int j = 0; j < matrix.Columns; j++)
                {
                    // The comparison is strict, so ties keep the first occurrence in row-major
                    // order. NaN elements never replace the current minimum.
                    if (matrix[i, j] < ret)
                    {
                        ret = matrix[i, j];
						row = i;
						col = j;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Compares two complex numbers and returns the maximum.
        /// </summary>
        /// <param name="z1">The first scalar real or complex value to compare</param>
        /// <param name="z2">The second scalar real or complex value to compare</param>
        /// <returns>Complex</returns>
        static public Complex Max(Complex z1, Complex z2)
        {
            // Compares by magnitude only. On equal magnitude z1 is returned: for 3 + 4i against
            // -5, both have magnitude 5 and the result is 3 + 4i.
            return Maths.Abs(z1) >= Maths.Abs(z2) ? z1 : z2;
        }

        /// <summary>
        /// Compares two complex numbers and returns the minimum.
        /// </summary>
        /// <param name="z1">The first scalar complex value to compare</param>
        /// <param name="z2">The second scalar complex value to compare</param>
        /// <returns>Complex</returns>
        static public Complex Min(Complex z1, Complex z2)
        {
            // The comparison is strict, so on equal magnitude z2 is returned. Max and Min of the
            // same equal-magnitude pair therefore return different arguments.
            return Maths.Abs(z1) < Maths.Abs(z2) ? z1 : z2;
        }

        /// <summary>
        /// Converts each number in the vector to the nearest integer.
        /// </summary>
        /// <param name="data">Input vector</param>
        /// <returns>DoubleVector</returns>
        static public DoubleVector Round(DoubleVector data)
        {
            return Round(data, 0);
        }

        /// <summary>
        /// Converts each number in the matrix to the nearest integer.
        /// </summary>
        /// <param name="data">Input matrix</param>
        /// <returns>Matrix</returns>
        static public Matrix Round(Matrix data)
        {
            return Round(data, 0);
        }

        /// <summary>
        /// Converts each number in the matrix to the nearest integer with rounding.
        /// </summary>
        /// <param name="data">Input matrix</param>
        /// <param name="decimals">Number of decimal places</param>
        /// <returns>Matrix</returns>
        static public Matrix Round(Matrix data, int decimals)
        {
            // Math.Round rounds midpoints to even by default: 2.5 gives 2 and 3.5 gives 4.
            // decimals outside 0 to 15 throws ArgumentOutOfRangeException.
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Round(data[i, j], decimals);

            return ret;
        }

        /// <summary>
        /// Converts each number in the complex number to the nearest integer.
        /// </summary>
        /// <param name="z">Input complex number</param>
        /// <returns>Complex</returns>
        static public Complex Round(Complex z)
        {
            return Round(z, 0);
        }

        /// <summary>
        /// Converts each number in the complex number to the nearest integer with rounding.
        /// </summary>
        /// <param name="z">Input complex number</param>
        /// <param name="decimals">Number of decimal places</param>
        /// <returns>Complex</returns>
        static public Complex Round(Complex z, int decimals)
        {
            // Each part is rounded independently, with the same round-half-to-even rule and the
            // same 0 to 15 limit on decimals.
            return new Complex(Math.Round(z.Real, decimals), Math.Round(z.Imag, decimals));
        }

        /// <summary>
        /// Sign function for an input matrix.
        /// </summary>
        /// <param name="data">Input matrix</param>
        /// <returns>Matrix</returns>
        static public Matrix Sign(Matrix data)
        {
            // Elements become -1, 0 or 1. Math.Sign throws ArithmeticException on a NaN element.
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Sign(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Sign function for an input complex number.
        /// </summary>
        /// <param name="z">Input complex number</param>
        /// <returns>Complex</returns>
        static public Complex Sign(Complex z)
        {
            // The result has magnitude 1 and z's direction: 3 + 4i gives 0.6 + 0.8i. z = 0 gives a
            // zero divisor.
            return z / Maths.Abs(z);
        }

        /// <summary>
        /// Returns the square roots for an input vector.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <returns>Vector</returns>
        static public DoubleVector Sqrt(DoubleVector data)
        {
            return (DoubleVector)Operator.SquareRoot(data);
        }

        /// <summary>
        /// Returns the square roots for an input matrix.
        /// </summary>
        /// <param name="data">The Matrix object</param>
        /// <returns>Matrix</returns>
        static public Matrix Sqrt(Matrix data)
        {
            // Negative elements become NaN.
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Sqrt(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Returns the square roots for an input complex number.
        /// </summary>
        /// <param name="z">The Complex object</param>
        /// <returns>Complex</returns>
        static public Complex Sqrt(Complex z)
        {
            return z ^ 0.5;
        }

        /// <summary>
        /// Returns the span of the vector i.e. maximum - minimum
        /// </summary>
        /// <param name="data">The vector</param>
        /// <returns>maximum - minimum</returns>
        static public double Span(DoubleVector data)
        {
            // An empty vector throws here, through Max, before Min is reached. For 2, -1, 5 the
            // span is 6.
            double max = Maths.Max(data);
            double min = Maths.Min(data);

            return max - min;
        }

        /// <summary>
        /// Returns a set of transitions indices and the direction of the transition
        /// </summary>
        /// <param name="data">Array of data</param>
        /// <param name="indices">Arrays of indices with transitions in direction</param>
        /// <param name="signs">Arrays of signs, 1 indicates positive going transition, -1 negative going</param>
        /// <param name="scales">Arrays of scale values between data[index] and data[index + 1] i.e. linear interpolation between two data points to represent the transitions</param>
        public static void Locals(double[] data, out int[] indices, out int[] signs, out double[] scales)
        {            
            // Finds every turning point of data, in index order. indices, signs and scales always
            // have the same length.
            var singleIndices = new System.Collections.Generic.List<int>();
            var singleSigns = new System.Collections.Generic.List<int>();
            var singleScales = new System.Collections.Generic.List<double>();

            if (data.Length > 0)
            {
                var prevPoint = data[0];
                double prevDelta = 0;

                // Each step compares delta = data[i + 1] - data[i] with prevDelta = data[i] -
                // data[i - 1], so a change of sign marks data[i] as the turning sample. prevDelta
                // starts at 0, so the first sample and the last sample are never reported.
                for (int i = 0; i < (data.Length - 1); ++i)
                {
                    var point = data[i + 1];
                    double delta = point - prevPoint;
                    prevPoint = point;

                    // A rise followed by a fall is recorded with sign 1 and a fall followed by a
                    // rise with sign -1. A zero delta matches neither branch.
                    if (prevDelta > 0 && delta < 0)
                    {
                        // Both deltas are non-zero in this branch, so the denominator is positive
                        // and the ratio lies strictly between -1 and 1. It is 0 when both slopes
                        // have the same size. For data 0, 2, 1: prevDelta 2, delta -1, scale (1 -
                        // 2) / 3 = -1/3.
                        double scale = (Math.Abs(delta) - Math.Abs(prevDelta)) / (Math.Abs(prevDelta) + Math.Abs(delta));
                        singleIndices.Add(i);
                        singleSigns.Add(1);
                        singleScales.Add(((double)(i + 1)) - scale);
                    }
                    else if (prevDelta < 0 && delta > 0)
                    {
                        double scale = (Math.Abs(delta) - Math.Abs(prevDelta)) / (Math.Abs(prevDelta) + Math.Abs(delta));
                        singleIndices.Add(i);
                        singleSigns.Add(-1);
                        singleScales.Add(((double)(i + 1)) - scale);
                    }

                    // prevDelta takes the new delta even when it is zero, so a flat step clears
                    // the slope history. A plateau peak such as 0, 1, 1, 0 reports nothing.
                    prevDelta = delta;
                }
            }

            // Empty or single-sample input gives three empty arrays, not null.
            indices = singleIndices.ToArray();
            signs = singleSigns.ToArray();
            scales = singleScales.ToArray();
        }

        /// <summary>
        /// Returns indices and values for the signal peaks or troughs
        /// </summary>
        /// <param name="data">Array of data</param>
        /// <param name="indices">Arrays of indices for the peak values</param>
        /// <param name="values">Arrays of values for the peaks</param>
        /// <param name="minCountBetweenLocals">Minimum count between each peak or trough</param>
        /// <param name="maximums">Whether or not the Locals are peaks or troughs</param>
        public static unsafe void Locals(double[] data, out int[] indices, out double[] values, int minCountBetweenLocals, bool maximums)
        {
            var singleIndices = new System.Collections.Generic.List<int>();
            var singleValues = new System.Collections.Generic.List<double>();

            // Fewer than two samples cannot hold a turning point, so both outputs are empty
            // arrays.
            if (data.Length < 2)
            {
                indices = singleIndices.ToArray();
                values = singleValues.ToArray();
                return;
            }

            int prevSign = 0;
            int currSign = 0;
            // currCount is the index of the sample under ptr. It starts at 1 with ptr on data[1],
            // and the loop advances both together.
            int currCount = 1;
            int lastIndex = 0;
            fixed (double* dataPtr = data)
            {
                // lastVal always holds the previous sample, data[currCount - 1].
                var lastVal = *dataPtr;
                // The loop stops at one past the last element, and that position is never
                // dereferenced. fixed pins data so the pointer stays valid for the whole walk.
                for (var ptr = dataPtr + 1; ptr != dataPtr + data.Length; ++ptr, ++currCount)
                {
                    double delta = *ptr - lastVal;
                    // On a zero delta currSign inherits prevSign, so a plateau keeps the direction
                    // it was entered with. With maximums, 0, 1, 1, 0 gives one peak, reported when
                    // the falling step arrives.
                    currSign = prevSign;
                    if (delta > 0)
                        currSign = 1;
                    else if (delta < 0)
                        currSign = -1;

                    bool addLocal = false;
                    // maximums selects rising-then-falling turns, otherwise falling-then-rising. A
                    // leading flat run leaves prevSign at 0 and cannot trigger.
                    if (maximums && prevSign > 0 && currSign < 0)
                        addLocal = true;
                    else if (!maximums && prevSign < 0 && currSign > 0)
                        addLocal = true;

                    if (prevSign == 0)
                        prevSign = currSign;

                    if (addLocal)
                    {
                        var add = true;
                        // The first local is always appended. A later local closer than
                        // minCountBetweenLocals to the last appended one overwrites the newest
                        // entry whatever its value, instead of adding a new one. lastIndex is not
                        // moved by the overwrite, so spacing keeps being counted from the last
                        // appended local. Since currCount - lastIndex is at least 1, a minimum of
                        // 0 or 1 never merges.
                        if (singleIndices.Count > 0 && (currCount - lastIndex) < minCountBetweenLocals)
                        {
                            add = false;
                            singleIndices[singleIndices.Count - 1] = currCount - 1;
                            singleValues[singleValues.Count - 1] = lastVal;
                        }

                        if(add)
                        {
                            singleIndices.Add(currCount - 1);
                            singleValues.Add(lastVal);
                            lastIndex = currCount;
                        }
                    }

                    prevSign = currSign;
                    lastVal = *ptr;
                }
            }

            indices = singleIndices.ToArray();
            values = singleValues.ToArray();
        }

        /// <summary>
        /// Evaluates the natural exponential function of each value in a vector.
        /// </summary>
        /// <param name="data">Input Vector</param>
        /// <returns>The Vector object</returns>
        static public DoubleVector Exp(DoubleVector data)
        {
            return (DoubleVector)Operator.Exp(data);
        }

        /// <summary>
        /// Evaluates the natural exponential function of each value in a matrix.
        /// </summary>
        /// <param name="data">Input Matrix</param>
        /// <returns>The Matrix object</returns>
        static public Matrix Exp(Matrix data)
        {
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Exp(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Evaluates the natural exponential function of each value in a Complex object.
        /// </summary>
        /// <param name="complex">Input Complex object</param>
        /// <returns>The Complex object</returns>
        static public Complex Exp(Complex complex)
        {
            // e^{x + iy} = e^x (cos y + i sin y). Exp(iπ) gives about (-1, 1.2e-16), not exactly
            // -1.
            return new Complex(Math.Exp(complex.Real) * Math.Cos(complex.Imag), Math.Exp(complex.Real) * Math.Sin(complex.Imag));
        }

        /// <summary>
        /// Evaluates the natural logarithm of each value in a vector.
        /// </summary>
        /// <param name="data">Input Vector</param>
        /// <returns>The Vector object</returns>
        static public DoubleVector Log(DoubleVector data)
        {
            return (DoubleVector)Operator.Log(data);
        }

        /// <summary>
        /// Evaluates the natural logarithm of each value in a matrix.
        /// </summary>
        /// <param name="data">Input Matrix</param>
        /// <returns>The Matrix object</returns>
        static public Matrix Log(Matrix data)
        {
            // 0 maps to negative infinity and negative elements map to NaN.
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Log(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Evaluates the natural logarithm of a complex number.
        /// </summary>
        /// <param name="complex">Input Complex object</param>
        /// <returns>The Complex object</returns>
        static public Complex Log(Complex complex)
        {
            // ln|z| + i·arg z, with the imaginary part in [-π, π]. z = 0 gives a real part of
            // negative infinity.
            return new Complex(Math.Log(Maths.Abs(complex)), Math.Atan2(complex.Imag, complex.Real));
        }

        /// <summary>
        /// Evaluates the base 10 logarithm of each value in a matrix.
        /// </summary>
        /// <param name="data">Input Matrix</param>
        /// <returns>The Matrix object</returns>
        static public Matrix Log10(Matrix data)
        {
            // 0 maps to negative infinity and negative elements map to NaN.
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Log10(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Evaluates the base 10 logarithm of a complex number.
        /// </summary>
        /// <param name="complex">Input Complex object</param>
        /// <returns>The Complex object</returns>
        static public Complex Log10(Complex complex)
        {
            // This is the natural logarithm divided by ln 10. Log10(100) gives (2, 0), and
            // Log10(-1) gives (0, π / ln 10 ≈ 1.364).
            return new Complex(Math.Log(Maths.Abs(complex)), Math.Atan2(complex.Imag, complex.Real)) / Math.Log(10.0);
        }

        /// <summary>
        /// Evaluates the hyperbolic cosine of each value in a matrix.
        /// </summary>
        /// <param name="data">Input Matrix</param>
        /// <returns>The Matrix object</returns>
        static public Matrix Cosh(Matrix data)
        {
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Cosh(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Evaluates the hyperbolic cosine of each value in a complex object.
        /// </summary>
        /// <param name="z">Input Complex object</param>
        /// <returns>The Complex object</returns>
        static public Complex Cosh(Complex z)
        {
            // http://www.mathsisfun.com/algebra/complex-sinh-cosh-tanh.html
            return 0.5 * (Maths.Exp(z) + Maths.Exp(-z));
        }

        /// <summary>
        /// Evaluates the hyperbolic sine of each value in a matrix.
        /// </summary>
        /// <param name="data">Input Matrix</param>
        /// <returns>The Matrix object</returns>
        static public Matrix Sinh(Matrix data)
        {
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Sinh(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Evaluates the hyperbolic sine of each value in complex object.
        /// </summary>
        /// <param name="z">Input Complex object</param>
        /// <returns>The Complex object</returns>
        static public Complex Sinh(Complex z)
        {
            // http://www.mathsisfun.com/algebra/complex-sinh-cosh-tanh.html
            return 0.5 * (Maths.Exp(z) - Maths.Exp(-z));
        }

        /// <summary>
        /// Evaluates the hyperbolic tangent of each value in a matrix.
        /// </summary>
        /// <param name="data">Input Matrix</param>
        /// <returns>The Matrix object</returns>
        static public Matrix Tanh(Matrix data)
        {
            Matrix ret = new Matrix(data.Rows, data.Columns);
            for (int i = 0; i < data.Rows; i++)
                for (int j = 0; j < data.Columns; j++)
                    ret[i, j] = Math.Tanh(data[i, j]);

            return ret;
        }

        /// <summary>
        /// Evaluates the hyperbolic tangent of each value in a complex object.
        /// </summary>
        /// <param name="z">Input Complex object</param>
        /// <returns>The Complex object</returns>
        static public Complex Tanh(Complex z)
        {
            // http://www.mathsisfun.com/algebra/complex-sinh-cosh-tanh.html
            return Maths.Sinh(z) / Maths.Cosh(z);
        }

        /// <summary>
        /// Returns a sum of all the values in a vector.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <returns>double</returns>
        static public double Sum(DoubleVector data)
        {
            return SignalProcessingIpp.Statistics.Sum(data);
        }

        /// <summary>
        /// Returns a sum of all the values in a polygon.
        /// </summary>
        /// <param name="data">The Polygon object</param>
        /// <returns>double</returns>
        static public double Sum(Polygon data)
        {
            return Maths.Sum(new DoubleVector(data));
        }

        /// <summary>
        /// Returns a sum of all the values in a complex vector.
        /// </summary>
        /// <param name="data">The ComplexVector object</param>
        /// <returns>Sum of complex numbers in vector</returns>
        static public Complex Sum(ComplexVector data)
        {
            Complex ret = Complex.Empty;
            for (int i = 0; i < data.Length; i++)
                ret += data[i];

            return ret;
        }

        /// <summary>
        /// Returns a sum of all the values in a complex polygon.
        /// </summary>
        /// <param name="data">The ComplexPolygon object</param>
        /// <returns>Complex</returns>
        static public Complex Sum(ComplexPolygon data)
        {
            return Maths.Sum(new ComplexVector(data));
        }

        /// <summary>
        /// Returns a sum of all the values in a matrix.
        /// </summary>
        /// <param name="matrix">The Matrix object</param>
        /// <returns>double</returns>
        static public double Sum(Matrix matrix)
        {
            double[,] data = matrix;
            double ret = 0;
            int iUB, jUB, i, j;
            // Walking from GetLowerBound to GetUpperBound also covers arrays whose lower bounds
            // are not zero. An empty matrix sums to 0.
            iUB = data.GetUpperBound(0);
            jUB = data.GetUpperBound(1);
            for (i = data.GetLowerBound(0); i <= iUB; i++)
            {
                for (j = data.GetLowerBound(1); j <= jUB; j++)
                {
                    double val = data[i, j];
                    ret += val;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the median of all the values in a vector.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <returns>double</returns>
        static public double Median(DoubleVector data)
        {
            DoubleVector sortedData = (DoubleVector)data.Clone();
            Array.Sort(sortedData);
            // An empty vector returns NaN without throwing.
            double ret = double.NaN;

            if (sortedData.Length > 0)
            {
                // Odd length takes the middle element: 5, 1, 3 sorts to 1, 3, 5 and gives 3. Even
                // length averages the two middle elements: 1, 3, 4, 8 gives 0.5 * (3 + 4) = 3.5.
                if ((sortedData.Length % 2) == 1)
                    ret = sortedData[sortedData.Length / 2];
                else
                    ret = 0.5 * (sortedData[(sortedData.Length / 2)] + sortedData[(sortedData.Length / 2) - 1]);
            }

            return ret;
        }

        /// <summary>
        /// Returns the median of all the values in a complex vector.
        /// </summary>
        /// <param name="data">The ComplexVector object</param>
        /// <returns>Complex</returns>
        static public Complex Median(ComplexVector data)
        {
            ComplexVector sortedData = (ComplexVector)data.Clone();
            // Array.Sort uses the element type's default comparer, so the order, and therefore the
            // median, is whatever ordering Complex defines.
            Array.Sort(sortedData);
            // An empty vector returns (NaN, NaN).
            Complex ret = new Complex(double.NaN, double.NaN);

            if (sortedData.Length > 0)
            {
                if ((sortedData.Length % 2) == 1)
                    ret = sortedData[sortedData.Length / 2];
                else
                    ret = 0.5 * (sortedData[(sortedData.Length / 2)] + sortedData[(sortedData.Length / 2) - 1]);
            }

            return ret;
        }

        /// <summary>
        /// Returns the mean of all the values in a vector.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <returns>double</returns>
        static public double Mean(DoubleVector data)
        {
            return SignalProcessingIpp.Statistics.Mean(data);
        }

        /// <summary>
        /// Returns the complex mean of all the values in a ComplexVector.
        /// </summary>
        /// <param name="data">The ComplexVector object</param>
        /// <returns>Complex</returns>
        static public Complex Mean(ComplexVector data)
        {
            Complex ret = Complex.Empty;
            foreach (Complex c in data)
                ret += c;

            return ret / (double)data.Length;
        }

        /// <summary>
        /// Returns the mean of all the values in a polygon.
        /// </summary>
        /// <param name="data">The Polygon object</param>
        /// <returns>double</returns>
        static public double Mean(Polygon data)
        {
            return SignalProcessingIpp.Statistics.Mean(data);
        }

        /// <summary>
        /// Returns the mean of the values in a vector that lie within one standard deviation of the mean.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <returns>double</returns>
        static public double MeanExcludingOutliers(DoubleVector data)
        {
            double mean = Maths.Mean(data);
            // The band is mean ± standard deviation, inclusive, with the deviation taken from
            // Statistics.StandardDeviation. The 1e-10 added below lets values equal to the mean up
            // to rounding pass when the data is constant and the deviation is 0.
            double absoluteStdDevFromMean = SignalProcessingIpp.Statistics.StandardDeviation(data);

            //Add a value to avoid divide by zero situations!
            absoluteStdDevFromMean = absoluteStdDevFromMean + 1e-10;
                        
            //Find data where within limits
            double[] inlierValues = data.Where(value => Math.Abs(value - mean) <= absoluteStdDevFromMean)
                                        .ToArray();

            // If no value passes the filter, Enumerable.Average throws InvalidOperationException.
            return inlierValues.Average();
        }

        /// <summary>
        /// Returns the mean of all the values in a complex polygon.
        /// </summary>
        /// <param name="data">The ComplexPolygon object</param>
        /// <returns>The complex mean</returns>
        static public Complex Mean(ComplexPolygon data)
        {
            Complex ret = Complex.Empty;
            foreach (Complex c in data)
                ret += c;

            return ret / (double)data.Length;
        }

        /// <summary>
        /// Returns the Root Mean Square of all the values in a vector.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <returns>double</returns>
        static public double RMS(DoubleVector data)
        {
            unsafe
            {
                double[] d = data;
                double ret = 0;
                fixed (double* p = d)
                    for (var ptr = p; ptr != p + d.Length; ++ptr)
                        ret += *ptr * *ptr;

                // 3, 4 gives sqrt((9 + 16) / 2) = sqrt(12.5) ≈ 3.536. An empty vector gives 0 / 0,
                // which is NaN, without throwing.
                return Math.Sqrt(ret / d.Length);
            }
        }

        /// <summary>
        /// Returns the Root Mean Square of all the values in a polygon.
        /// </summary>
        /// <param name="data">The Polygon object</param>
        /// <returns>double</returns>
        static public double RMS(Polygon data)
        {
            return Maths.RMS(new DoubleVector(data));
        }

        /// <summary>
        /// Returns the Root Mean Square of all the values in a complex vector.
        /// </summary>
        /// <param name="data">The ComplexVector object</param>
        /// <returns>Complex</returns>
        static public Complex RMS(ComplexVector data)
        {
            return Maths.Sqrt(Maths.Sum(data ^ 2.0) / (double)data.Length);
        }

        /// <summary>
        /// Returns the complex Root Mean Square of all the values in a complex polygon.
        /// </summary>
        /// <param name="data">The ComplexPolygon object</param>
        /// <returns>Complex</returns>
        static public Complex RMS(ComplexPolygon data)
        {
            return Maths.RMS(new ComplexVector(data));
        }

        /// <summary>
        /// Returns the Variance of all the values in a vector.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <returns>double</returns>
        static public double Variance(DoubleVector data)
        {
            double stdDev = SignalProcessingIpp.Statistics.StandardDeviation(data);
            // This inherits the divisor convention of Statistics.StandardDeviation.
            return Math.Pow(stdDev, 2.0);
        }

        /// <summary>
        /// Returns the Variance of all the values in a polygon.
        /// </summary>
        /// <param name="data">The Polygon object</param>
        /// <returns>double</returns>
        static public double Variance(Polygon data)
        {
            return Maths.Variance(new DoubleVector(data));
        }

        /// <summary>
        /// Returns the Variance of all the values in a complex vector.
        /// </summary>
        /// <param name="data">The ComplexVector object</param>
        /// <returns>Complex</returns>
        static public Complex Variance(ComplexVector data)
        {
            ComplexVector vec = Maths.Mean(data) - data;
            // Divides by n - 1, so a single-element vector gives a zero divisor.
            return Maths.Sum(vec * !vec) / (double)(data.Length - 1);
        }

        /// <summary>
        /// Returns the Variance of all the values in a complex polygon.
        /// </summary>
        /// <param name="data">The ComplexPolygon object</param>
        /// <returns>Complex</returns>
        static public Complex Variance(ComplexPolygon data)
        {
            return Maths.Variance(new ComplexVector(data));
        }

        /// <summary>
        /// Returns the SD of all the values in a vector.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <param name="dof">Degrees of freedom subtracted from the number of values</param>
        /// <returns>double</returns>
        static public double SD(DoubleVector data, int dof)
        {
            double stdDev = double.NaN;
            // dof 1 delegates to Statistics.StandardDeviation. Any other dof uses the explicit sum
            // below.
            if (dof == 1)
                stdDev = Maths.SD(data);
            else
            {
                double mean = data.Average();
                // sqrt(Σ(v - mean)² / (n - dof)). For 2, 4, 4, 4, 5, 5, 7, 9: mean 5, sum of
                // squares 32, so dof 0 gives sqrt(32 / 8) = 2. dof equal to n makes the divisor 0,
                // and a larger dof makes it negative, where Math.Sqrt returns NaN.
                stdDev = Math.Sqrt(data.Select(val => (val - mean) * (val - mean)).Sum() / (data.Length - dof));
            }

            return stdDev;
        }

        /// <summary>
        /// Returns the SD of all the values in a vector.
        /// </summary>
        /// <param name="data">The Vector object</param>
        /// <returns>double</returns>
        static public double SD(DoubleVector data)
        {
            return SignalProcessingIpp.Statistics.StandardDeviation(data);
        }

        /// <summary>
        /// Returns the SD of all the values in a polygon.
        /// </summary>
        /// <param name="data">The Polygon object</param>
        /// <returns>double</returns>
        static public double SD(Polygon data)
        {
            return Maths.SD(new DoubleVector(data));
        }

        /// <summary>
        /// Returns the SD of all the values in a complex vector.
        /// </summary>
        /// <param name="data">The ComplexVector object</param>
        /// <returns>Complex</returns>
        static public Complex SD(ComplexVector data)
        {
            return Maths.Sqrt(Maths.Variance(data));
        }

        /// <summary>
        /// Returns the SD of all the values in a complex polygon.
        /// </summary>
        /// <param name="data">The ComplexPolygon object</param>
        /// <returns>Complex</returns>
        static public Complex SD(ComplexPolygon data)
        {
            return Maths.Sqrt(Maths.Variance(data));
        }

        /// <summary>
        /// Replaces any values of a vector that are NaN with a new value
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="newVal"></param>
        static public unsafe void ReplaceNaN(DoubleVector vector, double newVal)
        {
            double[] d = vector.Vector;
            fixed (double* p = d)
            {
                var end = p + d.Length;
                // Only NaN is replaced. Positive and negative infinity are left as they are.
                for (var ptr = p; ptr != end; ++ptr)
                    if (double.IsNaN(*ptr))
                        *ptr = newVal;
            }
        }

        #endregion

        #region Space functions

        /// <summary>
        /// Returns a vector with values that are linearly spaced between two values.
        /// </summary>
        /// <param name="start">The start value</param>
        /// <param name="stop">The stop value</param>
        /// <param name="length">The number of lines to create</param>
        /// <returns>New vector object</returns>
        static public unsafe DoubleVector LinearSpace(double start, double stop, int length)
        {
            // http://en.wikipedia.org/wiki/Linspace

            if (length < 0)
                throw new ArgumentException(StringHelper.GetString(Maths_D.CtrlId, 310, "The length of the linear space must be greater or equal to zero"));

            // Lengths 0 and 1 both return a single element equal to stop. The guard also keeps the
            // step below from dividing by zero when length is 1.
            if (length < 2)
                return new DoubleVector(1, stop);

            DoubleVector ret = new DoubleVector(length);
            double[] d = ret;
            // For start 0, stop 1, length 5: step 0.25, giving 0, 0.25, 0.5, 0.75, 1.
            double step = (stop - start) / (length - 1);
            // Each value is the previous one plus step, so rounding accumulates along the vector,
            // and the last element can differ from stop in its final bits.
            double val = start;
            fixed (double* p = d)
                for (var ptr = p; ptr != p + d.Length; ++ptr, val += step)
                    *ptr = val;

            return ret;
        }

        /// <summary>
        /// Returns a vector with values that are linearly spaced between two values.
        /// </summary>
        /// <param name="start">The start complex value</param>
        /// <param name="stop">The stop complex value</param>
        /// <param name="length">The number of lines to create</param>
        /// <returns>New vector object</returns>
        static public ComplexVector LinearSpace(Complex start, Complex stop, int length)
        {
            // Both parts use the same length, so the two vectors line up element for element. The
            // length rule of the real overload applies to each part.
            DoubleVector real = Maths.LinearSpace(start.Real, stop.Real, length);
            DoubleVector imag = Maths.LinearSpace(start.Imag, stop.Imag, length);

            return new ComplexVector(real, imag);
        }

        /// <summary>
        /// Returns a vector with values that are logarithmically spaced between two values.
        /// </summary>
        /// <param name="start">The start value</param>
        /// <param name="stop">The stop value</param>
        /// <param name="length">The number of lines to create</param>
        /// <returns>New vector object</returns>
        static public DoubleVector LogSpace(double start, double stop, int length)
        {
            // start and stop are exponents that are spaced linearly. The ^ below is an operator
            // defined by the vector type, since C# has no built-in ^ for double operands.
            DoubleVector log = Maths.LinearSpace(start, stop, length);
            return 10.0 ^ log;
        }

        /// <summary>
        /// Returns a vector with values that are logarithmically spaced between two values.
        /// </summary>
        /// <param name="start">The start complex value</param>
        /// <param name="stop">The stop complex value</param>
        /// <param name="length">The number of lines to create</param>
        /// <returns>New vector object</returns>
        static public ComplexVector LogSpace(Complex start, Complex stop, int length)
        {
            ComplexVector log = Maths.LinearSpace(start, stop, length);
            return 10.0 ^ log;
        }

        /// <summary>
        /// Shared seed counter, starting from the clock tick count. Each call to Random takes the
        /// next value.
        /// </summary>
        private static int randomSeed = Environment.TickCount;

        /// <summary>
        /// Generates random numbers with uniform distribution - amplitude is +- 1.
        /// </summary>
        /// <param name="length">Length of required output Vector</param>
        /// <returns>Output Vector</returns>
        static public unsafe DoubleVector Random(int length)
        {
            DoubleVector ret = new DoubleVector(length);
            double[] d = ret;
            // Interlocked.Increment gives every generator a distinct seed, even for calls on
            // different threads or within the same tick. Two generators seeded from the same tick
            // would produce identical sequences.
            Random random = new Random(System.Threading.Interlocked.Increment(ref randomSeed));
            fixed (double* p = d)
                for (var ptr = p; ptr != p + d.Length; ++ptr)
                    *ptr = 2.0 * random.NextDouble() - 1.0;

            return ret;
        }

        /// <summary>
        /// Generates random complex numbers with uniform distribution - amplitude is +- 1.
        /// </summary>
        /// <param name="length">Length of required output ComplexVector</param>
        /// <returns>Output ComplexVector</returns>
        static public ComplexVector RandomC(int length)
        {
            // The two calls take consecutive seeds, so the real and imaginary parts come from
            // different sequences.
            DoubleVector real = Maths.Random(length);
            DoubleVector imag = Maths.Random(length);

            return new ComplexVector(real, imag);
        }

        /// <summary>
        /// Generates array of doubles with specified length, initialised to zero.
        /// </summary>
        /// <param name="length">Length of required output Vector</param>
        /// <returns>Output Vector</returns>
        static public DoubleVector Zeros(int length)
        {
            return new DoubleVector(length, 0.0);
        }

        /// <summary>
        /// Generates a complex vector with specified length, initialised to zero.
        /// </summary>
        /// <param name="length">Length of output ComplexVector</param>
        /// <returns>Output ComplexVector</returns>
        static public ComplexVector ZerosC(int length)
        {
            return new ComplexVector(length, Complex.Empty);
        }

        #endregion
    }
}
