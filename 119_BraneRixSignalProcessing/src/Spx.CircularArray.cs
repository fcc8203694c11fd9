using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.SignalProcessing
{
    /// <summary>
    /// An enumerator for circular arrays
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CircularArrayEnumerator<T> : IEnumerator<T>
    {
        private readonly CircularArray<T> array;
        /// <summary>
        /// The value -1 means before the first element. MoveNext must be called before Current is
        /// read.
        /// </summary>
        private int index = -1;
        
        internal CircularArrayEnumerator(CircularArray<T> array)
        {
            this.array = array;
            this.Reset();
        }

        /// <summary>
        /// Indexes are relative to the oldest element, so enumeration runs from oldest to newest
        /// through the array indexer.
        /// </summary>
        public T Current => this.array[this.index];

        public void Dispose()
        {
        }

        object IEnumerator.Current => this.array[this.index];

        public bool MoveNext()
        {
            this.index++;
            // Enumeration always yields Length items, including slots never written, which hold
            // the default value of T.
            return this.index < this.array.Length;
        }

        public void Reset()
        {
            this.index = -1;
        }
    }

    /// <summary>
    /// A circular array structure.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CircularArray<T> : IEnumerable<T>
    {
        /// <summary>
        /// array size
        /// </summary>
        private readonly int size;
        /// <summary>
        /// pointer into the array
        /// </summary>
        private int pointer;

        /// <summary>
        /// internal data
        /// </summary>
        private readonly T[] data;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="arraySize">the number of elements required in circular array</param>
        public CircularArray(int arraySize)
        {
            this.pointer = 0;
            this.size = arraySize;
            this.data = new T[this.size];
        }

        /// <summary>
        /// Constructs the array with default values
        /// </summary>
        /// <param name="arraySize"></param>
        /// <param name="defaultValue"></param>
        public CircularArray(int arraySize, T defaultValue) : this(arraySize)
        {
            for (var i = 0; i < this.data.Length; i++)
            {
                this.data[i] = defaultValue;
            }
        }
        
        /// <summary>
        /// Returns the value at the given index
        /// </summary>
        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= this.data.Length)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                // Logical index 0 is the slot at the pointer, which holds the oldest value. Adding
                // the pointer and taking the result modulo the length maps a logical index to
                // storage. For example, with length 4 and pointer 3, index 2 reads slot 1.
                return this.data[(this.pointer + index) % this.data.Length];
            }

        }

        /// <summary>
        /// Gets the length of the internal buffer.
        /// </summary>
        public int Length => this.data.Length;

        /// <summary>
        /// add a single data value
        /// </summary>
        /// <param name="data"></param>
        public void AddData(T data)
        {
            this.data[this.pointer] = data;
            // The newest value overwrites the oldest, and the pointer then moves to the new oldest
            // slot.
            this.pointer = (this.pointer + 1) % this.data.Length;

        }

        /// <summary>
        /// add a single data value
        /// </summary>
        /// <param name="dataArray"></param>
        public void AddData(T[] dataArray)
        {
            // Values are added in order. When there are more values than Length, only the last
            // Length of them remain.
            foreach (var data in dataArray)
            {
                this.AddData(data);
            }
        }


        /// <summary>
        /// Gets the array
        /// </summary>
        /// <returns>array</returns>
        public T[] Array
        {
            get
            {
                // The copy is ordered oldest to newest, the same order the indexer uses.
                var result = new T[this.size];
                var n = 0;
                // This first pass covers the older part, from the pointer to the end of storage.
                for (var i = this.pointer; i < result.Length; i++)
                {
                    result[n] = this.data[i];
                    n++;
                }
                // This second pass covers the newer part, from storage index 0 up to the pointer.
                for (var i = 0; i < this.pointer; i++)
                {
                    result[n] = this.data[i];
                    n++;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the array which represents the underlying collection structure
        /// </summary>
        public T[] SourceArray => this.data;

        ///<inheritdoc/>
        public IEnumerator<T> GetEnumerator()
        {
            return new CircularArrayEnumerator<T>(this);
        }

        ///<inheritdoc/>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

    }

    /// <summary>
    /// A value type similar to the <typeparamref name="Complex"/>
    /// </summary>
    public struct Complex : IComparable, IComparable<Complex>
    {
        private double real;
        private double imag;

        /// <summary>
        /// class containing the plural number
        /// </summary>
        public Complex(double real)
        {
            this.real = real;
            this.imag = 0.0;
        }

        /// <summary>
        /// class containing the plural number
        /// </summary>
        public Complex(double real, double imag)
        {
            this.real = real;
            this.imag = imag;
        }

        /// <summary>
        /// Clones the complex
        /// </summary>
        /// <param name="complex"></param>
        public Complex(Complex complex)
        {
            this.real = complex.real;
            this.imag = complex.imag;
        }

        /// <summary>
        /// real number
        /// </summary>
        public double Real { get => this.real; set => this.real = value; }
        /// <summary>
        /// imaginary part
        /// </summary>
        public double Imag { get => this.imag; set => this.imag = value; }

        /// <summary>
        /// the calculated length of the plural number
        /// </summary>
        public double Length => Math.Sqrt(Math.Pow(this.real, 2) + Math.Pow(this.imag, 2));

        /// <summary>
        /// returns the string expression of the plural number
        /// </summary>
        /// <returns>character string</returns>
        public override string ToString()
        {
            var sign = "+";
            if (this.imag < 0)
            {
                sign = "-";
            }
            // The format is the real part, the sign, then j and the magnitude of the imaginary
            // part. For example, (1,-2) prints as 1-j2.
            return $"{this.real}{sign}j{Math.Abs(this.imag)}";
        }

        /// <summary>
        /// double to Complex
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static implicit operator Complex(double val)
        {
            return new Complex(val, 0);
        }


        /// <summary>
        /// Complex to double
        /// </summary>
        /// <param name="complex"></param>
        /// <returns></returns>
        public static explicit operator double(Complex complex)
        {
            // This conversion is explicit because the imaginary part is dropped.
            return complex.Real;
        }


        // Comparison Operators

        /// <summary>
        /// == operator
        /// </summary>
        /// <param name="complex1"></param>
        /// <param name="complex2"></param>
        /// <returns>returns whether the two values of math.compare are equal or not</returns>
        public static bool operator ==(Complex complex1, Complex complex2)
        {
            // Both parts are compared exactly, with no tolerance.
            return (complex1.real == complex2.real && complex1.imag == complex2.imag);
        }

        /// <summary>
        /// != operator
        /// </summary>
        /// <param name="complex1"></param>
        /// <param name="complex2"></param>
        /// <returns>returns whether the two values of math.compare are not equal</returns>
        public static bool operator !=(Complex complex1, Complex complex2)
        {
            return (complex1.real != complex2.real || !(complex1.imag == complex2.imag));
        }



        // Sum Operator

        /// <summary>
        /// rthmetic operator
        /// </summary>
        /// <param name="complex1"></param>
        /// <param name="complex2"></param>
        /// <returns>Sum of Complex numbers.</returns>
        public static Complex operator +(Complex complex1, Complex complex2)
        {
            return new Complex(complex1.real + complex2.real, complex1.imag + complex2.imag);
        }

        /// <summary>
        /// arithmetic operator
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="val"></param>
        /// <returns>adding a complex number and a double</returns>
        public static Complex operator +(Complex complex, double val)
        {
            return new Complex(complex.real + val, complex.imag);
        }

        /// <summary>
        /// arithmetic operator
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="val"></param>
        /// <returns>complex numbers and double</returns>
        public static Complex operator +(double val, Complex complex)
        {
            return new Complex(complex.real + val, complex.imag);
        }



        // Negation Operator

        /// <summary>
        /// calculation operator
        /// </summary>
        /// <param name="complex"></param>
        /// <returns>Negative Complex Number</returns>
        public static Complex operator -(Complex complex)
        {
            return new Complex(-complex.real, -complex.imag);
        }

        /// <summary>
        /// calculation arithmatical operators
        /// </summary>
        /// <param name="complex1"></param>
        /// <param name="complex2"></param>
        /// <returns>Complex Numbers Subtracted From eaach other</returns>
        public static Complex operator -(Complex complex1, Complex complex2)
        {
            return new Complex(complex1.real - complex2.real, complex1.imag - complex2.imag);
        }

        /// <summary>
        /// arithmatic operator
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="val"></param>
        /// <returns>The difference between a complex number and a double</returns>
        public static Complex operator -(Complex complex, double val)
        {
            return new Complex(complex.real - val, complex.imag);
        }

        /// <summary>
        /// arithmatic operators
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="val"></param>
        /// <returns>Complex numbers double and double</returns>
        public static Complex operator -(double val, Complex complex)
        {
            return new Complex(val - complex.real, -complex.imag);
        }



        // Product Operator

        /// <summary>
        /// arithmatic operator
        /// </summary>
        /// <param name="complex1"></param>
        /// <param name="complex2"></param>
        /// <returns>Product Of Complex Numbers</returns>
        public static Complex operator *(Complex complex1, Complex complex2)
        {
            // This uses (a+bj)(c+dj) = (ac-bd) + (ad+bc)j. For example, (1+2j)(3+4j) gives -5+10j.
            return new Complex(complex1.real * complex2.real - complex1.imag * complex2.imag, complex1.real * complex2.imag + complex1.imag * complex2.real);
        }

        /// <summary>
        /// calculation operator
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="val"></param>
        /// <returns>product of complex double and number</returns>
        public static Complex operator *(Complex complex, double val)
        {
            return new Complex(complex.real * val, complex.imag * val);
        }

        /// <summary>
        /// calculation operator
        /// </summary>
        /// <param name="val"></param>
        /// <param name="complex"></param>
        /// <returns>double and complex number product</returns>
        public static Complex operator *(double val, Complex complex)
        {
            return new Complex(val * complex.real, val * complex.imag);
        }



        // Division Operator

        /// <summary>
        /// Detect arithmatic operator
        /// </summary>
        /// <param name="complex1"></param>
        /// <param name="complex2"></param>
        /// <returns>Calculation Of The Quotient Between Two Complex Numbers</returns>
        public static Complex operator /(Complex complex1, Complex complex2)
        {
            // The numerator is multiplied by the conjugate of the divisor, and the result is
            // divided by the divisor's squared modulus. For example, (1+2j)/(3+4j) = (11+2j)/25 =
            // 0.44+0.08j. A zero divisor yields infinities or NaN under IEEE double rules.
            var div = complex2.real * complex2.real + complex2.imag * complex2.imag;
            return new Complex((complex1.real * complex2.real + complex1.imag * complex2.imag) / div, (complex1.imag * complex2.real - complex1.real * complex2.imag) / div);
        }

        /// <summary>
        /// Detect calculation operator
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="val"></param>
        /// <returns>Calculation of the quotient of complex number and double</returns>
        public static Complex operator /(Complex complex, double val)
        {
            return new Complex(complex.real / val, complex.imag / val);
        }

        /// <summary>
        /// Detect calculation operator
        /// </summary>
        /// <param name="val"></param>
        /// <param name="complex"></param>
        /// <returns>Calculation of Quotient of Double and Complex Numbers</returns>
        public static Complex operator /(double val, Complex complex)
        {
            var div = complex.real * complex.real + complex.imag * complex.imag;
            // This uses val/(c+dj) = val(c-dj)/(c²+d²). For example, 1/(0+1j) gives -j.
            return new Complex(val * complex.real / div, (-val * complex.imag) / div);
        }



        // Conjugate Operator

        /// <summary>
        /// Detect calculation operator
        /// </summary>
        /// <param name="complex"></param>
        /// <returns>conjugate of complex number</returns>
        public static Complex operator !(Complex complex)
        {
            // Here ! means complex conjugate, not logical negation.
            return new Complex(complex.real, -complex.imag);
        }



        // Exponent Operator

        /// <summary>
        /// detect operator
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="power"></param>
        /// <returns>Calculate exponentiation (complex number, it is not a power of the specified number)</returns>
        public static Complex operator ^(Complex complex, double power)
        {
            // Here ^ means power, not XOR. It is computed as exp(power * log z), so the result
            // follows whichever branch of the logarithm Maths.Log returns.
            return Maths.Exp(power * Maths.Log(complex));
        }

        /// <summary>
        /// operator
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="power"></param>
        /// <returns>Calculate exponentiation (complex number, not power of the specified number)</returns>
        public static Complex operator ^(Complex complex, Complex power)
        {
            // This is the same exp-log form with a complex exponent.
            return Maths.Exp(power * Maths.Log(complex));
        }



        /// <summary>
        /// Imaginary number
        /// </summary>
        public static Complex I => new Complex(0, 1);

        /// <summary>
        /// Empty
        /// </summary>
        public static Complex Empty => new Complex(0, 0);

        /// <summary>
        /// 双線形変換
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static Complex Blt(Complex val)
        {
            // This maps s to (2+s)/(2-s). For example, s = 0 gives 1, and s = 2 divides by zero.
            return (2 + val) / (2 - val);
        }

        /// <summary>
        /// Power Exp
        /// </summary>
        /// <param name="theta"></param>
        /// <returns></returns>
        public static Complex Exp(double theta)
        {
            // This returns the unit-circle point cos θ + j sin θ. For example, θ = π/2 gives
            // approximately j.
            return new Complex(Math.Cos(theta), Math.Sin(theta));
        }

        /// <summary>
        /// Compares by length
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        int IComparable.CompareTo(object a)
        {
            // Ordering uses the modulus only, so values of equal modulus, such as 1 and j, compare
            // as 0 even though == reports them unequal. The cast throws for any argument that is
            // not a boxed Complex.
            var val = (Complex) a;
            if (val.Length == this.Length)
            {
                return 0;
            }
            if (val.Length > this.Length)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Compares by length
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        int IComparable<Complex>.CompareTo(Complex a)
        {
            // This uses the same modulus-only ordering as the non-generic CompareTo.
            if (a.Length == this.Length)
            {
                return 0;
            }
            if (a.Length > this.Length)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Equals Override
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Equals(Complex obj)
        {
            return (obj.real == this.real) && (obj.imag == this.imag);
        }

        /// <summary>
        /// Override equals
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Only an exact Complex type matches, so a boxed double is never equal here.
            if (obj == null || obj.GetType() != typeof(Complex)) return false;
            return this.Equals((Complex)obj);
        }
        /// <summary>
        /// Override GetHasheCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The real part's hash is multiplied by 397 before mixing so that swapping the
                // real and imaginary parts usually changes the hash. Unchecked lets the
                // multiplication wrap instead of throwing on overflow.
                return (this.real.GetHashCode() * 397) ^ this.imag.GetHashCode();
            }
        }
    }

    /// <summary>
    /// Complex polygon
    /// </summary>
    public class ComplexPolygon : ICloneable, ICollection
    {
        /// <summary>
        /// Internal complex polygon
        /// </summary>
        private readonly Complex[] polynomial;

        /// <summary>
        /// Constructor
        /// </summary>
        public ComplexPolygon()
        {
            this.polynomial = new Complex[0];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="size">number of elements</param>
        public ComplexPolygon(int size)
        {
            this.polynomial = new Complex[size];
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="size">element数</param>
        /// <param name="defaultValue">初期化する値</param>
        public ComplexPolygon(int size, double defaultValue)
        {
            this.polynomial = new Complex[size];
            for (var i = 0; i < size; i++)
            {
                // Complex is a struct, so setting a property through the array element changes the
                // stored element in place.
                this.polynomial[i].Real = defaultValue;
                this.polynomial[i].Imag = 0.0;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="size">element数</param>
        /// <param name="defaultValue">初期化する値</param>
        public ComplexPolygon(int size, Complex defaultValue)
        {
            this.polynomial = new Complex[size];
            for (var i = 0; i < size; i++)
            {
                this.polynomial[i] = defaultValue;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="real">実数部</param>
        public ComplexPolygon(double[] real)
        {
            this.polynomial = new Complex[real.Length];
            for (var i = 0; i < real.Length; i++)
            {
                this.polynomial[i].Real = real[i];
                this.polynomial[i].Imag = 0;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="real">actual part</param>
        /// <param name="imag">virtual part</param>
        public ComplexPolygon(double[] real, double[] imag)
        {
            if (real.Length != imag.Length)
            {
                throw new ArgumentException(Resources.ERR_BAD_ARRAY_LENGTH);
            }

            this.polynomial = new Complex[real.Length];
            for (var i = 0; i < real.Length; i++)
            {
                this.polynomial[i].Real = real[i];
                this.polynomial[i].Imag = imag[i];
            }
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="real">実数部</param>
        public ComplexPolygon(float[] real)
        {
            this.polynomial = new Complex[real.Length];
            for (var i = 0; i < real.Length; i++)
            {
                this.polynomial[i].Real = real[i];
                this.polynomial[i].Imag = 0;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="real">実数部</param>
        /// <param name="imag">虚数部</param>
        public ComplexPolygon(float[] real, float[] imag)
        {
            if (real.Length != imag.Length)
            {
                throw new ArgumentException(Resources.ERR_BAD_ARRAY_LENGTH);
            }

            this.polynomial = new Complex[real.Length];
            for (var i = 0; i < real.Length; i++)
            {
                this.polynomial[i].Real = real[i];
                this.polynomial[i].Imag = imag[i];
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="polygon">多項式</param>
        public ComplexPolygon(Complex[] polygon)
        {
            // The array is kept as given, not copied, so the caller's later changes to it show
            // through.
            this.polynomial = polygon;
        }


        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="polygon">polynomial</param>
        public ComplexPolygon(ComplexPolygon polygon)
        {
            // This shares the source's array, because ToComplexArray returns the field itself.
            // Clone is the form that copies.
            this.polynomial = polygon.ToComplexArray();
        }


        /// <summary>
        /// リサイズ
        /// </summary>
        /// <param name="polygon">Complex[]型</param>
        /// <param name="newsize">新しい要素数</param>
        /// <param name="fillvalue">値</param>
        /// <returns></returns>
        public static ComplexPolygon Resize(ComplexPolygon polygon, int newsize, Complex fillvalue)
        {
            // The result is first filled with fillvalue, then the old values are copied over the
            // front. For example, [1,2] resized to 4 with fill 0 gives [1,2,0,0]. A newsize
            // smaller than the source length raises an index exception in the copy loop.
            var result = new ComplexPolygon(newsize, fillvalue);
            for (var i = 0; i < polygon.Length; i++)
            {
                result[i] = polygon[i];
            }

            return result;
        }

        /// <summary>
        /// Convert to Char Strings
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.polynomial.ToString();
        }

        /// <summary>
        /// Gets the internal complex array
        /// </summary>
        /// <returns></returns>
        internal Complex[] ToComplexArray()
        {
            return this.polynomial;
        }


        /// <summary>
        /// Gets the number of elements of vector
        /// </summary>
        public int Length => this.polynomial.GetLength(0);

        /// <summary>
        /// Indexer
        /// </summary>
        public Complex this[int index]
        {
            get
            {
                return this.polynomial[index];
            }
            set
            {
                this.polynomial[index] = value;
            }
        }

        /// <summary>
        /// Gets the rank of the array
        /// </summary>
        public int Rank => 1;

        /// <summary>
        /// Convert an array of Complex class from ComplexPolygon
        /// </summary>
        /// <param name="data">ComplexPolygon</param>
        /// <returns>Complex[]</returns>
        public static implicit operator ComplexPolygon(Complex[] data)
        {
            return new ComplexPolygon(data);
        }

        /// <summary>
        ///  Convert ComplexPolygon to a Complex array
        /// </summary>
        /// <param name="vector">ComplexPolygon Instance</param>
        /// <returns>Complex[]</returns>
        public static implicit operator Complex[] (ComplexPolygon vector)
        {
            // This returns the internal array without copying.
            return vector.ToComplexArray();
        }

        /// <summary>
        /// Gets whether the values of this equals for two instances
        /// </summary>
        /// <param name="poly1">the instance compared</param>
        /// <param name="poly2">the instance compared</param>
        /// <returns></returns>
        public static bool operator ==(ComplexPolygon poly1, ComplexPolygon poly2)
        {
            if (poly1.Length != poly2.Length) return false;
            var val1 = poly1.ToComplexArray();
            var val2 = poly2.ToComplexArray();
            for (var i = 0; i < poly1.Length; i++)
            {
                if (val1[i] != val2[i]) return false;
            }

            return true;
        }

        /// <summary>
        /// Gets whether the values of this do not equal for two instances
        /// </summary>
        /// <param name="poly1">the instance compared</param>
        /// <param name="poly2">the instance compared</param>
        /// <returns></returns>
        public static bool operator !=(ComplexPolygon poly1, ComplexPolygon poly2)
        {
            if (poly1.Length != poly2.Length) return true;
            var val1 = poly1.ToComplexArray();
            var val2 = poly2.ToComplexArray();
            for (var i = 0; i < poly1.Length; i++)
            {
                if (val1[i] != val2[i]) return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the sum vector of the two vectos
        /// </summary>
        /// <param name="poly1">vector</param>
        /// <param name="poly2">vector</param>
        /// <returns>sum vector</returns>
        public static ComplexPolygon operator +(ComplexPolygon poly1, ComplexPolygon poly2)
        {
            // The shorter operand is treated as if padded with zeros. For example, [1,2,3] +
            // [10,20] gives [11,22,3].
            var result = new ComplexPolygon(Math.Max(poly1.Length, poly2.Length));
            for (var i = 0; i < poly1.Length; i++)
            {
                result[i] = poly1[i];
            }

            for (var i = 0; i < poly2.Length; i++)
            {
                result[i] += poly2[i];
            }

            return result;
        }

        /// <summary>
        /// Gets the vector with scalar value added to the vector component
        /// </summary>
        /// <param name="poly">vector</param>
        /// <param name="val">scalar</param>
        /// <returns>vector</returns>
        public static ComplexPolygon operator +(ComplexPolygon poly, double val)
        {
            var result = new ComplexPolygon(poly.Length);
            for (var i = 0; i < poly.Length; i++)
            {
                result[i] = poly[i] + val;
            }

            return result;
        }


        /// <summary>
        /// Gets the vector with scalar values added to the vector component
        /// </summary>
        /// <param name="val">scalar</param>
        /// <param name="poly">vector</param>
        /// <returns>vector</returns>
        public static ComplexPolygon operator +(double val, ComplexPolygon poly)
        {
            return poly + val;
        }


        /// <summary>
        /// Gets the vector which subtract value of the each vector component
        /// </summary>
        /// <param name="poly1">vector</param>
        /// <param name="poly2">vector</param>
        /// <returns>vector which subtract value</returns>
        public static ComplexPolygon operator -(ComplexPolygon poly1, ComplexPolygon poly2)
        {
            // This uses the same zero padding as addition. For example, [1,2] - [1,2,3] gives
            // [0,0,-3].
            var result = new ComplexPolygon(Math.Max(poly1.Length, poly2.Length));
            for (var i = 0; i < poly1.Length; i++)
            {
                result[i] = poly1[i];
            }

            for (var i = 0; i < poly2.Length; i++)
            {
                result[i] -= poly2[i];
            }

            return result;
        }

        /// <summary>
        /// Gets the vector with a scaler value subtracted from the value of vector component
        /// </summary>
        /// <param name="poly">vector</param>
        /// <param name="val">scaler</param>
        /// <returns>vector</returns>
        public static ComplexPolygon operator -(ComplexPolygon poly, double val)
        {
            var result = new ComplexPolygon(poly.Length);
            for (var i = 0; i < poly.Length; i++)
            {
                result[i] = poly[i] - val;
            }

            return result;
        }

        /// <summary>
        /// Gets a vector whose value is subtracted from the value of the vector component
        /// </summary>
        /// <param name="val">scaler</param>
        /// <param name="poly">vector</param>
        /// <returns>vector which subtract value from</returns>
        public static ComplexPolygon operator -(double val, ComplexPolygon poly)
        {
            // The result is computed as the negation plus val, which gives val minus each element.
            return -poly + val;
        }


        /// <summary>
        /// Gets the vector which is needed with value obtained by subtracting the element value of the vector
        /// </summary>
        /// <param name="poly">vector to calculate</param>
        /// <returns>vector which is needed value</returns>
        public static ComplexPolygon operator -(ComplexPolygon poly)
        {
            var result = new ComplexPolygon(poly.Length);
            for (var i = 0; i < poly.Length; i++)
            {
                result[i] = -poly[i];
            }
            return result;
        }

        /// <summary>
        /// Gets the convolution of polynomial
        /// </summary>
        /// <param name="poly1">ComplexPolygon</param>
        /// <param name="poly2">ComplexPolygon</param>
        /// <returns>ComplexPolygon</returns>
        public static ComplexPolygon operator *(ComplexPolygon poly1, ComplexPolygon poly2)
        {
            // This is polynomial multiplication by convolution, so the result has length n+m-1.
            // Both operands are zero-padded to that length so that index i-k never goes out of
            // range. For example, [1,1] * [1,-1] gives [1,0,-1].
            var result = new ComplexPolygon(poly1.Length + poly2.Length - 1, Complex.Empty);
            var polygon1 = ComplexPolygon.Resize(poly1, result.Length, Complex.Empty);
            var polygon2 = ComplexPolygon.Resize(poly2, result.Length, Complex.Empty);
            int i;
            for (i = 0; i < result.Length; i++)
            {
                int k;
                for (k = 0; k <= i; k++)
                {
                    // Because of the zero padding, products whose term index is past an operand's
                    // original length contribute nothing.
                    result[i] += polygon1[k] * polygon2[i - k];
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the vector with multiplied by scalar the value of the vector component
        /// </summary>
        /// <param name="poly">vector</param>
        /// <param name="val">scaler</param>
        /// <returns>vector</returns>
        public static ComplexPolygon operator *(ComplexPolygon poly, double val)
        {
            var result = new ComplexPolygon(poly.Length);
            for (var i = 0; i < poly.Length; i++)
            {
                result[i] = poly[i] * val;
            }

            return result;
        }


        /// <summary>
        /// Gets the vector with multiplied by scalar the value of the vector component
        /// </summary>
        /// <param name="val">scaler</param>
        /// <param name="poly">vector</param>
        /// <returns>vector</returns>
        public static ComplexPolygon operator *(double val, ComplexPolygon poly)
        {
            return poly * val;
        }

        /// <summary>
        /// Gets the vector with divided by scalar the value of the vector component
        /// </summary>
        /// <param name="poly">vector</param>
        /// <param name="val">scaler</param>
        /// <returns>vector</returns>
        public static ComplexPolygon operator /(ComplexPolygon poly, double val)
        {
            var result = new ComplexPolygon(poly.Length);
            for (var i = 0; i < poly.Length; i++)
            {
                result[i] = poly[i] / val;
            }

            return result;
        }

        /// <summary>
        /// Gets the duplicate of the vector
        /// </summary>
        /// <returns>Object</returns>
        public object Clone()
        {
            // The array is copied. Complex is a struct, so the elements of the copy are
            // independent of the original.
            return new ComplexPolygon((Complex[])this.polynomial.Clone());
        }

        /// <summary>
        /// Returns whether it is synced.
        /// </summary>
        public bool IsSynchronized => this.polynomial.IsSynchronized;

        /// <summary>
        /// Gets the number of the element
        /// </summary>
        int ICollection.Count => this.polynomial.Length;

        /// <summary>
        /// Copys elements by specifying the destination array and the destination array index              
        /// </summary>
        /// <param name="array">Destination array</param>
        /// <param name="index">Destination array index</param>
        public void CopyTo(Array array, int index)
        {
            this.polynomial.CopyTo(array, index);
        }

        /// <summary>
        /// Returns an object for exlusive control of the synchro for this array
        /// </summary>
        public object SyncRoot => this.polynomial.SyncRoot;

        /// <summary>
        /// Get the enumerator
        /// </summary>
        /// <returns>Enumerator</returns>
        public IEnumerator GetEnumerator()
        {
            return this.polynomial.GetEnumerator();
        }

        /// <summary>
        /// Perform equivalence comparison as a vector
        /// </summary>
        /// <param name="obj">
        /// <c>True</c>if equal, as a vector,
        /// <c>False</c> if not equal.
        /// </param>
        /// <returns></returns>
        public bool Equals(ComplexPolygon obj)
        {
            if ((object)obj == null)
            {
                return false;
            }
            if ((object)this == (object)obj)
            {
                return true;
            }
            // object.Equals on two arrays compares references. Here, therefore, two polygons are
            // equal only when they share one array, whereas == compares element by element.
            return object.Equals(obj.polynomial, this.polynomial);
        }

        /// <summary>
        /// Override Equals
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if ((object)this == obj)
            {
                return true;
            }
            if (obj.GetType() != typeof(ComplexPolygon)) return false;
            return this.Equals((ComplexPolygon)obj);
        }

        /// <summary>
        /// Override GetHashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            if (this.polynomial == null) return 0;
            // The hash comes from the array reference, which matches the reference-based Equals.
            return this.polynomial.GetHashCode();
        }
    }
}
