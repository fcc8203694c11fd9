/*
 * Wraps a double[] with element-wise arithmetic, sorting, slicing, reversal, joining and
 * structural equality, and can stand in for double[] and float[] through conversions. The double[]
 * constructor, the copy constructor and both double[] conversions share the caller's array instead
 * of copying it. Addition, subtraction, multiplication and division pass the arrays to
 * SignalProcessingIpp.Operator and wrap the array it returns, while ^ and % walk pinned arrays
 * with pointers in managed code. Operators taking two vectors throw ArgumentException when the
 * lengths differ, whereas equality treats null and unequal lengths as plain inequality.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.SignalProcessing
{
    [Serializable]
    public partial class DoubleVector : ICloneable, ICollection, IEnumerable<double>
    {
        #region Declarations

        /// <summary>
        /// Backing array. readonly fixes the reference, but Vector and the implicit double[]
        /// conversion hand it out, so its elements can change from outside.
        /// </summary>
        private readonly double[] _vector;

        #endregion

        #region Constructor

        public DoubleVector()
        {
            _vector = new double[0];
        }

        public DoubleVector(int size)
        {
            _vector = new double[size];
        }

        /// <summary>
        /// Fills every element with val through SignalProcessingIpp.Operator.Set; a size of 0 skips
        /// the call and leaves an empty array.
        /// </summary>
        public DoubleVector(int size, double val)
        {
            _vector = new double[size];
            if (size > 0)
            {
                SignalProcessingIpp.Operator.Set(val, ref _vector);
            }
        }

        /// <summary>
        /// Wraps data without copying it, so the vector and the caller see the same elements.
        /// </summary>
        public DoubleVector(double[] data)
        {
            _vector = data;
        }

        /// <summary>
        /// Takes its elements from SignalProcessingIpp.Conversion.Convert applied to the float
        /// data.
        /// </summary>
        public DoubleVector(float[] data)
        {
            _vector = SignalProcessingIpp.Conversion.Convert(data);
        }

        /// <summary>
        /// Shares the other vector's array, so a write through either instance shows in both; Clone
        /// gives an independent copy.
        /// </summary>
        public DoubleVector(DoubleVector vector)
        {
            _vector = vector.Vector;
        }

        public override string ToString()
        {
            return _vector.ToString();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Returns the backing array itself, not a copy.
        /// </summary>
        public double[] Vector => _vector;

        public int Length => _vector.Length;

        public double this[int index]
        {
            get { return _vector[index]; }
            set { _vector[index] = value; }

        }

        public int Rank => 1;
        #endregion
        #region Functions

        /// <summary>
        /// Sorts in place in ascending order with Array.Sort; an empty vector returns before the
        /// call.
        /// </summary>
        public void Sort()
        {
            if (this._vector.Length == 0)
                return;
            Array.Sort(_vector);
        }

        /// <summary>
        /// Copies elements start through stop - 1 by bytes, eight per double: start 2 and stop 5
        /// copy 24 bytes from byte offset 16, giving elements 2, 3 and 4. A range that runs past
        /// the source makes BlockCopy throw.
        /// </summary>
        public DoubleVector SubVector(int start, int stop)
        {
            var v = new DoubleVector(stop - start);
            Buffer.BlockCopy(_vector, start * 8, v.Vector, 0, v.Length * 8);
            return v;
        }

        #endregion
        #region Operators

        public static implicit operator DoubleVector(double[] data)
        {
            return new DoubleVector(data);
        }

        public static implicit operator double[](DoubleVector vector)
        {
            return vector.Vector;
        }

        /// <summary>
        /// Goes through the float[] constructor, so a float[] can be passed wherever a DoubleVector
        /// is expected.
        /// </summary>
        public static implicit operator DoubleVector(float[] data)
        {
            return new DoubleVector(data);
        }

        /// <summary>
        /// Explicit because it builds a new float[] through SignalProcessingIpp.Conversion.Convert,
        /// and narrowing a double to float can lose precision.
        /// </summary>
        public static explicit operator float[](DoubleVector vector)
        {
            return SignalProcessingIpp.Conversion.Convert(vector.Vector);
        }


        /// <summary>
        /// Equal when both are null or Equals(DoubleVector) holds.
        /// </summary>
        public static bool operator ==(DoubleVector vector1, DoubleVector vector2)
        {
            // A null left side gives false without calling Equals, and a null right side reaches
            // Equals(DoubleVector), which returns false.
            return ReferenceEquals(vector1, vector2) || ((object)vector1 != null && vector1.Equals(vector2));
        }

        public static bool operator !=(DoubleVector vector1, DoubleVector vector2)
        {
            // Defined as the negation of ==, so it has the same null handling.
            return !(vector1 == vector2);
        }

        /// <summary>
        /// After the length check, the arrays go to SignalProcessingIpp.Operator.Add and the array
        /// it returns becomes the new vector.
        /// </summary>
        public static DoubleVector operator +(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            return new DoubleVector(SignalProcessingIpp.Operator.Add(v1, v2));
        }

        /// <summary>
        /// A single vector needs no length check; the scalar and the array go to Add, and its
        /// result is wrapped.
        /// </summary>
        public static DoubleVector operator +(DoubleVector vector, double val)
        {
            var v1 = vector.Vector;
            return new DoubleVector(SignalProcessingIpp.Operator.Add(val, v1));

        }

        public static DoubleVector operator +(double val, DoubleVector vector)
        {
            return vector + val;
        }


        // subtract
        public static DoubleVector operator -(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            // The operands reach Subtract as (v2, v1), and the argument order defined by
            // SignalProcessingIpp.Operator.Subtract decides which one is subtracted from which;
            // the same applies to Divide below.
            return new DoubleVector(SignalProcessingIpp.Operator.Subtract(v2, v1));
        }

        public static DoubleVector operator -(DoubleVector vector, double val)
        {
            var v1 = vector.Vector;
            return new DoubleVector(SignalProcessingIpp.Operator.Subtract(val, v1));
        }

        public static DoubleVector operator -(double val, DoubleVector vector)
        {
            // Built as the negated vector plus val, giving val - vector[i] for each element; e.g.
            // 10 - [1, 4] gives [9, 6].
            return -vector + val;
        }

        // unary minus
        public static DoubleVector operator -(DoubleVector vector)
        {
            // The backing array is cloned before Multiply(-1, ...), so the call works on a
            // separate array and cannot alter the operand's elements.
            return new DoubleVector(SignalProcessingIpp.Operator.Multiply(-1, (double[]) vector.Vector.Clone()));
        }

        // multiply
        public static DoubleVector operator *(DoubleVector vector1, DoubleVector vector2)
        {
            // Element-wise product after the length check, not a dot product.
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            return new DoubleVector(SignalProcessingIpp.Operator.Multiply(v1, v2));
        }

        public static DoubleVector operator *(DoubleVector vector, double val)
        {

            var v1 = vector.Vector;
            return new DoubleVector(SignalProcessingIpp.Operator.Multiply(val, v1));
        }

        public static DoubleVector operator *(double val, DoubleVector vector)
        {
            return vector * val;
        }

        // divide

        public static DoubleVector operator /(DoubleVector vector1, DoubleVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("DataLengthDoesNotMatchException");

            var v1 = vector1.Vector;
            var v2 = vector2.Vector;
            return new DoubleVector(SignalProcessingIpp.Operator.Divide(v2, v1));
        }

        public static DoubleVector operator /(DoubleVector vector, double val)
        {
            var v1 = vector.Vector;
            return new DoubleVector(SignalProcessingIpp.Operator.Divide(val, v1));
        }
        /// <summary>
        /// Element i moves to position Length - 1 - i, so [1, 2, 3] becomes [3, 2, 1]; an empty
        /// vector gives an empty result.
        /// </summary>
        public static DoubleVector Flip(DoubleVector vector)
        {
            var res = new DoubleVector(vector.Length);
            var end = vector.Length - 1;
            for (var i = 0; i < vector.Length; i++)
            {
                res[end - i] = vector[i];
            }
            return res;
        }

        /// <summary>
        /// Copies vector1 to the start and vector2 directly after it, e.g. [1, 2] and [3] give [1,
        /// 2, 3]; an empty side adds nothing.
        /// </summary>
        public static DoubleVector Join(DoubleVector vector1, DoubleVector vector2)
        {
            var v = new DoubleVector(vector1.Length + vector2.Length);
            vector1.CopyTo(v.Vector, 0);
            vector2.CopyTo(v.Vector, vector1.Length);
            return v;
        }

        public static bool IsNullOrEmpty(DoubleVector vector)
        {
            // The object cast tests the reference directly instead of going through the overloaded
            // ==.
            return (object)vector == null || vector.Length == 0;
        }


        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Array.Clone copies the doubles, so the clone and the original no longer share
            // elements.
            return new DoubleVector((double[]) _vector.Clone());
        }

        #endregion

        #region ICollection Members

        public bool IsSynchronized => _vector.IsSynchronized;

        int ICollection.Count => _vector.Length;

        public void CopyTo(Array array, int index)
        {
            _vector.CopyTo(array, index);
        }

        public object SyncRoot => _vector.SyncRoot;

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // The non-generic enumerator yields each double boxed as object; the
            // IEnumerable<double> form at the end of the class yields them typed.
            return _vector.GetEnumerator();
        }

        #endregion

        // ^ (power) and % (remainder), joined from the copy of this class.
        public static unsafe DoubleVector operator ^(DoubleVector vector1, DoubleVector vector2)
        {
            // The length check lets one end pointer, p4, bound all three pinned arrays. Each pass
            // writes Math.Pow(vector1[i], vector2[i]), e.g. [2, 3] ^ [3, 2] gives [8, 9]; a
            // negative base with a fractional exponent yields NaN.
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Double[] vect1 = vector1.Vector;
            Double[] vect2 = vector2.Vector;

            DoubleVector vect = new DoubleVector(vect1.Length);
            Double[] vect3 = vect.Vector;
            // fixed on an empty array gives a null pointer; the start and end pointers are then
            // equal, so the loop body never runs.
            fixed (Double* pArray1 = vect1, pArray2 = vect2, pArray3 = vect3)
            {
                Double* p1 = pArray1;
                Double* p2 = pArray2;
                Double* p3 = pArray3;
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
        /// Raises each element to val. Here p1 is the end marker and p2 the read cursor.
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
        /// Raises val to each element, e.g. 2 ^ [1, 3] gives [2, 8].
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
        /// Uses C# floating-point %, whose result takes the sign of the dividend: 5.5 % 2 is 1.5
        /// and -5.5 % 2 is -1.5, while a zero divisor yields NaN.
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
        /// Each result is value % vector[i], with value as the dividend.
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
        /// Each result is vector[i] % value, with the element as the dividend.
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

        #region Equals Overloads
        /// <summary>
        /// Compares lengths and elements with StructuralEqualityComparer, which calls double.Equals
        /// on each element, so NaN matches NaN here even though NaN == NaN is false for plain
        /// doubles.
        /// </summary>
        public bool Equals(DoubleVector obj)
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
        /// Demands the exact runtime type DoubleVector, so an instance of a derived type never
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
            if (obj.GetType() != typeof(DoubleVector))
            {
                return false;
            }
            return Equals((DoubleVector)obj);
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

        /// <summary>
        /// Goes through the array's IEnumerable&lt;double&gt; implementation, so a loop over this
        /// interface gets doubles without boxing.
        /// </summary>
        IEnumerator<double> IEnumerable<double>.GetEnumerator()
        {
            return ((IEnumerable<double>) _vector).GetEnumerator();
        }
    }
}
