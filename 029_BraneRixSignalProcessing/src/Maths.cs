using System;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.SignalProcessing
{
    /// <summary>
    /// A mathematics library.
    /// </summary>
    public class Maths
    {
        #region Symbols

        /// <summary>
        /// Euler's number.
        /// </summary>
        public const double E = 2.718281828459045;

        /// <summary>
        /// The ratio of the circumference of a circle to its diameter.
        /// The value of PI is approximately 3.14159265358979
        /// </summary>
        public const double PI = 3.141592653589793;

        /// <summary>
        /// Two times the value of PI.
        /// The value of PI2 is approximately 6.283185307179586
        /// </summary>
        public const double PI2 = 6.283185307179586;

        #endregion

        /// <summary>
        /// One shared generator. System.Random seeds from the clock, so instances created close
        /// together would repeat the same sequence.
        /// </summary>
        private static readonly System.Random randomGenerator = new System.Random();

        #region Trigonometric Functions

        /// <summary>
        /// Return a vector containing the cosine of each element in the
        /// input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Cos( DoubleVector vector )
        {
            // The output is allocated at the input's length, and the pointer loop writes exactly
            // one value per input. The two arrays must stay the same length.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                // fixed pins both arrays so the collector cannot move them during the pointer
                // walk. For an empty vector both pointers are null and the loop body never runs.
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        // This points one past the last input element. The loop stops on equality,
                        // so it must step by exactly one.
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = cos( ptr1 of input ).
                            *ptr2 = Math.Cos( *ptr1 );
                        }
                    }
                }
            }
            return result;

        }

        /// <summary>
        /// Return a vector containing the Sine of each element in the
        /// input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Sin( DoubleVector vector )
        {
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = sin( ptr1 of input ).
                            *ptr2 = Math.Sin( *ptr1 );
                        }
                    }
                }
            }
            return result;

        }

        /// <summary>
        /// Return a vector containing the tangent of each element in the
        /// input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Tan( DoubleVector vector )
        {
            // Math.Tan never throws. Near odd multiples of π/2 it returns very large finite
            // values.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = tan( ptr1 of input ).
                            *ptr2 = Math.Tan( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a vector containing the arccosine in radians of each element in the
        /// input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Acos( DoubleVector vector )
        {
            // Math.Acos returns NaN for inputs outside [−1, 1]; no exception is raised.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = acos( ptr1 of input ).
                            *ptr2 = Math.Acos( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a vector containing the arcsin in radians of each element in the input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Asin( DoubleVector vector )
        {
            // Math.Asin returns NaN for inputs outside [−1, 1]; no exception is raised.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = asin( ptr1 of input ).
                            *ptr2 = Math.Asin( *ptr1 );
                        }
                    }
                }
            }
            return result;

        }

        /// <summary>
        /// Return a vector containing the arctan in radians of each element in the
        /// input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Atan( DoubleVector vector )
        {
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = atan( ptr1 of input ).
                            *ptr2 = Math.Atan( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a vector containing the elementwise arctan in radians of the
        /// input vectors.  Both actual arguments of ATAN2 must be vectors of the
        /// same shape.
        /// </summary>
        /// <param name="vector1">Input vector.</param>
        /// <param name="vector2">Input vector.</param>
        public static DoubleVector Atan2( DoubleVector vector1, DoubleVector vector2 )
        {
            // The loop runs over input1 and reads input2 in lockstep. This check is what keeps it
            // from reading past the end of input2.
            if ( vector1.Length != vector2.Length )
                throw new ArgumentException( "Vector dimensions not equal" );

            double[] input1 = vector1.Vector;
            double[] input2 = vector2.Vector;

            DoubleVector result = new DoubleVector( input1.Length );
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* input1Ptr = input1 )
                {
                    fixed ( double* input2Ptr = input2 )
                    {
                        fixed ( double* outputPtr = output )
                        {

                            double* ptrInput1 = input1Ptr + input1.Length;

                            // vector1 supplies y and vector2 supplies x. The results lie in [−π,
                            // π].
                            for ( double* ptr1 = input1Ptr, ptr2 = input2Ptr, ptrOut = outputPtr; ptr1 != ptrInput1; ptrOut++, ptr1++, ptr2++ )
                            {
                                // Assign ptrOut of output = atan2( ptr1 of input1, ptr2 of input2 ).
                                *ptrOut = Math.Atan2( *ptr1, *ptr2 );
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a matrix containing the cosine of each element in the
        /// input matrix.
        /// </summary>
        /// <param name="mat">Input matrix.</param>
        public static Matrix Cos( Matrix mat )
        {
            Matrix result = new Matrix( mat.Rows, mat.Columns );

            for ( int r = 0; r < mat.Rows; r++ )
            {
                for ( int c = 0; c < mat.Columns; c++ )
                {
                    result[r, c] = Math.Cos( mat[r, c] );
                }
            }

            return result;
        }

        /// <summary>
        /// Return a matrix containing the sine of each element in the
        /// input matrix.
        /// </summary>
        /// <param name="mat">Input matrix.</param>
        public static Matrix Sin( Matrix mat )
        {
            Matrix result = new Matrix( mat.Rows, mat.Columns );

            for ( int r = 0; r < mat.Rows; r++ )
            {
                for ( int c = 0; c < mat.Columns; c++ )
                {
                    result[r, c] = Math.Sin( mat[r, c] );
                }
            }

            return result;
        }

        /// <summary>
        /// Return a matrix containing the tangent of each element in the
        /// input matrix.
        /// </summary>
        /// <param name="mat">Input matrix.</param>
        public static Matrix Tan( Matrix mat )
        {
            Matrix result = new Matrix( mat.Rows, mat.Columns );

            for ( int r = 0; r < mat.Rows; r++ )
            {
                for ( int c = 0; c < mat.Columns; c++ )
                {
                    result[r, c] = Math.Tan( mat[r, c] );
                }
            }

            return result;
        }

        /// <summary>
        /// Return a matrix containing the arc cosine in radians of each element in
        /// the input matrix.
        /// </summary>
        /// <param name="mat">Input matrix.</param>
        public static Matrix Acos( Matrix mat )
        {
            Matrix result = new Matrix( mat.Rows, mat.Columns );

            for ( int r = 0; r < mat.Rows; r++ )
            {
                for ( int c = 0; c < mat.Columns; c++ )
                {
                    result[r, c] = Math.Acos( mat[r, c] );
                }
            }

            return result;
        }

        /// <summary>
        /// Return a matrix containing the arc sine in radians of each element in
        /// the input matrix.
        /// </summary>
        /// <param name="mat">Input matrix.</param>
        public static Matrix Asin( Matrix mat )
        {
            Matrix result = new Matrix( mat.Rows, mat.Columns );

            for ( int r = 0; r < mat.Rows; r++ )
            {
                for ( int c = 0; c < mat.Columns; c++ )
                {
                    result[r, c] = Math.Asin( mat[r, c] );
                }
            }

            return result;
        }

        /// <summary>
        /// Return a matrix containing the arc tangent of each element in the
        /// the input matrix.
        /// </summary>
        /// <param name="mat">Input matrix.</param>
        public static Matrix Atan( Matrix mat )
        {
            Matrix result = new Matrix( mat.Rows, mat.Columns );

            for ( int r = 0; r < mat.Rows; r++ )
            {
                for ( int c = 0; c < mat.Columns; c++ )
                {
                    result[r, c] = Math.Atan( mat[r, c] );
                }
            }

            return result;
        }

        /// <summary>
        /// Return a matrix containing the elementwise arctan in radians of the
        /// input matrices.  Both actual arguments of ATAN2 must be matrices of the
        /// same shape.
        /// </summary>
        /// <param name="ymat">Input matrix.</param>
        /// <param name="xmat">Input matrix.</param>
        public static Matrix Atan2( Matrix ymat, Matrix xmat )
        {
            if ( !Matrix.CompareDimensions( ymat, xmat ) )
                throw new ArgumentException( "Input matrix dimensions not equal." );

            Matrix result = new Matrix( ymat.Rows, ymat.Columns );

            for ( int r = 0; r < ymat.Rows; r++ )
            {
                for ( int c = 0; c < ymat.Columns; c++ )
                {
                    // ymat supplies y and xmat supplies x, so argument order matters.
                    result[r, c] = Math.Atan2( ymat[r, c], xmat[r, c] );
                }
            }

            return result;
        }

        /// <summary>
        /// Return the cosine of a complex number.
        /// </summary>
        /// <param name="complex"></param>
        public static Complex Cos( Complex complex )
        {
            // Uses cos z = (e^{iz} + e^{−iz}) / 2, built on Exp(Complex) below.
            return 0.5 * ( Exp( Complex.I * complex ) + Exp( -Complex.I * complex ) );
        }

        /// <summary>
        /// Return the sine of a complex number.
        /// </summary>
        /// <param name="complex"></param>
        public static Complex Sin( Complex complex )
        {
            // Uses sin z = (e^{iz} − e^{−iz}) / (2i). Multiplying by −i/2 is the same as dividing
            // by 2i.
            return -0.5 * Complex.I * ( Exp( Complex.I * complex ) - Exp( -Complex.I * complex ) );
        }

        /// <summary>
        /// Return the tangent of a complex number.
        /// </summary>
        /// <param name="complex"></param>
        public static Complex Tan( Complex complex )
        {
            return Sin( complex ) / Cos( complex );
        }

        /// <summary>
        /// Return the arc cosine in radians of a complex number.
        /// </summary>
        /// <param name="complex"></param>
        public static Complex Acos( Complex complex )
        {
            // a is |z + 1| / 2 and b is |z - 1| / 2. By the triangle inequality a + b >= 1 and |a
            // - b| <= 1, so Math.Acos and the square root below stay in their domains, up to
            // rounding.
            double a = 0.5 * Math.Sqrt( Math.Pow( complex.Real + 1.0, 2.0 ) + Math.Pow( complex.Imag, 2.0 ) );
            double b = 0.5 * Math.Sqrt( Math.Pow( complex.Real - 1.0, 2.0 ) + Math.Pow( complex.Imag, 2.0 ) );

            double apb = a + b;
            double amb = a - b;

            // Example: z = 0.5 gives a = 0.75 and b = 0.25. So real = acos(0.5) = π/3 and imag =
            // ln(1 + 0) = 0.
            double real = Math.Acos( amb );
            double imag = Math.Log( apb + Math.Sqrt( Math.Pow( apb, 2.0 ) - 1.0 ) );

            // imag is never negative, because apb >= 1, so the sign is chosen here. A negative
            // imaginary input gives a non-negative imaginary result, and any other input,
            // including a zero imaginary part, gives a non-positive one.
            if ( complex.Imag < 0.0 )
                return new Complex( real, imag );
            else
                return new Complex( real, -imag );
        }

        /// <summary>
        /// Return the arc sine in radians of a complex number.
        /// </summary>
        /// <param name="complex"></param>
        public static Complex Asin( Complex complex )
        {
            double a = 0.5 * Math.Sqrt( Math.Pow( complex.Real + 1.0, 2.0 ) + Math.Pow( complex.Imag, 2.0 ) );
            double b = 0.5 * Math.Sqrt( Math.Pow( complex.Real - 1.0, 2.0 ) + Math.Pow( complex.Imag, 2.0 ) );

            double amb = a - b;
            double apb = a + b;

            double real = Math.Asin( amb );
            double imag = Math.Log( apb + Math.Sqrt( Math.Pow( apb, 2.0 ) - 1.0 ) );

            if ( complex.Imag < 0.0 )
                return new Complex( real, -imag );
            else
                return new Complex( real, imag );
        }

        /// <summary>
        /// Return the arc tangent in radians of a complex number.
        /// </summary>
        /// <param name="z"></param>
        public static Complex Atan( Complex z )
        {
            // Closed form: real = ½·atan2(2x, 1 − x² − y²) and imag = ¼·ln((x² + (y+1)²) / (x² +
            // (y−1)²)). Example: z = 1 gives (π/4, 0). At z = i the denominator is 0 and the
            // imaginary part becomes positive infinity. At z = −i the numerator is 0 and it
            // becomes negative infinity.
            double x = z.Real;
            double y = z.Imag;
            double x2 = Math.Pow( x, 2.0 );
            double y2 = Math.Pow( y, 2.0 );
            double yp12 = Math.Pow( y + 1, 2.0 );
            double ym12 = Math.Pow( y - 1, 2.0 );

            return new Complex( 0.5 * Math.Atan2( 2.0 * x, 1.0 - x2 - y2 ),
                                0.25 * Math.Log( ( x2 + yp12 ) / ( x2 + ym12 ) ) );
        }

        /// <summary>
        /// Return the arc tangent in radians of a complex number.
        /// </summary>
        /// <param name="zy"></param>
        /// <param name="zx"></param>
        public static Complex Atan2( Complex zy, Complex zx )
        {
            return -Complex.I * ( Log( ( zx + Complex.I * zy ) / ( ( ( zx ^ 2.0 ) + ( zy ^ 2.0 ) ) ^ 0.5 ) ) );
        }

        /// <summary>
        /// Return a vector whose elements are the radian measure of the
        /// input vector input in degrees.
        /// </summary>
        /// <param name="vector">Vector of dimensions measured in degrees.</param>
        public static DoubleVector DegreesToRadians( DoubleVector vector )
        {
            // Example: 180 becomes π and 90 becomes π/2.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = PI * ptr1 of input / 180.0
                            *ptr2 = PI * ( *ptr1 ) / 180.0;
                        }
                    }
                }
            }
            return result;

        }

        /// <summary>
        /// Return a vector whose elements are the degree measure of the
        /// input vector in radians.
        /// </summary>
        /// <param name="vector">Vector of dimensions measured in radians.</param>
        public static DoubleVector RadiansToDegrees( DoubleVector vector )
        {
            // Example: π becomes 180.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = 180.0 * ptr1 of input / PI
                            *ptr2 = 180.0 * ( *ptr1 ) / PI;
                        }
                    }
                }
            }
            return result;

        }

        /// <summary>
        /// Return a matrix whose elements are the radian measure of the
        /// input matrix input in degrees.
        /// </summary>
        /// <param name="degrees"></param>
        public static Matrix DegreesToRadians( Matrix degrees )
        {
            Matrix result = new Matrix( degrees.Rows, degrees.Columns );

            for ( int r = 0; r < degrees.Rows; r++ )
            {
                for ( int c = 0; c < degrees.Columns; c++ )
                {
                    result[r, c] = PI * degrees[r, c] / 180.0;
                }
            }

            return result;
        }

        /// <summary>
        /// Return a matrix whose elements are the degree measure of the
        /// input matrix in radians.
        /// </summary>
        /// <param name="degrees"></param>
        public static Matrix RadiansToDegrees( Matrix degrees )
        {
            Matrix result = new Matrix( degrees.Rows, degrees.Columns );

            for ( int r = 0; r < degrees.Rows; r++ )
            {
                for ( int c = 0; c < degrees.Columns; c++ )
                {
                    result[r, c] = 180.0 * degrees[r, c] / PI;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the "phase" of a number.  The returned values lie in the range -pi and pi.
        /// </summary>
        /// <param name="y">y component</param>
        /// <param name="x">x component</param>
        public static DoubleVector Phase( DoubleVector y, DoubleVector x )
        {
            if ( x.Length != y.Length )
                throw new ArgumentException( "Vectors not same size" );

            return Atan2( y, x ) % PI2;
        }

        /// <summary>
        /// Returns the "angle" of a number.  The returned values lie in the range -180 and 180.
        /// </summary>
        /// <param name="y">y component</param>
        /// <param name="x">x component</param>
        public static DoubleVector Angle( DoubleVector y, DoubleVector x )
        {
            if ( x.Length != y.Length )
                throw new ArgumentException( "Vectors not same size" );

            // Atan2 gives [−π, π], which RadiansToDegrees maps to [−180, 180].
            return RadiansToDegrees( Atan2( y, x ) ) % 360.0;
        }

        /// <summary>
        /// Returns the "phase" of every element in the matrix.  The returned values range  between -pi and pi.
        /// </summary>
        /// <param name="y">y component</param>
        /// <param name="x">x component</param>
        public static Matrix Phase( Matrix y, Matrix x )
        {
            if ( !Matrix.CompareDimensions( y, x ) )
                throw new ArgumentException( "Input matrix dimensions not equal." );

            return Atan2( y, x ) % PI2;
        }

        /// <summary>
        /// Returns the "angle" of every element in the matrix.  The returned values range  between -180 and 180.
        /// </summary>
        /// <param name="y">y component</param>
        /// <param name="x">x component</param>
        public static Matrix Angle( Matrix y, Matrix x )
        {
            if ( !Matrix.CompareDimensions( y, x ) )
                throw new ArgumentException( "Input matrix dimensions not equal." );

            return RadiansToDegrees( Atan2( y, x ) ) % 360.0;
        }

        /// <summary>
        /// Returns the "phase" of a Complex number.
        /// </summary>
        /// <param name="complex"></param>
        public static double Phase( Complex complex )
        {
            // Math.Atan2(imag, real) lies in [−π, π]. An input of (0, 0) gives 0.
            return Math.Atan2( complex.Imag, complex.Real );
        }

        /// <summary>
        /// Returns the "phase" of the two input complex numbers.
        /// </summary>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        public static Complex Phase( Complex z1, Complex z2 )
        {
            return Maths.Atan2( z1, z2 );
        }

        #endregion

        #region Mathematical Functions

        /// <summary>
        /// Return the differentiation of the input vector elementwise.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Diff( DoubleVector vector )
        {
            // Fewer than two samples have no differences, so an empty vector is returned rather
            // than an error.
            if ( vector.Length < 2 )
                return new DoubleVector();

            // n samples give n − 1 differences. Example: 1, 4, 9 gives 3, 5.
            DoubleVector result = new DoubleVector( vector.Length - 1 );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        // Starting at the second element keeps *(ptr1 - 1) inside the array on
                        // every step.
                        for ( double* ptr1 = inputPtr + 1, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = input(i+1) - input(i).
                            *ptr2 = *ptr1 - *( ptr1 - 1 );
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Return a vector containing the absolute value of each element in the
        /// input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static DoubleVector Abs( DoubleVector data )
        {
            // An empty input is returned as the same instance, not a new vector. Only non-empty
            // input goes through IPP.Operator.Absolute.
            if ( data.Length > 0 )
                return (DoubleVector)IPP.Operator.Absolute( (double[])data );
            else
                return data;
        }

        /// <summary>
        /// Return a matrix containing the absolute value of each element in the
        /// input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Abs( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Abs( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Return the absolute value of a complex number.
        /// </summary>
        /// <param name="complex">Input complex number.</param>
        public static double Abs( Complex complex )
        {
            // |z| = sqrt(re² + im²). Example: (3, 4) gives 5. The squares are formed first, so
            // parts beyond about 1e154 overflow to infinity even when |z| itself would fit.
            return Math.Sqrt( Math.Pow( complex.Real, 2.0 ) + Math.Pow( complex.Imag, 2.0 ) );
        }

        /// <summary>
        /// Returns a vector containing the smallest integer not less than each element in (or a scalar x).
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Ceiling( DoubleVector vector )
        {
            // Math.Ceiling rounds toward positive infinity. Example: −1.5 gives −1 and 1.2 gives
            // 2.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = Ceil( ptr1 of input ).
                            *ptr2 = Math.Ceiling( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a matrix containing the smallest integer not less than each element in (or a scalar x).
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Ceiling( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Ceiling( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the complex number x that has no fractional part and is the smallest such
        /// number that is not less than a.
        /// </summary>
        /// <param name="z">Complex number.</param>
        public static Complex Ceiling( Complex z )
        {
            return new Complex( Math.Ceiling( z.Real ), Math.Ceiling( z.Imag ) );
        }

        /// <summary>
        /// Returns a vector containing the largest integer not greater than each element in the input vector (or a scalar x).
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Floor( DoubleVector vector )
        {
            // Math.Floor rounds toward negative infinity. Example: −1.5 gives −2 and 1.8 gives 1.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = Floor( ptr1 of input ).
                            *ptr2 = Math.Floor( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a matrix containing the largest integer not greater than each element in a (or a scalar x).
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Floor( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Floor( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the complex number x that has no fractional part and is the largest such
        /// number that is not greater than a.
        /// </summary>
        /// <param name="z">Complex number.</param>
        public static Complex Floor( Complex z )
        {
            return new Complex( Math.Floor( z.Real ), Math.Floor( z.Imag ) );
        }

        /// <summary>
        /// Return a vector containing the larger of the corresponding elements of
        /// vector1 and vector2.  Two input vectors must have the same dimensions.
        /// </summary>
        /// <param name="vector1">Input vector.</param>
        /// <param name="vector2">Input vector.</param>
        /// <returns>A vector containing the larger of the corresponding elements of
        /// vector1 and vector2</returns>
        public static DoubleVector Max( DoubleVector vector1, DoubleVector vector2 )
        {
            // Math.Max returns NaN when either argument is NaN, so a NaN in either input gives NaN
            // at that position.
            if ( vector1.Length != vector2.Length )
                throw new ArgumentException( "Vector dimensions not equal" );

            double[] input1 = vector1.Vector;
            double[] input2 = vector2.Vector;

            DoubleVector result = new DoubleVector( input1.Length );
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* input1Ptr = input1 )
                {
                    fixed ( double* input2Ptr = input2 )
                    {
                        fixed ( double* outputPtr = output )
                        {

                            double* ptrInput1 = input1Ptr + input1.Length;

                            for ( double* ptr1 = input1Ptr, ptr2 = input2Ptr, ptrOut = outputPtr; ptr1 != ptrInput1; ptrOut++, ptr1++, ptr2++ )
                            {
                                // Assign ptrOut of output = max( ptr1 of input1, ptr2 of input2 ).
                                *ptrOut = Math.Max( *ptr1, *ptr2 );
                            }
                        }
                    }
                }
            }
            return result;

        }

        /// <summary>
        /// Return the largest element of the input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static double Max( DoubleVector vector )
        {
            // The empty case is rejected here, so IPP.Statistics.Max never sees an empty array.
            if ( vector.Length == 0 )
                throw new ArgumentException( "Vector has no elements." );

            return IPP.Statistics.Max( (double[])vector );
        }

        /// <summary>
        /// Return the largest element of the input vector and its index.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        /// <param name="index">Index of the larget element.</param>
        public static double Max( DoubleVector vector, out int index )
        {
            if ( vector.Length == 0 )
                throw new ArgumentException( "Vector has no elements." );

            return IPP.Statistics.Max( (double[])vector, out index );
        }

        /// <summary>
        /// Return a vector containing the smaller of the corresponding elements of
        /// vector1 and vector2.  Input vectors must have the same dimensions.
        /// </summary>
        /// <param name="vector1">Input vector.</param>
        /// <param name="vector2">Input vector.</param>
        public static DoubleVector Min( DoubleVector vector1, DoubleVector vector2 )
        {
            // Math.Min returns NaN when either argument is NaN, so a NaN in either input gives NaN
            // at that position.
            if ( vector1.Length != vector2.Length )
                throw new ArgumentException( "Vector dimensions not equal" );

            double[] input1 = vector1.Vector;
            double[] input2 = vector2.Vector;

            DoubleVector result = new DoubleVector( input1.Length );
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* input1Ptr = input1 )
                {
                    fixed ( double* input2Ptr = input2 )
                    {
                        fixed ( double* outputPtr = output )
                        {

                            double* ptrInput1 = input1Ptr + input1.Length;

                            for ( double* ptr1 = input1Ptr, ptr2 = input2Ptr, ptrOut = outputPtr; ptr1 != ptrInput1; ptrOut++, ptr1++, ptr2++ )
                            {
                                // Assign ptrOut of output = min( ptr1 of input1, ptr2 of input2 ).
                                *ptrOut = Math.Min( *ptr1, *ptr2 );
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return the smallest element of the input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static double Min( DoubleVector vector )
        {
            // The empty case is rejected here, so IPP.Statistics.Min never sees an empty array.
            if ( vector.Length == 0 )
                throw new ArgumentException( "Vector has no elements." );

            return IPP.Statistics.Min( (double[])vector );
        }

        /// <summary>
        /// Return the minimum element of the input vector and its index.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        /// <param name="index">Index of the minimum element.</param>
        public static double Min( DoubleVector vector, out int index )
        {
            if ( vector.Length == 0 )
                throw new ArgumentException( "Vector has no elements." );

            return IPP.Statistics.Min( (double[])vector, out index );
        }

        /// <summary>
        /// Return a matrix containing the larger of the corresponding elements of
        /// matrix1 and matrix2.  Input matrices must have the same dimensions.
        /// </summary>
        /// <param name="matrix1">Input matrix.</param>
        /// <param name="matrix2">Input matrix.</param>
        public static Matrix Max( Matrix matrix1, Matrix matrix2 )
        {
            if ( !Matrix.CompareDimensions( matrix1, matrix2 ) )
                throw new ArgumentException( "Matrices not same size" );

            Matrix result = new Matrix( matrix1.Rows, matrix2.Columns );

            for ( int r = 0; r < result.Rows; r++ )
            {
                for ( int c = 0; c < result.Columns; c++ )
                {
                    result[r, c] = Math.Max( matrix1[r, c], matrix2[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Return the largest element of the input
        /// matrix.
        /// </summary>
        /// <param name="matrix">Input matrix.</param>
        public static double Max( Matrix matrix )
        {
            // The position is discarded. The empty-matrix check in the overload still applies.
            int row, col;
            return Max( matrix, out row, out col );
        }

        /// <summary>
        /// Return the largest element of the input
        /// matrix and its position.
        /// </summary>
        /// <param name="matrix">Input matrix.</param>
        /// <param name="row">Row of the largest element.</param>
        /// <param name="col">Column of the largest element.</param>
        public static double Max( Matrix matrix, out int row, out int col )
        {
            // The strict > keeps the first of equal maxima in row-major order, so row and col
            // point at the earliest one. A NaN at [0, 0] becomes the result, because nothing
            // compares greater than NaN. A NaN elsewhere is passed over.
            if ( matrix.IsEmpty )
                throw new ArgumentException( "Matrix has no elements." );

            double max = matrix[0, 0];
            row = 0;
            col = 0;

            for ( int r = 0; r < matrix.Rows; r++ )
            {
                for ( int c = 0; c < matrix.Columns; c++ )
                {
                    if ( matrix[r, c] > max )
                    {
                        max = matrix[r, c];
                        row = r;
                        col = c;
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// Return a matrix containing the smaller of the corresponding elements of
        /// matrix1 and matrix2.  Input matrices must have the same dimensions.
        /// </summary>
        /// <param name="matrix1">Input matrix.</param>
        /// <param name="matrix2">Input matrix.</param>
        public static Matrix Min( Matrix matrix1, Matrix matrix2 )
        {
            if ( !Matrix.CompareDimensions( matrix1, matrix2 ) )
                throw new ArgumentException( "Matrices not same size" );

            Matrix result = new Matrix( matrix1.Rows, matrix2.Columns );

            for ( int r = 0; r < result.Rows; r++ )
            {
                for ( int c = 0; c < result.Columns; c++ )
                {
                    result[r, c] = Math.Min( matrix1[r, c], matrix2[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Return the minimum element of the input matrix.
        /// </summary>
        /// <param name="matrix">Input matrix.</param>
        public static double Min( Matrix matrix )
        {
            int row, col;
            return Min( matrix, out row, out col );
        }

        /// <summary>
        /// Return the minimum element of the input matrix and its position.
        /// </summary>
        /// <param name="matrix">Input matrix.</param>
        /// <param name="row">Row of the minimum element.</param>
        /// <param name="col">Column of the minimum element.</param>
        public static double Min( Matrix matrix, out int row, out int col )
        {
            // The strict < keeps the first of equal minima in row-major order. A NaN at [0, 0]
            // becomes the result, because nothing compares less than NaN. A NaN elsewhere is
            // passed over.
            if ( matrix.IsEmpty )
                throw new ArgumentException( "Matrix has no elements." );

            double min = matrix[0, 0];
            row = 0;
            col = 0;

            for ( int r = 0; r < matrix.Rows; r++ )
            {
                for ( int c = 0; c < matrix.Columns; c++ )
                {
                    if ( matrix[r, c] < min )
                    {
                        min = matrix[r, c];
                        row = r;
                        col = c;
                    }
                }
            }
            return min;
        }

        /// <summary>
        /// Return the Complex number of largest magnitude of the two inputs.
        /// </summary>
        /// <param name="z1">Complex number.</param>
        /// <param name="z2">Complex number.</param>
        public static Complex Max( Complex z1, Complex z2 )
        {
            // Equal magnitudes return z1.
            if ( Maths.Abs( z1 ) >= Maths.Abs( z2 ) )
                return z1;
            else
                return z2;
        }

        /// <summary>
        /// Return the Complex number of smallest magnitude of the two inputs.
        /// </summary>
        /// <param name="z1">Complex number.</param>
        /// <param name="z2">Complex number.</param>
        public static Complex Min( Complex z1, Complex z2 )
        {
            // Equal magnitudes return z2, so Max and Min of two values with the same magnitude
            // return different arguments.
            if ( Maths.Abs( z1 ) < Maths.Abs( z2 ) )
                return z1;
            else
                return z2;
        }

        /// <summary>
        /// Return a vector containing round of each element in the
        /// input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static DoubleVector Round( DoubleVector data )
        {
            return Round( data, 0 );
        }

        /// <summary>
        /// Return a vector containing the round to the n decimals of
        /// each element in the input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        /// <param name="decimals">Decimals.</param>
        public static DoubleVector Round( DoubleVector vector, int decimals )
        {
            // Math.Round rounds halves to even by default: 2.5 gives 2 and 3.5 gives 4. decimals
            // must lie between 0 and 15, or ArgumentOutOfRangeException is thrown.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = Round( ptr1 of input, decimals ).
                            *ptr2 = Math.Round( *ptr1, decimals );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a matrix containing round of each element in the
        /// input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Round( Matrix data )
        {
            return Round( data, 0 );
        }

        /// <summary>
        /// Return a matrix containing the round to the n decimals of
        /// each element in the input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        /// <param name="decimals">Decimals.</param>
        public static Matrix Round( Matrix data, int decimals )
        {
            // Same rounding rules as the vector form: halves go to even, and decimals must lie
            // between 0 and 15.
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Round( data[r, c], decimals );
                }
            }
            return result;
        }

        /// <summary>
        /// Rounds a complex number to the nearest integral value.
        /// </summary>
        /// <param name="z">Complex number.</param>
        public static Complex Round( Complex z )
        {
            return Round( z, 0 );
        }

        /// <summary>
        /// Round the real and imaginary inputs of a complex number to n decimal places.
        /// </summary>
        /// <param name="z">Complex number.</param>
        /// <param name="decimals">Decimals.</param>
        public static Complex Round( Complex z, int decimals )
        {
            // Each part is rounded on its own, with halves going to even.
            return new Complex( Math.Round( z.Real, decimals ), Math.Round( z.Imag, decimals ) );
        }

        /// <summary>
        /// Returns a vector containing the sign of each element in the input vector.
        /// The Sgn of positive numbers is 1 and negative numbers is -1.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Sign( DoubleVector vector )
        {
            // Math.Sign returns 0 for zero and throws ArithmeticException for NaN, so one NaN
            // element aborts the whole call.
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = Sgn( ptr1 of input ).
                            *ptr2 = Math.Sign( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a matrix containing the sign of each element in the input matrix.
        /// The Sgn of positive numbers is 1 and negative numbers is -1.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Sign( Matrix data )
        {
            // Math.Sign returns 0 for zero and throws ArithmeticException for NaN.
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Sign( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the sign of a complex number.
        /// </summary>
        /// <param name="z">Complex number.</param>
        public static Complex Sign( Complex z )
        {
            return z / Abs( z );
        }

        /// <summary>
        /// Return a vector containing the square root of each
        /// element in the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static DoubleVector Sqrt( DoubleVector data )
        {
            return (DoubleVector)IPP.Operator.SquareRoot( (double[])data );
        }

        /// <summary>
        /// Return a matrix containing the square root of each
        /// element in the input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Sqrt( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    // Math.Sqrt returns NaN for negative elements; no exception is raised.
                    result[r, c] = Math.Sqrt( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Return the square root of the input complex number.
        /// </summary>
        /// <param name="z">Complex number.</param>
        public static Complex Sqrt( Complex z )
        {
            return z ^ 0.5;
        }

        /// <summary>
        /// Return the Span (Max(x) - Min(x)) of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double Span( DoubleVector data )
        {
            // Both calls throw ArgumentException on an empty vector, so Span does too. The data is
            // scanned twice.
            double max = Max( data );
            double min = Min( data );

            return max - min;
        }

        /// <summary>
        /// Return vectors containing the location, sign, and slope scale of the local peaks and valleys (maxima and minima) of a data vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        /// <param name="indices">This vector denotes indices of the local maximums and minimums.</param>
        /// <param name="signs">This vector denotes the sign of the local maximums and minimums.</param>
        /// <param name="scales">This vector denotes the scale of the slopes of the local maximums and minimums.</param>
        public static void Locals( double[] data, out int[] indices, out int[] signs, out double[] scales )
        {
            // Reports every peak (sign 1) and valley (sign -1) in index order. The three output
            // arrays always have the same length. The first and last samples are never reported,
            // because a turn needs a nonzero slope on both sides.
            LOHList<int> iIndices = new LOHList<int>();
            LOHList<int> iSigns = new LOHList<int>();
            LOHList<double> iScales = new LOHList<double>();

            // Guards the read of data[0]. An empty array gives three empty arrays. With a single
            // sample the loop body never runs.
            if ( data.Length > 0 )
            {
                double pi = data[0];
                // pm is the slope into sample i and nm the slope out of it. pm starts at 0, so
                // sample 0 can never be a turn.
                double pm = 0.0;

                for ( int i = 0; i < data.Length - 1; i++ )
                {
                    double ni = data[i + 1];
                    // nm is data[i + 1] - data[i]. pi advances at once so that it holds data[i +
                    // 1] for the next step.
                    double nm = ni - pi;
                    pi = ni;

                    // Both slopes must be strictly nonzero. A flat top or bottom of two or more
                    // equal samples puts a zero slope next to it, so that turn is not reported at
                    // all. Example: 0, 2, 2, 0 yields nothing.
                    if ( pm > 0 && nm < 0 )
                    {
                        // This should be a local max
                        double scale = ( Math.Abs( nm ) - Math.Abs( pm ) ) / ( Math.Abs( pm ) + Math.Abs( nm ) );

                        // Both slopes are nonzero here, so the ratio in scale lies strictly
                        // between -1 and 1, and the stored value i + 1 - scale lies strictly
                        // between i and i + 2.
                        iIndices.Add( i );
                        iSigns.Add( 1 );
                        iScales.Add( i + 1 - scale );
                    }
                    else if ( pm < 0 && nm > 0 )
                    {
                        // This should be a local min
                        double scale = ( Math.Abs( nm ) - Math.Abs( pm ) ) / ( Math.Abs( pm ) + Math.Abs( nm ) );

                        iIndices.Add( i );
                        iSigns.Add( -1 );
                        iScales.Add( i + 1 - scale );
                    }
                    // pm takes nm even when nm is zero. This is what makes a flat step hide the
                    // turn after it.
                    pm = nm;
                }
            }

            indices = iIndices.ToArray();
            signs = iSigns.ToArray();
            scales = iScales.ToArray();
        }

        /// <summary>
        /// Return vectors containing the indicies and data values of the local peaks
        /// and valleys (maxima and minima) within the data set.
        /// </summary>
        /// <param name="data">    Input vector.</param>
        /// <param name="indices"> This vector denotes indices of the local min or maximums. </param>
        /// <param name="values">  This vector denotes the data values present at the 
        ///                        local min or maximums indicated by the third vector. </param>
        /// <param name="minCountBetweenLocals"> This the minimum dsitance between local min or maximums. 
        ///                        This can be used to insure that only one minimum or maximum is returned
        ///                        in a region.</param>
        /// <param name="maximums">If maximums is true the function locates the maximums, 
        ///                        if it is false minimums are located. </param>
        public static unsafe void Locals( double[] data, out int[] indices, out double[] values, int minCountBetweenLocals, bool maximums )
        {
            // Walks the samples once and reports one kind of turning point: peaks when maximums is
            // true, valleys otherwise. A turn is found when the direction of sample i, taken
            // against sample i - 1, flips relative to the direction before it.
            LOHList<int> locations = new LOHList<int>();
            LOHList<double> resultValues = new LOHList<double>();

            // Fewer than two samples have no direction, so empty arrays come back. Returning here
            // also keeps the code below from reading *ptrData: fixed on an empty array yields a
            // null pointer.
            if ( data.Length < 2 )
            {
                indices = locations.ToArray();
                values = resultValues.ToArray();
                return;
            }

            // fixed pins data so the garbage collector cannot move it while ptrData walks it.
            fixed ( double* dataPtr = data )
            {
                // lastSign stays 0 until the first nonzero difference. A run of equal leading
                // samples therefore never produces a turn.
                int lastSign = 0;
                int i = 1;

                double* ptrData = dataPtr;
                // ptrEnd is one past the last element. The loop compares with != and steps by
                // exactly one, so it stops there and never reads beyond the array.
                double* ptrEnd = dataPtr + data.Length;

                double first = *ptrData;
                int lastLocal = 0;
                ptrData++;

                while ( ptrData != ptrEnd )
                {
                    // first always holds the previous sample, so diff is data[i] - data[i - 1].
                    double diff = ( *ptrData ) - first;

                    // capture the sign
                    int sign = lastSign;

                    // A zero difference leaves sign at lastSign, so a flat stretch keeps the
                    // direction it was entered with. Example: 1, 3, 3, 2 is read as up, up, down,
                    // and one peak is found on the step from 3 to 2.
                    if ( diff > 0 ) sign = +1;
                    else if ( diff < 0 ) sign = -1;

                    bool isLocal = false;

                    // an edge occured 
                    if ( maximums && lastSign > 0 && sign < 0 ) isLocal = true;
                    else if ( !maximums && lastSign < 0 && sign > 0 ) isLocal = true;

                    // sets the diff to initial value
                    if ( lastSign == 0 ) lastSign = sign;

                    if ( isLocal )
                    {
                        bool useIt = true;

                        if ( locations.Count > 0 )
                        {
                            // dist counts from the last entry that was appended, not from one that
                            // was overwritten, because lastLocal changes only when an entry is
                            // added. A dense cluster keeps collapsing into a single entry until a
                            // turn lands at least minCountBetweenLocals after the cluster's first
                            // kept turn.
                            int dist = i - lastLocal;

                            // i grows by one per step, so dist is at least 1, and a
                            // minCountBetweenLocals of 1 or less never merges anything. Example:
                            // with minCountBetweenLocals = 5, turns at i = 10 and i = 13 leave one
                            // entry, rewritten by the later turn.
                            if ( dist < minCountBetweenLocals )
                            {
                                // the last tag was too close
                                // use this one for certain

                                // remove the last one
                                useIt = false;
                                // The newer turn replaces the previous entry in place rather than
                                // adding one. locations and resultValues are always written
                                // together, so they keep equal counts.
                                locations[ locations.Count - 1 ] = i - 1;
                                resultValues[ resultValues.Count - 1 ] = first;
                            }
                        }

                        if ( useIt )
                        {
                            locations.Add( i - 1 );
                            resultValues.Add( first );
                            lastLocal = i;
                        }
                    }

                    // This must come after the isLocal test, because the flip is detected by
                    // comparing against the old lastSign.
                    lastSign = sign;

                    // first moves on before the pointer does, so the next diff uses this sample as
                    // its predecessor.
                    first = *ptrData;
                    ptrData++;

                    i++;
                }

            }
            indices = locations.ToArray();
            values = resultValues.ToArray();
        }

        /// <summary>
        /// Returns a vector containing the exponential of each element in the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static DoubleVector Exp( DoubleVector data )
        {
            return (DoubleVector)IPP.Operator.Exp( (double[])data );
        }

        /// <summary>
        /// Returns a matrix containing the exponential of each element in the input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Exp( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Exp( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Return the exponential of a complex number.
        /// </summary>
        /// <param name="complex">Complex number.</param>
        public static Complex Exp( Complex complex )
        {
            // e^{x+iy} = e^x (cos y + i sin y). Example: (0, π) gives about (−1, 1.2e−16), not
            // exactly (−1, 0), because π is rounded in a double.
            return new Complex( Math.Exp( complex.Real ) * Math.Cos( complex.Imag ),
                                Math.Exp( complex.Real ) * Math.Sin( complex.Imag ) );
        }

        /// <summary>
        /// Returns a vector containing the natural logarithm of each element in input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static DoubleVector Log( DoubleVector data )
        {
            return (DoubleVector)IPP.Operator.Log( (double[])data );
        }

        /// <summary>
        /// Returns a matrix containing the natural logarithm of each element in input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Log( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    // Math.Log gives negative infinity for 0 and NaN for negative elements.
                    result[r, c] = Math.Log( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the natural logarithm of a complex number.
        /// </summary>
        /// <param name="complex">Complex number.</param>
        public static Complex Log( Complex complex )
        {
            // Principal branch. The imaginary part comes from Math.Atan2, so it lies in [−π, π].
            // Zero gives a real part of negative infinity from Math.Log(0).
            return new Complex( Math.Log( Maths.Abs( complex ) ), Math.Atan2( complex.Imag, complex.Real ) );
        }

        /// <summary>
        /// Return a vector containing the base 10 logarithm of each element in the input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Log10( DoubleVector vector )
        {
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        // Math.Log10 gives negative infinity for 0 and NaN for negative elements.
                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = Log10( ptr1 of input ).
                            *ptr2 = Math.Log10( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a matrix containing the base 10 logarithm of each element in the input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Log10( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Log10( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the base 10 logarithm of a complex number.
        /// </summary>
        /// <param name="complex">Complex number.</param>
        public static Complex Log10( Complex complex )
        {
            // ln|z| / ln 10 is log10|z|, so the real part for 100 is 2. The angle is scaled by the
            // same factor.
            return new Complex( Math.Log( Maths.Abs( complex ) ), Math.Atan2( complex.Imag, complex.Real ) )
                   / Math.Log( 10.0 );
        }

        /// <summary>
        /// Return a vector containing the hyperbolic cosine of each element in the
        /// input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Cosh( DoubleVector vector )
        {
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = cosh( ptr1 of input ).
                            *ptr2 = Math.Cosh( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a matrix containing the hyperbolic cosine of each element in the
        /// input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Cosh( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Cosh( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Return the hyperbolic cosine of a complex number.
        /// </summary>
        /// <param name="z">Complex number.</param>
        public static Complex Cosh( Complex z )
        {
            // cosh z = (e^z + e^−z) / 2, built on Exp(Complex).
            return 0.5 * ( Exp( z ) + Exp( -z ) );
        }

        /// <summary>
        /// Return a vector containing the hyperbolic sine of each element in the
        /// input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Sinh( DoubleVector vector )
        {
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = sinh( ptr1 of input ).
                            *ptr2 = Math.Sinh( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a matrix containing the hyperbolic sine of each element in the input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Sinh( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Sinh( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Return the hyperbolic sine of a complex number.
        /// </summary>
        /// <param name="z">Complex number</param>
        public static Complex Sinh( Complex z )
        {
            // sinh z = (e^z − e^−z) / 2, built on Exp(Complex).
            return 0.5 * ( Exp( z ) - Exp( -z ) );
        }

        /// <summary>
        /// Return a vector containing the hyperbolic tangent of each element in the input vector.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        public static DoubleVector Tanh( DoubleVector vector )
        {
            DoubleVector result = new DoubleVector( vector.Length );

            double[] input = vector.Vector;
            double[] output = result.Vector;

            unsafe
            {
                fixed ( double* inputPtr = input )
                {
                    fixed ( double* outputPtr = output )
                    {
                        double* ptrInput = inputPtr + input.Length;

                        for ( double* ptr1 = inputPtr, ptr2 = outputPtr; ptr1 != ptrInput; ptr1++, ptr2++ )
                        {
                            // Assign ptr2 of output = tanh( ptr1 of input ).
                            *ptr2 = Math.Tanh( *ptr1 );
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return a matrix containing the hyperbolic tangent of each element in the
        /// input matrix.
        /// </summary>
        /// <param name="data">Input matrix.</param>
        public static Matrix Tanh( Matrix data )
        {
            Matrix result = new Matrix( data.Rows, data.Columns );

            for ( int r = 0; r < data.Rows; r++ )
            {
                for ( int c = 0; c < data.Columns; c++ )
                {
                    result[r, c] = Math.Tanh( data[r, c] );
                }
            }
            return result;
        }

        /// <summary>
        /// Return the hyperbolic tangent of a complex number.
        /// </summary>
        /// <param name="z">Complex number.</param>
        public static Complex Tanh( Complex z )
        {
            return Sinh( z ) / Cosh( z );
        }

        /// <summary>
        /// Return the sum of all the elements in the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double Sum( DoubleVector data )
        {
            return IPP.Statistics.Sum( data.Vector );
        }

        /// <summary>
        /// Return the sum of all the elements in the input polygon.
        /// </summary>
        /// <param name="data">Input polygon.</param>
        public static double Sum( Polygon data )
        {
            return Maths.Sum( new DoubleVector( data.Vector ) );
        }

        /// <summary>
        /// Return the sum of all the elements in the
        /// input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static Complex Sum( ComplexVector data )
        {

            Complex result = Complex.Empty;
            for ( int i = 0; i < data.Length; i++ )
            {
                result += data[i];
            }

            return result;
        }

        /// <summary>
        /// Return the sum of a polygonal data set of complex numbers.
        /// </summary>
        /// <param name="data">Input polygon.</param>
        public static Complex Sum( ComplexPolygon data )
        {
            return Maths.Sum( new ComplexVector( data.Vector ) );
        }

        /// <summary>
        /// Return the sum of all the elements in the input matrix.
        /// </summary>
        /// <param name="matrix">Input matrix.</param>
        public static double Sum( Matrix matrix )
        {
            double result = 0.0;
            double singleValue;
            double[,] array = matrix.Array;

            // The bounds are read from the array itself, so the loops follow its actual index
            // range. An array with a zero-length dimension leaves both loops unentered and returns
            // 0.
            int upperRow = array.GetUpperBound( 0 );
            int upperColumn = array.GetUpperBound( 1 );

            for ( int currentRow = array.GetLowerBound( 0 ); currentRow <= upperRow; currentRow++ )
            {
                for ( int currentColumn = array.GetLowerBound( 1 ); currentColumn <= upperColumn; currentColumn++ )
                {
                    singleValue = array[currentRow, currentColumn];
                    result += singleValue;
                }
            }

            return result;

        }

        /// <summary>
        /// Return the median of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double Median( DoubleVector data )
        {
            DoubleVector input = (DoubleVector)data.Clone();

            // Array.Sort on doubles places NaN first, so NaN values shift which elements land in
            // the middle.
            Array.Sort( (double[])input );

            double result = double.NaN;

            // An empty vector returns NaN instead of throwing.
            if ( input.Length > 0 )
            {
                if ( input.Length % 2 == 1 )
                {
                    result = input[input.Length / 2];
                }
                else
                {
                    // An even length averages the two middle values. Example: 1, 3, 4, 8 gives 0.5
                    // · (4 + 3) = 3.5.
                    result = 0.5 * ( input[input.Length / 2] + input[input.Length / 2 - 1] );
                }
            }

            return result;
        }

        /// <summary>
        /// Find the median of a vector of complex numbers.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static Complex Median( ComplexVector data )
        {
            ComplexVector input = (ComplexVector)data.Clone();

            Array.Sort( (Complex[])input );

            // An empty vector returns NaN in both parts.
            Complex result = new Complex( double.NaN, double.NaN );

            if ( input.Length > 0 )
            {
                if ( input.Length % 2 == 1 )
                {
                    result = input[input.Length / 2];
                }
                else
                {
                    result = 0.5 * ( input[input.Length / 2] + input[input.Length / 2 - 1] );
                }
            }

            return result;
        }

        /// <summary>
        /// Return the mean of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double Mean( DoubleVector data )
        {
            return IPP.Statistics.Mean( data.Vector );
        }

        /// <summary>
        /// Return the mean of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static Complex Mean( ComplexVector data )
        {
            Complex result = Complex.Empty;

            foreach ( Complex element in data.Vector )
            {
                result += element;
            }

            return ( result / (double)data.Length );
        }

        /// <summary>
        /// Return the mean of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double Mean( Polygon data )
        {
            return IPP.Statistics.Mean( data.Vector );
        }

        /// <summary>
        /// Return the mean of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static Complex Mean( ComplexPolygon data )
        {
            Complex result = Complex.Empty;

            foreach ( Complex element in data.Vector )
            {
                result += element;
            }

            return ( result / (double)data.Length );
        }

        /// <summary>
        /// Return the Sqrt( Sum( x * x2 ) / n ) of the input vector x.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double RMS( DoubleVector data )
        {
            // RMS is sqrt(Σx² / n). Example: 3, 4 gives sqrt(25 / 2) ≈ 3.536. An empty vector
            // divides 0 by 0 and returns NaN.
            double[] vx = (double[])data;
            double accum = 0.0;

            unsafe
            {
                fixed ( double* ptrFixed = vx )
                {
                    double* ptrX = ptrFixed;
                    double* ptrX2 = ptrFixed + vx.Length;

                    while ( ptrX != ptrX2 )
                    {
                        // Squares of values above about 1e154 overflow to infinity, and the result
                        // then does too.
                        accum += ( ( *ptrX ) * ( *ptrX ) );
                        ptrX++;
                    }
                }
            }

            return Math.Sqrt( accum / ( vx.Length ) );
        }

        /// <summary>
        /// Return the Sqrt( Sum( x * x2 ) / n ) of the input vector x.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double RMS( Polygon data )
        {
            return RMS( new DoubleVector( data.Vector ) );
        }

        /// <summary>
        /// Return the Sqrt( Sum( x * x2 ) / n ) of the input complex vector x.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static Complex RMS( ComplexVector data )
        {
            return Sqrt( Sum( data ^ 2.0 ) / (double)( data.Length ) );
        }

        /// <summary>
        /// Return the Sqrt( Sum( x * x2 ) / n ) of the input complex vector x.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static Complex RMS( ComplexPolygon data )
        {
            return RMS( new ComplexVector( data.Vector ) );
        }

        /// <summary>
        /// Returns the variance of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double Variance( DoubleVector data )
        {
            // This squares the value that SD returns, so Variance and SD always agree: Variance is
            // SD squared.
            return Math.Pow( IPP.Statistics.StandardDeviation( data.Vector ), 2.0 );

        }

        /// <summary>
        /// Returns the variance of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double Variance( Polygon data )
        {
            return Maths.Variance( new DoubleVector( data.Vector ) );
        }

        /// <summary>
        /// Returns the variance of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static Complex Variance( ComplexVector data )
        {
            Complex mean = Maths.Mean( data );
            ComplexVector diff = mean - data;

            return Maths.Sum( diff * !diff ) / (double)( data.Length - 1 );
        }

        /// <summary>
        /// Returns the variance of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static Complex Variance( ComplexPolygon data )
        {
            return Maths.Variance( new ComplexVector( data.Vector ) );
        }

        /// <summary>
        /// Returns the sample standard deviation of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input vector.</param>
        public static double SD( DoubleVector data )
        {
            return IPP.Statistics.StandardDeviation( data.Vector );
        }

        /// <summary>
        /// Returns the sample standard deviation of the elements of the input polygon.
        /// </summary>
        /// <param name="data">Input polygon.</param>
        public static double SD( Polygon data )
        {
            return Maths.SD( new DoubleVector( data.Vector ) );
        }

        /// <summary>
        /// Returns the sample standard deviation of the elements of the input vector.
        /// </summary>
        /// <param name="data">Input complex vector.</param>
        public static Complex SD( ComplexVector data )
        {
            return Maths.Sqrt( Variance( data ) );
        }

        /// <summary>
        /// Returns the sample standard deviation of the elements of the input polygon.
        /// </summary>
        /// <param name="data">Input polygon.</param>
        public static Complex SD( ComplexPolygon data )
        {
            return Maths.Sqrt( Variance( data ) );
        }

        /// <summary>
        /// This function will replace all NaN values with the parameter value.
        /// </summary>
        /// <param name="vector">Input vector.</param>
        /// <param name="newVal">Value to use for NaNs.</param>
        public static unsafe void ReplaceNaN( DoubleVector vector, double newVal )
        {
            // Works in place on the vector's own array. No new vector is created.
            double[] output = vector.Vector;

            fixed ( double* outputPtr = output )
            {
                double* ptrOutput = outputPtr + output.Length;

                for ( double* ptrOut = outputPtr; ptrOut != ptrOutput; ptrOut++ )
                {

                    // NaN compares unequal to everything, itself included, so an == test would
                    // never match. double.IsNaN is needed.
                    if ( double.IsNaN( *ptrOut ) )
                        *ptrOut = newVal;
                }
            }
        }

        /// <summary>
        /// Returns a linearly distributed vector.
        /// </summary>
        /// <param name="start">Start value.</param>
        /// <param name="stop">Stop value.</param>
        /// <param name="length">Vector length.</param>
        public static unsafe DoubleVector LinearSpace( double start, double stop, int length )
        {
            // A negative length throws. The check must stay ahead of the allocation and the
            // division below.
            if ( length < 0 )
                throw new ArgumentException( "Length can not be negative" );

            if ( length < 2 )
                return new DoubleVector( 1, stop );

            DoubleVector result = new DoubleVector( length );

            double[] output = result.Vector;

            // Example: start 0, stop 1 and length 5 give a step of 0.25 and the values 0, 0.25,
            // 0.5, 0.75, 1.
            double increment = ( stop - start ) / ( length - 1 );
            double value = start;

            fixed ( double* outputBuff = output )
            {
                double* outputPtr = outputBuff + output.Length;

                for ( double* ptr = outputBuff; ptr != outputPtr; ptr++ )
                {
                    *ptr = value;
                    // Repeated addition lets rounding build up, so the last element can differ
                    // from stop in its last bits.
                    value += increment;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a complex vector of linearly distributed values.
        /// </summary>
        /// <param name="start">Start value.</param>
        /// <param name="stop">Stop value.</param>
        /// <param name="length">Vector length.</param>
        public static ComplexVector LinearSpace( Complex start, Complex stop, int length )
        {
            // Both calls get the same length, so the real and imaginary arrays match for the
            // ComplexVector constructor. A negative length throws from the first call.
            DoubleVector real = Maths.LinearSpace( start.Real, stop.Real, length );
            DoubleVector imag = Maths.LinearSpace( start.Imag, stop.Imag, length );

            ComplexVector result = new ComplexVector( (double[])real, (double[])imag );
            return result;
        }

        /// <summary>
        /// Returns a logarithmically distributed vector.
        /// </summary>
        /// <param name="start">Start value.</param>
        /// <param name="stop">Stop value.</param>
        /// <param name="length">Vector length.</param>
        public static DoubleVector LogSpace( double start, double stop, int length )
        {
            DoubleVector linear = Maths.LinearSpace( start, stop, length );

            DoubleVector result = 10.0 ^ linear;

            return result;
        }

        /// <summary>
        /// Returns a complex vector of logarithmically distributed values.
        /// </summary>
        /// <param name="start">Start value.</param>
        /// <param name="stop">Stop value.</param>
        /// <param name="length">Vector length.</param>
        public static ComplexVector LogSpace( Complex start, Complex stop, int length )
        {
            ComplexVector linear = Maths.LinearSpace( start, stop, length );

            ComplexVector result = 10.0 ^ linear;

            return result;
        }

        /// <summary>
        /// Returns a vector of random values ranging from -1 to 1.
        /// </summary>
        /// <param name="length">Vector length.</param>
        public static unsafe DoubleVector Random( int length )
        {

            DoubleVector result = new DoubleVector( length );

            double[] output = result.Vector;

            System.Random random = randomGenerator;

            // System.Random is not thread-safe, and concurrent NextDouble calls can corrupt its
            // state. All use of the shared instance goes through this lock.
            lock ( random )
            {
                fixed ( double* outputBuff = output )
                {
                    double* outputPtr = outputBuff + output.Length;

                    // NextDouble lies in [0, 1), so the values lie in [−1, 1): −1 can occur and 1
                    // cannot.
                    for ( double* ptr = outputBuff; ptr != outputPtr; ptr++ )
                    {
                        *ptr = ( 2.0 * random.NextDouble() ) - 1.0;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a vector of complex numbers that ranges from -1 to 1.
        /// </summary>
        /// <param name="length">Vector length.</param>
        public static ComplexVector RandomC( int length )
        {
            // The real and imaginary parts come from two separately locked calls, so another
            // thread may draw values in between.
            DoubleVector real = Maths.Random( length );
            DoubleVector imag = Maths.Random( length );

            ComplexVector result = new
            ComplexVector( (double[])real, (double[])imag );

            return result;
        }

        /// <summary>
        /// Returns a vector filled with zeros.
        /// </summary>
        /// <param name="length">Vector length.</param>
        public static DoubleVector Zeros( int length )
        {
            return new DoubleVector( length, 0.0 );
        }

        /// <summary>
        /// Returns a complex vector filled with complex zeros.
        /// </summary>
        /// <param name="length">Vector length.</param>
        public static ComplexVector ZerosC( int length )
        {
            return new ComplexVector( length, Complex.Empty );
        }

        #endregion
    }
}
