using System;
using System.Collections;

namespace BraneRix.SignalProcessing
{
    /// <summary>
    /// Wraps a Complex array. Some constructors copy their input and others keep the caller's
    /// array, so writes through the indexer can be visible to other holders of that array.
    /// </summary>
    public class ComplexVector : ICloneable, ICollection
    {
        #region Fields
        private readonly Complex[] _vector;
        #endregion

        #region Constructor
        /// <summary>
        /// Allow to create an empty complex vector, only use for serialization less use!
        /// </summary>
        public ComplexVector()
        {
            // A zero-length array rather than null, so Length, enumeration and CopyTo work without
            // null checks.
            _vector = new Complex[0];
        }

        /// <summary>
        /// Create an instance of the ComplexVector class, with the desired size
        /// All real and imaginary parts are 0.0
        /// </summary>
        /// <param name="size"></param>
        public ComplexVector(int size)
        {
            // Every element starts as a default Complex, with real and imaginary parts 0.0.
            _vector = new Complex[size];
        }

        /// <summary>
        /// Create an instance of the ComplexVector class, with the desired size
        /// The real parts are set to the given value, the imaginary parts to 0.0
        /// </summary>
        /// <param name="size"></param>
        /// <param name="real"></param>
        public ComplexVector(int size, double real)
        {
            _vector = new Complex[size];
            for (int i = 0; i < size; i++)
            {
                // Writes the element's fields in place inside the array, which relies on Complex
                // being a value type.
                _vector[i].Real = real;
                _vector[i].Imag = 0.0;
            }
        }

        /// <summary>
        /// Create an instance of the ComplexVector class, with the desired size
        /// The real and imaginary parts are set to the given values
        /// </summary>
        /// <param name="size"></param>
        /// <param name="real"></param>
        /// <param name="imag"></param>
        public ComplexVector(int size, double real, double imag)
        {
            _vector = new Complex[size];
            for (int i = 0; i < size; i++)
            {
                _vector[i].Real = real;
                _vector[i].Imag = imag;
            }
        }
        /// <summary>
        /// Create an instance of the ComplexVector class, with the desired size
        /// The defaultValue complex number is used through out the complete vector
        /// </summary>
        /// <param name="size"></param>
        /// <param name="defaulValue"></param>
        public ComplexVector(int size, Complex defaulValue)
            : this(size, defaulValue.Real, defaulValue.Imag)
        {
        }

        /// <summary>
        /// Create an instance of the ComplexVector class, based on the values given in
        /// the real vector. Values in the imaginary part are set to 0.0.
        /// The values will be copied into the local vector.
        /// </summary>
        /// <param name="real"></param>
        public ComplexVector(double[] real)
        {
            _vector = new Complex[real.Length];
            for (int i = 0; i < real.Length; i++)
            {
                // Only the real part is written, so the imaginary part keeps its default of 0.0.
                _vector[i].Real = real[i];
            }
        }
        /// <summary>
        /// Create an instance of the ComplexVector class, based on the values given in
        /// the real vector. Values in the imaginary part are set to 0.0.
        /// The values will be copied into the local vector.
        /// </summary>
        /// <param name="real"></param>
        public ComplexVector(float[] real)
        {
            _vector = new Complex[real.Length];
            for (int i = 0; i < real.Length; i++)
            {
                _vector[i].Real = real[i];
            }
        }

        /// <summary>
        /// Create an instance of the ComplexVector class, based on the values given in
        /// the real and imaginary vectors
        /// The values will be copied into the local vector.
        /// </summary>
        /// <param name="real"></param>
        public ComplexVector(double[] real, double[] imag)
        {
            // The lengths are checked before anything is allocated, so mismatched inputs throw and
            // no vector is built.
            if (real.Length != imag.Length)
                throw new ArgumentException("Real and imaginary parts not the same length");
            _vector = new Complex[real.Length];
            for (int i = 0; i < real.Length; i++)
            {
                _vector[i].Real = real[i];
                _vector[i].Imag = imag[i];
            }
        }
        /// <summary>
        /// Create an instance of the ComplexVector class, based on the values given in
        /// the real and imaginary vectors
        /// The values will be copied into the local vector.
        /// </summary>
        /// <param name="real"></param>
        public ComplexVector(float[] real, float[] imag)
        {
            if (real.Length != imag.Length)
                throw new ArgumentException("Real and imaginary parts not the same length");
            _vector = new Complex[real.Length];
            for (int i = 0; i < real.Length; i++)
            {
                // Float inputs widen to double without loss.
                _vector[i].Real = real[i];
                _vector[i].Imag = imag[i];
            }
        }

        /// <summary>
        /// Create an instance of the ComplexVector class, based on the values given in
        /// the complexArray
        /// </summary>
        /// <param name="complexArray"></param>
        public ComplexVector(Complex[] complexArray)
        {
            // The given array is stored, not copied. Later changes through either the array or
            // this vector are seen by both.
            _vector = complexArray;
        }

        /// <summary>
        /// Create an instance of the ComplexVector class, based on the values given in
        /// the vector
        /// </summary>
        /// <param name="vector"></param>
        public ComplexVector(ComplexVector vector)
        { 
            // Shares the other vector's internal array, so the two instances stay linked. Clone
            // gives an independent copy.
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
            // Array.ToString returns the type name, not the element values.
            return _vector.ToString();
        }
        #endregion

        #region Properties
        internal Complex[] Vector
        {
            get { return _vector; }
        }

        /// <summary>
        /// Returns the dimension (length) of the current instance of the class
        /// </summary>
        /// <value></value>
        public Int32 Length
        {
            // For a one-dimensional array, GetLength(0) equals Length.
            get { return _vector.GetLength(0); }
        }

        /// <summary>
        /// Indexer to retrieve the element at the specified index
        /// </summary>
        /// <value></value>
        public Complex this[Int32 index]
        {
            get { return _vector[index]; }
            set { _vector[index] = value; }
        }

        /// <summary>
        /// Returns the dimension on which vector operations are performed
        /// 
        /// This is a ComplexVector so result = 1
        /// </summary>
        /// <value></value>
        public Int32 Rank
        {
            get { return 1; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Create a new ComplexVector, consisting of the content starting at the
        /// _start_ index and ending at the _stop_ index. 
        /// </summary>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        public ComplexVector SubVector(int start, int stop)
        {
            // stop is exclusive. For example, start 2 and stop 5 give 3 elements taken from
            // indexes 2, 3 and 4. If stop is less than start, the size is negative and allocation
            // throws.
            ComplexVector vect = new ComplexVector(stop - start);
            for (int i = start; i < stop; i++)
                vect[i - start] = this[i];
            return vect;
        }
        #endregion

        #region Operations
        #region Defined Operators

        /// <summary>
        /// Wraps the array without copying, so the vector and the array share storage.
        /// </summary>
        public static implicit operator ComplexVector(Complex[] data)
        {
            return new ComplexVector(data);
        }

        /// <summary>
        /// Hands out the internal array itself. Writing to it changes this vector.
        /// </summary>
        public static implicit operator Complex[](ComplexVector vector)
        {
            return vector.Vector;
        }

        /// <summary>
        /// Compares element by element. Both operands must be non-null and of equal length, because
        /// a length difference throws instead of returning false.
        /// </summary>
        public static Boolean operator ==(ComplexVector vector1, ComplexVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Complex[] array1 = vector1.Vector;
            Complex[] array2 = vector2.Vector;

            for (Int32 i = 0; i < vector1.Length; i++)
            {
                if (array1[i] != array2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Mirrors ==, including the throw on a length difference, so the two operators always give
        /// opposite results.
        /// </summary>
        public static Boolean operator !=(ComplexVector vector1, ComplexVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Complex[] array1 = vector1.Vector;
            Complex[] array2 = vector2.Vector;

            for (Int32 i = 0; i < vector1.Length; i++)
            {
                if (array1[i] != array2[i])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// All binary operators return a new vector and leave both operands unchanged.
        /// </summary>
        public static ComplexVector operator +(ComplexVector vector1, ComplexVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Complex[] vect1 = vector1.Vector;
            Complex[] vect2 = vector2.Vector;

            ComplexVector vector = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vector[i] = vect1[i] + vect2[i];
            }
            return vector;
        }

        public static ComplexVector operator +(ComplexVector vector, Complex val)
        {
            Complex[] vect1 = vector.Vector;

            ComplexVector vect = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vect[i] = vect1[i] + val;
            }
            return vect;
        }

        /// <summary>
        /// Addition is commutative, so the scalar-first form delegates to the vector-first form.
        /// </summary>
        public static ComplexVector operator +(Complex val, ComplexVector vector)
        {
            return vector + val;
        }

        public static ComplexVector operator +(ComplexVector vector, double val)
        {
            Complex[] vect1 = vector.Vector;

            ComplexVector vect = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vect[i] = vect1[i] + val;
            }
            return vect;
        }

        public static ComplexVector operator +(double val, ComplexVector vector)
        {
            return vector + val;
        }

        public static ComplexVector operator -(ComplexVector vector1, ComplexVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Complex[] vect1 = vector1.Vector;
            Complex[] vect2 = vector2.Vector;

            ComplexVector vector = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vector[i] = vect1[i] - vect2[i];
            }
            return vector;
        }

        public static ComplexVector operator -(ComplexVector vector, Complex val)
        {
            Complex[] vect1 = vector.Vector;

            ComplexVector vect = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vect[i] = vect1[i] - val;
            }
            return vect;
        }

        /// <summary>
        /// val - v is computed as (-v) + val. For example, val 3 and element 1 give -1 + 3 = 2.
        /// </summary>
        public static ComplexVector operator -(Complex val, ComplexVector vector)
        {
            return -vector + val;
        }

        public static ComplexVector operator -(ComplexVector vector, double val)
        {
            Complex[] vect1 = vector.Vector;

            ComplexVector vect = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vect[i] = vect1[i] - val;
            }
            return vect;
        }

        /// <summary>
        /// Same rewrite as the Complex overload. The double is added to each negated element.
        /// </summary>
        public static ComplexVector operator -(double val, ComplexVector vector)
        {
            return -vector + val;
        }

        /// <summary>
        /// Negates both parts of every element into a new vector.
        /// </summary>
        public static ComplexVector operator -(ComplexVector vector)
        {
            Complex[] vect1 = vector.Vector;

            ComplexVector vect = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vect[i] = -vect1[i];
            }
            return vect;
        }

        public static ComplexVector operator *(ComplexVector vector1, ComplexVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Complex[] vect1 = vector1.Vector;
            Complex[] vect2 = vector2.Vector;

            ComplexVector vector = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vector[i] = vect1[i] * vect2[i];
            }
            return vector;
        }

        /// <summary>
        /// Each element is scaled by a real number. There is no Complex-scalar overload of * in
        /// this class.
        /// </summary>
        public static ComplexVector operator *(ComplexVector vector, double val)
        {
            Complex[] vect1 = vector.Vector;

            ComplexVector vect = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vect[i] = vect1[i] * val;
            }
            return vect;
        }

        public static ComplexVector operator *(double val, ComplexVector vector)
        {
            return vector * val;
        }

        /// <summary>
        /// Divide two vectors element by element
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public static ComplexVector operator /(ComplexVector vector1, ComplexVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Complex[] vect1 = vector1.Vector;
            Complex[] vect2 = vector2.Vector;

            ComplexVector vector = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vector[i] = vect1[i] / vect2[i];
            }
            return vector;
        }

        /// <summary>
        /// Divide all members of the vector by a constant
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static ComplexVector operator /(ComplexVector vector, double val)
        {
            Complex[] vect1 = vector.Vector;

            ComplexVector vect = new ComplexVector(vect1.Length);
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vect[i] = vect1[i] / val;
            }
            return vect;
        }

        /// <summary>
        /// The scalar is the dividend: each result is val / element.
        /// </summary>
        public static ComplexVector operator /(Double val, ComplexVector vector)
        {
            ComplexVector vect = new ComplexVector(vector.Length);
            Complex[] vect1 = vector.Vector;
            Complex[] vect2 = vect.Vector;
            for (Int32 i = 0; i < vector.Length; i++)
            {
                vect2[i] = val / vect1[i];
            }
            return vect;
        }

        /// <summary>
        /// ^ applies Complex's own ^ operator to each pair of elements. In C#, ^ binds more loosely
        /// than + and ==, so a + b ^ c means (a + b) ^ c.
        /// </summary>
        public static ComplexVector operator ^(ComplexVector vector1, ComplexVector vector2)
        {
            if (vector1.Length != vector2.Length)
                throw new ArgumentException("Vector dimensions not equal");

            Complex[] vect1 = vector1.Vector;
            Complex[] vect2 = vector2.Vector;

            ComplexVector vect = new ComplexVector(vect1.Length);
            // Writes straight into the new vector's array, avoiding an indexer call per element.
            Complex[] vect3 = vect.Vector;
            for (Int32 i = 0; i < vect1.Length; i++)
            {
                vect3[i] = vect1[i] ^ vect2[i];
            }
            return vect;
        }

        public static ComplexVector operator ^(ComplexVector vector, Complex val)
        {
            ComplexVector vect = new ComplexVector(vector.Length);
            Complex[] vect1 = vector.Vector;
            Complex[] vect2 = vect.Vector;
            for (Int32 i = 0; i < vector.Length; i++)
            {
                vect2[i] = vect1[i] ^ val;
            }
            return vect;
        }

        public static ComplexVector operator ^(ComplexVector vector, double val)
        {
            ComplexVector vect = new ComplexVector(vector.Length);
            Complex[] vect1 = vector.Vector;
            Complex[] vect2 = vect.Vector;
            for (Int32 i = 0; i < vector.Length; i++)
            {
                vect2[i] = vect1[i] ^ val;
            }
            return vect;
        }

        /// <summary>
        /// The scalar is the left operand for every element, so the order matters: this is val ^
        /// element, not element ^ val.
        /// </summary>
        public static ComplexVector operator ^(Complex val, ComplexVector vector)
        {
            ComplexVector vect = new ComplexVector(vector.Length);
            Complex[] vect1 = vector.Vector;
            Complex[] vect2 = vect.Vector;
            for (Int32 i = 0; i < vector.Length; i++)
            {
                vect2[i] = val ^ vect1[i];
            }
            return vect;
        }

        public static ComplexVector operator ^(double val, ComplexVector vector)
        {
            ComplexVector vect = new ComplexVector(vector.Length);
            Complex[] vect1 = vector.Vector;
            Complex[] vect2 = vect.Vector;
            for (Int32 i = 0; i < vector.Length; i++)
            {
                // Lifts the double to a Complex so Complex's ^ operator can be used.
                vect2[i] = new Complex(val) ^ vect1[i];
            }
            return vect;
        }

        /// <summary>
        /// Applies Complex's ! operator to each element into a new vector.
        /// </summary>
        public static ComplexVector operator !(ComplexVector vector)
        {
            ComplexVector vect = new ComplexVector(vector.Length);
            for (Int32 i = 0; i < vector.Length; i++)
            {
                vect[i] = !vector[i];
            }
            return vect;
        }

        /// <summary>
        /// Flip the vector
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public static ComplexVector Flip(ComplexVector vector)
        {
            ComplexVector vect = new ComplexVector(vector.Length);
            // l is the last index. With length 4, index 0 goes to 3 and index 3 goes to 0. An
            // empty vector skips the loop.
            int l = vector.Length - 1;
            for (int i = 0; i < vector.Length; i++)
            {
                vect[l - i] = vector[i];
            }
            return vect;
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Copies the array, unlike the copy constructor, so the clone is independent.
            return new ComplexVector((Complex[])_vector.Clone());
        }

        #endregion

        #region ICollection Members

        public bool IsSynchronized
        {
            // Synchronization properties report those of the internal array.
            get { return _vector.IsSynchronized; }
        }

        /// <summary>
        /// Explicit implementation: Count is only reachable through ICollection, while Length is
        /// the public size.
        /// </summary>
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


        public bool Equals(ComplexVector obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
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
            // Requires the exact type, so a derived type never equals a ComplexVector.
            if (obj.GetType() != typeof (ComplexVector))
            {
                return false;
            }
            return Equals((ComplexVector) obj);
        }

        public override int GetHashCode()
        {
            if (_vector == null)
            {
                return 0;
            }
            return StructuralComparisons.StructuralEqualityComparer.GetHashCode(_vector);
        }
        #endregion
        #endregion
    }
}
