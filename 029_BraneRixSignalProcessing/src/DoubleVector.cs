/*
 * Wraps a double array as a one-dimensional vector with element-wise arithmetic, conversions to
 * and from arrays, and collection and equality support. Several constructors and the implicit
 * Double[] conversion adopt the given array without copying, so the vector and its caller share
 * storage; Clone is the way to get an independent copy. Addition, subtraction, multiplication and
 * division by a scalar hand the arrays to the Operator helper, while scalar-over-vector division,
 * ^ (power) and % walk pinned arrays with pointers. Every vector-with-vector operator first checks
 * that both lengths match and throws ArgumentException otherwise. Equals and GetHashCode compare
 * contents element by element, not by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing
{
    [Serializable]
    public partial class DoubleVector : ICloneable, ICollection, IEnumerable<Double>
    {
        #region Fields

        /// <summary>
        /// Backing storage for every member; readonly fixes which array this instance wraps, but
        /// its elements stay writable through the indexer, Sort and whoever else holds the array.
        /// </summary>
        private readonly Double[] _vector;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an empty double vector, but only for serialization reasons!
        /// </summary>
        public DoubleVector()
        {
            // A zero-length array, not null, so Length, enumeration and the operators work on a
            // default-constructed vector without null checks.
            _vector = new double[0];
        }

        /// <summary>
        /// Create an instance of the DoubleVector class, with the desired size.
        /// </summary>
        /// <param name="size"></param>
        public DoubleVector(Int32 size)
        {
            _vector = new Double[size];
        }

        /// <summary>
        /// Create an instance of the DoubleVector class, with the desired size
        /// and all values set to the given value.
        /// </summary>
        /// <param name="size"></param>
        /// <param name="val"></param>
        public DoubleVector(Int32 size, Double val)
        {
            _vector = new Double[size];
            // The fill call is skipped for size zero, leaving the empty array as it is; the field
            // may be passed by ref here because it is still inside the constructor.
            if (size > 0)
                Operator.Set(val, ref _vector);
        }

        /// <summary>
        /// Create an instance of the DoubleVector class, with the specified
        /// value array. This value array is used as is, no copying is done
        /// during construction.
        /// </summary>
        /// <param name="data"></param>
        public DoubleVector(Double[] data)
        {
            // The caller's array becomes the storage, so later writes through either reference are
            // seen by both; a null array here makes Length and the indexer throw
            // NullReferenceException.
            _vector = data;
        }

        /// <summary>
        /// Create an instance of the DoubleVector class, based on the specified
        /// single precision float vector (values are converted).
        /// </summary>
        /// <param name="data"></param>
        public DoubleVector(Single[] data)
        {
            // Storage is whatever array the conversion helper returns, so the vector does not
            // share the caller's Single array.
            _vector = Conversion.Convert(data);
        }

        /// <summary>
        /// Create an instance of the DoubleVector class, based on the values of the
        /// DoubleVector given as a parameter. The internal array of the given
        /// vector is shared, no copying is done.
        /// </summary>
        /// <param name="vector"></param>
        public DoubleVector(DoubleVector vector)
        {
            // Shares the other vector's array rather than copying it, so both instances see each
            // other's writes; use Clone for a separate copy.
            _vector = vector.Vector;
        }
        #endregion

        #region Eventhandled

        /// <summary>
        /// Generates a string containing the curent instance of the class
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Array.ToString gives only the type name, not the element values.
            return _vector.ToString();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the internal array that holds the values of the current
        /// instance of the class
        /// </summary>
        /// <value></value>
        public Double[] Vector
        {
            // Exposes the live array, not a copy, which lets the operators and callers read and
            // write elements directly.
            get { return _vector; }
        }

        /// <summary>
        /// Returns the dimension (length) of the current instance of the class
        /// </summary>
        /// <value></value>
        public Int32 Length
        {
            get { return _vector.Length; }
        }

        /// <summary>
        /// Indexer to retrieve the element at the specified index
        /// </summary>
        /// <value></value>
        public Double this[Int32 index]
        {
            get { return _vector[index]; }
            // Writes go straight into the shared array, so any other vector or array holding the
            // same storage sees the change at once.
            set { _vector[index] = value; }
        }

        /// <summary>
        /// Returns the dimension on which vector operations are performed
        /// 
        /// This is a DoubleVector so the result = 1
        /// </summary>
        /// <value></value>
        public Int32 Rank
        {
            get { return 1; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sort the current vector in ascending order
        /// </summary>
        public void Sort()
        {
            // Sorts in place in ascending order, so the change is visible through every reference
            // to the shared array; the empty case skips the call.
            if (_vector.Length > 0)
                System.Array.Sort(_vector);
        }

        /// <summary>
        /// Create a new DoubleVector, consisting of the content starting at the
        /// _start_ index and ending at the _stop_ index
        /// </summary>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        public DoubleVector SubVector(Int32 start, Int32 stop)
        {
            // The range is half-open, stop excluded, so the result has stop - start elements; stop
            // less than start gives a negative size, which makes the array allocation throw.
            DoubleVector dvect = new DoubleVector(stop - start);
            // Buffer.BlockCopy counts in bytes, hence the factor of 8 per double; for start 2 and
            // stop 5 it copies bytes 16 to 39, which are elements 2, 3 and 4, and out-of-range
            // positions make it throw ArgumentException.
            Buffer.BlockCopy(_vector, start * 8, dvect.Vector, 0, dvect.Length * 8);
            return dvect;
        }

        #endregion

        #region Operations

        #region Defined Operators

        /// <summary>
        /// Implicit wrapping goes through the no-copy constructor, so an array passed where a
        /// DoubleVector is expected stays shared with the new vector.
        /// </summary>
        public static implicit operator DoubleVector(Double[] data)
        {
            return new DoubleVector(data);
        }

        public static implicit operator Double[](DoubleVector vector)
        {
            return vector.Vector;
        }

        public static implicit operator DoubleVector(Single[] data)
        {
            return new DoubleVector(data);
        }

        /// <summary>
        /// Explicit because it builds a new Single array through the conversion helper and can lose
        /// precision, unlike the implicit Double[] conversion, which just returns the backing
        /// array.
        /// </summary>
        public static explicit operator Single[](DoubleVector vector)
        {
            return Conversion.Convert(vector.Vector);
        }

        public static Boolean operator !=(DoubleVector vector1, DoubleVector vector2)
        {
            return !(vector1 == vector2);
        }

        public static DoubleVector operator +(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");
            Double[] vect1 = vector1.Vector;
            Double[] vect2 = vector2.Vector;
            
            // The length check above is the only size guard before both arrays reach the helper,
            // and the helper's returned array is wrapped as is.
            return new DoubleVector(Operator.Add(vect1, vect2));
        }

        public static DoubleVector operator +(DoubleVector vector, Double val)
        {
            Double[] vect1 = vector.Vector;
            
            return new DoubleVector(Operator.Add(val, vect1));
        }

        public static DoubleVector operator +(Double val, DoubleVector vector)
        {
            return vector + val;
        }

        public static DoubleVector operator -(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");
            Double[] vect1 = vector1.Vector;
            Double[] vect2 = vector2.Vector;

            return new DoubleVector(Operator.Subtract(vect2, vect1));
        }

        public static DoubleVector operator -(DoubleVector vector, Double val)
        {
            Double[] vect1 = vector.Vector;
            return new DoubleVector(Operator.Subtract(val, vect1));
        }

        public static DoubleVector operator -(Double val, DoubleVector vector)
        {
            return -vector + val;
        }

        public static DoubleVector operator -(DoubleVector vector)
        {
            // Cloning first means the input's own array is never the one handed to Multiply, and
            // the product by -1 is wrapped in a new vector.
            return new DoubleVector(Operator.Multiply(-1, (Double[])vector.Vector.Clone()));
        }

        public static DoubleVector operator *(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Double[] vect1 = vector1.Vector;
            Double[] vect2 = vector2.Vector;
            return new DoubleVector(Operator.Multiply(vect1, vect2));
        }

        public static DoubleVector operator *(DoubleVector vector, Double val)
        {
            Double[] vect1 = vector.Vector;
            return new DoubleVector(Operator.Multiply(val, vect1));
        }

        public static DoubleVector operator *(Double val, DoubleVector vector)
        {
            return vector * val;
        }

        /// <summary>
        /// Divide two vectors in the element by element mode
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public static DoubleVector operator /(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");
            Double[] vect1 = vector1.Vector;
            Double[] vect2 = vector2.Vector;

            return new DoubleVector(Operator.Divide(vect2, vect1));
        }

        /// <summary>
        /// Divide a vector by a constant
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static DoubleVector operator /(DoubleVector vector, Double val)
        {
            Double[] vect1 = vector.Vector;
            return new DoubleVector(Operator.Divide(val, vect1));
        }

        /// <summary>
        /// Divide the scalar by all elements of a vector
        /// </summary>
        /// <param name="val"></param>
        /// <param name="vector"></param>
        /// <returns></returns>
        public static unsafe DoubleVector operator /(Double val, DoubleVector vector)
        {
            // The result has the same length as the input, and each element becomes val divided by
            // the input element, so a zero element yields an infinity or NaN rather than an
            // exception.
            DoubleVector newVector = new DoubleVector(vector.Length);
            Double[] vect1 = vector.Vector;
            Double[] vect2 = newVector.Vector;
            fixed (Double* pArray1 = vect1, pArray2 = vect2)
            {
                // End pointer one past the last input element; the loop runs until the read
                // pointer reaches it, and for an empty array both pointers are null and the loop
                // does not run.
                Double* p1 = pArray1 + vect1.Length;
                Double* p2 = pArray1;
                Double* p3 = pArray2;
                // Input and output advance together, so output slot k always receives val /
                // input[k]; for val 6 and input {2, 3} the result is {3, 2}.
                while (p2 != p1)
                {
                    *p3 = val / (*p2);
                    p2++;
                    p3++;
                }
            }
            return newVector;
        }

        /// <summary>
        /// ^ means exponentiation here, not exclusive-or: each result element is Math.Pow of the
        /// matching elements, so {2, 3} ^ {3, 2} gives {8, 9}.
        /// </summary>
        public static unsafe DoubleVector operator ^(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Double[] vect1 = vector1.Vector;
            Double[] vect2 = vector2.Vector;

            DoubleVector vect = new DoubleVector(vect1.Length);
            Double[] vect3 = vect.Vector;
            fixed (Double* pArray1 = vect1, pArray2 = vect2, pArray3 = vect3)
            {
                Double* p1 = pArray1;
                Double* p2 = pArray2;
                Double* p3 = pArray3;
                // Only the first array's end is tracked, which is enough because the length check
                // above guarantees all three arrays are the same size.
                Double* p4 = pArray1 + vect1.Length;
                while (p1 != p4)
                {
                    *p3 = Math.Pow(*p1, *p2);
                    p3++;
                    p1++;
                    p2++;
                }
            }
            return vect;
        }

        /// <summary>
        /// Raises each element to the same exponent; for {4, 9} ^ 0.5 the result is {2, 3}, and a
        /// negative base with a fractional exponent gives NaN from Math.Pow.
        /// </summary>
        public static unsafe DoubleVector operator ^(DoubleVector vector, Double val)
        {
            DoubleVector vect = new DoubleVector(vector.Length);
            Double[] vect1 = vector.Vector;
            Double[] vect2 = vect.Vector;
            fixed (Double* pArray1 = vect1, pArray2 = vect2)
            {
                Double* p1 = pArray1 + vect1.Length;
                Double* p2 = pArray1;
                Double* p3 = pArray2;
                while (p2 != p1)
                {
                    *p3 = Math.Pow(*p2, val);
                    p3++;
                    p2++;
                }
            }
            return vect;
        }

        /// <summary>
        /// The scalar is the base and each element the exponent, so 2 ^ {1, 3} gives {2, 8}.
        /// </summary>
        public static unsafe DoubleVector operator ^(Double val, DoubleVector vector)
        {
            DoubleVector vect = new DoubleVector(vector.Length);
            Double[] vect1 = vector.Vector;
            Double[] vect2 = vect.Vector;
            fixed (Double* pArray1 = vect1, pArray2 = vect2)
            {
                Double* p1 = pArray1 + vect1.Length;
                Double* p2 = pArray1;
                Double* p3 = pArray2;
                while (p2 != p1)
                {
                    *p3 = Math.Pow(val, *p2);
                    p3++;
                    p2++;
                }
            }
            return vect;
        }

        /// <summary>
        /// Element-wise remainder with the C# double % rule: the sign follows the dividend and a
        /// zero divisor gives NaN, so {-7, 7} % {3, 0} gives {-1, NaN}.
        /// </summary>
        public static unsafe DoubleVector operator %(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Double[] vect1 = vector1.Vector;
            Double[] vect2 = vector2.Vector;

            DoubleVector vect = new DoubleVector(vect1.Length);
            Double[] vect3 = vect.Vector;
            fixed (Double* pArray1 = vect1, pArray2 = vect2, pArray3 = vect3)
            {
                Double* p1 = pArray1;
                Double* p2 = pArray2;
                Double* p3 = pArray3;
                Double* p4 = pArray1 + vect1.Length;
                while (p1 != p4)
                {
                    *p3 = *p1 % *p2;
                    p3++;
                    p1++;
                    p2++;
                }
            }
            return vect;
        }

        /// <summary>
        /// The scalar is the dividend for every element, so 10 % {3, 4} gives {1, 2}.
        /// </summary>
        public static unsafe DoubleVector operator %(Double value, DoubleVector vector)
        {
            DoubleVector vect = new DoubleVector(vector.Length);
            Double[] vect1 = vector.Vector;
            Double[] vect2 = vect.Vector;
            fixed (Double* pArray1 = vect1, pArray2 = vect2)
            {
                Double* p1 = pArray1 + vect1.Length;
                Double* p2 = pArray1;
                Double* p3 = pArray2;
                while (p2 != p1)
                {
                    *p3 = value % *p2;
                    p3++;
                    p2++;
                }
            }
            return vect;
        }

        /// <summary>
        /// Each element is the dividend and the scalar the divisor, so {10, 11} % 4 gives {2, 3}; a
        /// divisor of zero fills the result with NaN.
        /// </summary>
        public static unsafe DoubleVector operator %(DoubleVector vector, Double value)
        {
            DoubleVector vect = new DoubleVector(vector.Length);
            Double[] vect1 = vector.Vector;
            Double[] vect2 = vect.Vector;
            fixed (Double* pArray1 = vect1, pArray2 = vect2)
            {
                Double* p1 = pArray1 + vect1.Length;
                Double* p2 = pArray1;
                Double* p3 = pArray2;
                while (p2 != p1)
                {
                    *p3 = *p2 % value;
                    p3++;
                    p2++;
                }
            }
            return vect;
        }

        /// <summary>
        /// Flip the vector
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public static DoubleVector Flip(DoubleVector vector)
        {
            DoubleVector vect = new DoubleVector(vector.Length);
            // Index of the last slot; element i lands at l - i, so for length 4 index 0 goes to 3
            // and index 3 to 0, and an empty vector skips the loop.
            int l = vector.Length - 1;
            for (int i = 0; i < vector.Length; i++)
            {
                vect[l - i] = vector[i];
            }
            return vect;
        }

        /// <summary>
        /// Join 2 vectors
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public static DoubleVector Join(DoubleVector vector1, DoubleVector vector2)
        {
            // The result holds every element of both inputs in order; with lengths 3 and 2 it has
            // 5 slots and the second vector starts at index 3.
            int l = vector1.Length + vector2.Length;
            DoubleVector vect = new DoubleVector(l);
            // CopyTo copies from the backing arrays, so the joined vector shares storage with
            // neither input.
            vector1.CopyTo(vect.Vector, 0);
            vector2.CopyTo(vect.Vector, vector1.Length);
            return vect;
        }
        /// <summary>
        /// Helper!
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(DoubleVector vector)
        {
            // The cast to object makes this a plain reference test instead of a call to the
            // class's own == operator.
            return ((object)vector == null || vector.Length == 0);
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Copies the backing array, so the clone and the original can be changed
            // independently, unlike the constructor that takes a DoubleVector.
            return new DoubleVector((Double[]) _vector.Clone());
        }

        #endregion

        #region ICollection Members

        public bool IsSynchronized
        {
            get { return _vector.IsSynchronized; }
        }

        int ICollection.Count
        {
            get { return _vector.Length; }
        }

        public void CopyTo(Array array, int index)
        {
            _vector.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return _vector.SyncRoot; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _vector.GetEnumerator();
        }
        #endregion

        #region IEquatable

        public bool Equals(DoubleVector obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The structural comparer checks length and then each element in turn, so two vectors
            // over different arrays with the same values are equal.
            return StructuralComparisons.StructuralEqualityComparer.Equals(obj._vector, _vector);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so an instance of a derived type is never equal to
            // a plain DoubleVector even with the same values.
            if (obj.GetType() != typeof (DoubleVector))
            {
                return false;
            }
            return Equals((DoubleVector) obj);
        }

        public override int GetHashCode()
        {
            if (_vector == null)
            {
                return 0;
            }
            // The hash is computed from the current contents, so changing an element through the
            // indexer or Sort changes the hash; a vector should not be modified while it is a key
            // in a hashed collection.
            return StructuralComparisons.StructuralEqualityComparer.GetHashCode(_vector);
        }
        #endregion
        #endregion

        #region IEnumerable<double> Members

        IEnumerator<double> IEnumerable<double>.GetEnumerator()
        {
            // The array is cast to IEnumerable<double> so generic enumeration yields doubles
            // directly, while the public GetEnumerator serves the non-generic interface.
            return ((IEnumerable<double>) _vector).GetEnumerator();
        }

        #endregion
    }
}
