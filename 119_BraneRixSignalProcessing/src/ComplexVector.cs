/*
 * Holds a fixed-length array of Complex values and gives it element-wise arithmetic, slicing,
 * reversal, enumeration and structural equality. Each constructor sets the single readonly array
 * once; the reference never changes afterwards, though elements can be written through the
 * indexer. Arithmetic operators taking two vectors first compare lengths and throw
 * ArgumentException on a mismatch, then fill a new vector of the same length, so their operands
 * are left unchanged. Several overloads with the scalar on the left forward to the right-hand form
 * or to negation, and the implicit conversions to and from Complex[] pass the array itself rather
 * than a copy.
 */
using System;
using System.Collections;

namespace BraneRix.SignalProcessing
{
    /// <summary>
    /// Enumeration is non-generic, so foreach yields each element as object and a typed loop
    /// variable casts it back to Complex.
    /// </summary>
    public class ComplexVector : ICloneable, ICollection
    {
        #region Declarations

        /// <summary>
        /// Backing store for every element. Length, the indexer and all operators read it directly,
        /// and readonly only fixes the reference, not the contents.
        /// </summary>
        private readonly Complex[] _vector;

        #endregion

        #region Constructor

        /// <summary>
        /// Empty vector: Length is 0, and operators applied to it return empty vectors because
        /// their loops never run.
        /// </summary>
        public ComplexVector()
        {
            _vector = new Complex[0];
        }

        /// <summary>
        /// Elements start as default Complex values.
        /// </summary>
        public ComplexVector(int size)
        {
            _vector = new Complex[size];
        }

        /// <summary>
        /// Every element gets the same real part and a zero imaginary part; e.g. (3, 2.5) gives
        /// [2.5+0i, 2.5+0i, 2.5+0i].
        /// </summary>
        public ComplexVector(int size, double real)
        {
            _vector = new Complex[size];
            for (var i = 0; i < size; i++)
            {
                _vector[i].Real = real;
                _vector[i].Imag = 0;
            }
        }

        public ComplexVector(int size, double real, double imag)
        {
            _vector = new Complex[size];
            for (var i = 0; i < size; i++)
            {
                _vector[i].Real = real;
                _vector[i].Imag = imag;
            }
        }

        /// <summary>
        /// Forwards both parts of defaulValue to the (size, real, imag) constructor, so every
        /// element holds the same value.
        /// </summary>
        public ComplexVector(int size, Complex defaulValue) : this(size, defaulValue.Real, defaulValue.Imag)
        {
            
        }

        /// <summary>
        /// Copies each real value into a new array, leaving the imaginary parts at their default;
        /// the float[] overload below works the same way.
        /// </summary>
        public ComplexVector(double[] real)
        {
            _vector = new Complex[real.Length];
            for (var i = 0; i < real.Length; i++)
            {
                _vector[i].Real = real[i];
            }
        }

        public ComplexVector(float[] real)
        {
            _vector = new Complex[real.Length];
            for (var i = 0; i < real.Length; i++)
            {
                _vector[i].Real = real[i];
            }
        }

        /// <summary>
        /// Pairs real[i] with imag[i]. Arrays of different lengths throw before anything is
        /// allocated.
        /// </summary>
        public ComplexVector(double[] real, double[] imag)
        {
            if (real.Length != imag.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            _vector = new Complex[real.Length];
            for (var i = 0; i < real.Length; i++)
            {
                _vector[i].Real = real[i];
                _vector[i].Imag = imag[i];
            }
        }

        public ComplexVector(float[] real, float[] imag)
        {
            if (real.Length != imag.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            _vector = new Complex[real.Length];
            for (var i = 0; i < real.Length; i++)
            {
                _vector[i].Real = real[i];
                _vector[i].Imag = imag[i];
            }
        }

        /// <summary>
        /// Wraps complexArray without copying it, so writes through the indexer appear in the
        /// caller's array and writes to that array appear here.
        /// </summary>
        public ComplexVector(Complex[] complexArray)
        {
            _vector = complexArray;
        }

        /// <summary>
        /// Takes the other vector's internal array, so both instances share and update the same
        /// elements; Clone gives an independent copy.
        /// </summary>
        public ComplexVector(ComplexVector vector)
        {
            _vector = vector.Vector;
        }

        public override string ToString()
        {
            return _vector.ToString();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Hands the backing array to code in this assembly. The operators read their operands
        /// through it, and the implicit Complex[] conversion returns it.
        /// </summary>
        internal Complex[] Vector => _vector;

        /// <summary>
        /// Copies the real parts into a new array of Length entries, so changing the result leaves
        /// the vector untouched; Imag below does the same for the imaginary parts.
        /// </summary>
        public double[] Real()
        {
            var res = new double[this.Length];
            for (var i = 0; i < res.Length; i++)
            {
                res[i] = _vector[i].Real;
            }
            return res;
        }

        public double[] Imag()
        {
            var res = new double[this.Length];
            for (var i = 0; i < res.Length; i++)
            {
                res[i] = _vector[i].Imag;
            }
            return res;
        }

        #endregion

        #region Properties

        /// <summary>
        /// GetLength(0) equals the element count because the backing array is one-dimensional.
        /// </summary>
        public int Length => _vector.GetLength(0);

        public Complex this[int index]
        {
            get { return _vector[index]; }
            set { _vector[index] = value; }
        }

        public int Rank => 1;

        #endregion

        #region Functions

        /// <summary>
        /// Copies the half-open range [start, stop) into a new vector of stop - start elements;
        /// e.g. start 1 and stop 4 on a length-6 vector give elements 1, 2 and 3. Indices outside
        /// the vector throw from the indexer, and a stop below start fails when the array of
        /// negative size is allocated.
        /// </summary>
        public ComplexVector SubVector(int start, int stop)
        {
            var v = new ComplexVector(stop - start);
            for (var i = start; i < stop; i++)
            {
                v[i - start] = this[i];
            }
            return v;
        }

        #endregion

        #region Operators

        /// <summary>
        /// Wraps the array through the Complex[] constructor, without a copy.
        /// </summary>
        public static implicit operator ComplexVector(Complex[] data)
        {
            return new ComplexVector(data);
        }

        /// <summary>
        /// Returns the backing array itself, so edits to the result change the vector.
        /// </summary>
        public static implicit operator Complex[](ComplexVector vector)
        {
            return vector.Vector;
        }

        // equals
        public static bool operator ==(ComplexVector vector1, ComplexVector vector2)
        {
            // A length mismatch throws ArgumentException instead of returning false. Otherwise the
            // elements are compared with Complex's != and the loop stops at the first difference.
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            for (var i = 0; i < vector1.Length; i++)
            {
                if (v1[i] != v2[i])
                    return false;
            }
            return true;
        }

        // not equals
        public static bool operator !=(ComplexVector vector1, ComplexVector vector2)
        {
            // Mirrors ==, including the exception for unequal lengths, and returns true at the
            // first element that differs.
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            for (var i = 0; i < vector1.Length; i++)
            {
                if (v1[i] != v2[i])
                    return true;
            }
            return false;
        }

        // add
        public static ComplexVector operator +(ComplexVector vector1, ComplexVector vector2)
        {
            // Each output element is the sum of the two elements at the same index, written into a
            // new vector so neither operand changes.
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] + v2[i];
            }
            return v;
        }

        /// <summary>
        /// Adds the same Complex value to every element of a new vector; a single vector needs no
        /// length check.
        /// </summary>
        public static ComplexVector operator +(ComplexVector vector, Complex val)
        {
            var v1 = vector.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] + val;
            }
            return v;
        }

        public static ComplexVector operator +(Complex val, ComplexVector vector)
        {
            return vector + val;
        }

        public static ComplexVector operator +(ComplexVector vector, double val)
        {
            var v1 = vector.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] + val;
            }
            return v;
        }

        public static ComplexVector operator +(double val, ComplexVector vector)
        {
            return vector + val;
        }

        // subtract
        public static ComplexVector operator -(ComplexVector vector1, ComplexVector vector2)
        {
            // Subtracts in operand order: the result holds vector1[i] - vector2[i].
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] - v2[i];
            }
            return v;
        }

        public static ComplexVector operator -(ComplexVector vector, Complex val)
        {
            var v1 = vector.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] - val;
            }
            return v;
        }

        /// <summary>
        /// Computes val - vector[i] as the negated vector plus val; e.g. val 5 with [1, 2] gives
        /// [-1, -2] + 5 = [4, 3].
        /// </summary>
        public static ComplexVector operator -(Complex val, ComplexVector vector)
        {
            return -vector + val;
        }

        public static ComplexVector operator -(ComplexVector vector, double val)
        {
            var v1 = vector.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] - val;
            }
            return v;
        }

        public static ComplexVector operator -(double val, ComplexVector vector)
        {
            return -vector + val;
        }

        // unary minus
        public static ComplexVector operator -(ComplexVector vector)
        {
            // Negates each element into a new vector; the scalar-minus-vector overloads depend on
            // this.
            var v1 = vector.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = -v1[i];
            }
            return v;
        }

        // multiply
        public static ComplexVector operator *(ComplexVector vector1, ComplexVector vector2)
        {
            // Element-wise product, not a dot product: [a, b] * [c, d] gives [a*c, b*d].
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] * v2[i];
            }
            return v;
        }

        public static ComplexVector operator *(ComplexVector vector, double val)
        {
            var v1 = vector.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] * val;
            }
            return v;
        }

        public static ComplexVector operator *(double val, ComplexVector vector)
        {
            return vector * val;
        }

        // divide

        public static ComplexVector operator /(ComplexVector vector1, ComplexVector vector2)
        {
            // Element-wise quotient vector1[i] / vector2[i]; the outcome for a zero divisor is
            // whatever Complex's / operator produces.
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] / v2[i];
            }
            return v;
        }

        public static ComplexVector operator /(ComplexVector vector, double val)
        {
            var v1 = vector.Vector;
            var v = new ComplexVector(v1.Length);
            for (var i = 0; i < v1.Length; i++)
            {
                v[i] = v1[i] / val;
            }
            return v;
        }

        /// <summary>
        /// Computes val / vector[i] directly instead of forwarding, because the operand order
        /// matters for division. Results go straight into the new vector's backing array.
        /// </summary>
        public static ComplexVector operator /(double val, ComplexVector vector)
        {
            var v = new ComplexVector(vector.Length);
            var v1 = vector.Vector;
            var v2 = v.Vector;

            for (var i = 0; i < vector.Length; i++)
                v2[i] = val / v1[i];
            return v;
        }

        // power
        public static ComplexVector operator ^(ComplexVector vector1, ComplexVector vector2)
        {
            // Pairs elements by index and applies Complex's ^ operator, writing into the result's
            // backing array after the length check.
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");
            var len = vector1.Length;
            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            var v = new ComplexVector(v1.Length);
            var arr = v.Vector;
            for (var i = 0; i < len; i++)
                arr[i] = v1[i] ^ v2[i];
            return v;
        }

        public static ComplexVector operator ^(ComplexVector vector, Complex val)
        {
            var v = new ComplexVector(vector.Length);
            var v1 = vector.Vector;
            var v2 = v.Vector;

            for (var i = 0; i < vector.Length; i++)
                v2[i] = v1[i] ^ val;
            return v;
        }

        public static ComplexVector operator ^(ComplexVector vector, double val)
        {
            var v = new ComplexVector(vector.Length);
            var v1 = vector.Vector;
            var v2 = v.Vector;

            for (var i = 0; i < vector.Length; i++)
                v2[i] = v1[i] ^ val;
            return v;
        }

        public static ComplexVector operator ^(Complex val, ComplexVector vector)
        {
            var v = new ComplexVector(vector.Length);
            var v1 = vector.Vector;
            var v2 = v.Vector;

            for (var i = 0; i < vector.Length; i++)
                v2[i] = val ^ v1[i];
            return v;
        }

        /// <summary>
        /// The double is wrapped as a Complex on each pass so that Complex's ^ operator can take it
        /// as the left operand.
        /// </summary>
        public static ComplexVector operator ^(double val, ComplexVector vector)
        {
            var v = new ComplexVector(vector.Length);
            var v1 = vector.Vector;
            var v2 = v.Vector;

            for (var i = 0; i < vector.Length; i++)
                v2[i] = new Complex(val) ^ v1[i];
            return v;
        }

        /// <summary>
        /// Applies Complex's unary ! to each element of a new vector and leaves the operand as it
        /// is.
        /// </summary>
        public static ComplexVector operator !(ComplexVector vector)
        {
            var vector1 = new ComplexVector(vector.Length);
            for (var i = 0; i < vector.Length; i++)
            {
                vector1[i] = !vector[i];
            }
            return vector1;
        }

        /// <summary>
        /// Element i moves to position Length - 1 - i, so [a, b, c] becomes [c, b, a]. An empty
        /// vector gives an empty result because the loop never runs.
        /// </summary>
        public static ComplexVector Flip(ComplexVector vector)
        {
            var res = new ComplexVector(vector.Length);
            var end = vector.Length - 1;
            for (var i = 0; i < vector.Length; i++)
            {
                res[end - i] = vector[i];
            }
            return res;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies the backing array with Array.Clone and wraps the copy, so writing an element
        /// through one vector does not reach the other.
        /// </summary>
        public object Clone()
        {
            return new ComplexVector((Complex[])_vector.Clone());
        }

        #endregion

        #region ICollection Members

        public bool IsSynchronized => _vector.IsSynchronized;

        /// <summary>
        /// Explicit ICollection.Count; through the class itself, callers use Length.
        /// </summary>
        int ICollection.Count => _vector.Length;

        /// <summary>
        /// Delegates to Array.CopyTo, which does its own checks on the target's type and on the
        /// space after index.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            _vector.CopyTo(array, index);
        }

        public object SyncRoot => _vector.SyncRoot;

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _vector.GetEnumerator();
        }

        #endregion

        #region Equals Overloads

        /// <summary>
        /// Compares lengths and elements through StructuralEqualityComparer, which calls each
        /// element's Equals. Unlike ==, a length mismatch gives false instead of an exception.
        /// </summary>
        public bool Equals(ComplexVector obj)
        {
            // if parameter is null return false.
            if ((object)obj == null)
            {
                return false;
            }

            // same instance
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // check if internal arrays are equal
            return StructuralComparisons.StructuralEqualityComparer.Equals(obj._vector, _vector);
        }

        /// <summary>
        /// Demands the exact runtime type ComplexVector, so an instance of a derived type never
        /// compares equal here.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // if parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // same instance
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // check type
            if (obj.GetType() != typeof(ComplexVector))
            {
                return false;
            }
            return Equals((ComplexVector)obj);
        }

        /// <summary>
        /// Gets the hashcode.
        /// </summary>
        /// <returns>A hashcode for the vector.</returns>
        public override int GetHashCode()
        {
            // If no data, just return 0
            return _vector == null ? 0 : StructuralComparisons.StructuralEqualityComparer.GetHashCode(_vector);
        }
        #endregion
    }
}
