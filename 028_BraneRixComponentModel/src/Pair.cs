/*
 * A serializable value pair with lexicographic ordering and component-wise equality, convertible
 * to and from KeyValuePair. Equality, hashing and comparison go through default comparers cached
 * once per closed generic type in static fields. CompareTo turns the ArgumentException the default
 * comparer throws for a non-comparable type into a NotSupportedException that names that type.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    [Serializable]
    public struct Pair<TFirst, TSecond> : IComparable<Pair<TFirst, TSecond>>, IComparable
    {
        /// <summary>
        /// Static fields in a generic struct exist once per type-argument combination, so each
        /// closed Pair type resolves its comparers only once.
        /// </summary>
        private static readonly IComparer<TFirst>
            firstComparer = Comparer<TFirst>.Default;

        private static readonly IComparer<TSecond>
            secondComparer = Comparer<TSecond>.Default;

        private static readonly IEqualityComparer<TFirst>
            firstEqualityComparer = EqualityComparer<TFirst>.Default;

        private static readonly IEqualityComparer<TSecond>
            secondEqualityComparer = EqualityComparer<TSecond>.Default;

        #region Construction

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public Pair(KeyValuePair<TFirst, TSecond> keyAndValue)
        {
            First = keyAndValue.Key;
            Second = keyAndValue.Value;
        }

        #endregion

        /// <summary>
        /// These are public mutable fields; since Pair is a struct, assigning to First or Second on
        /// a copy leaves the original unchanged.
        /// </summary>
        public TFirst First;
        public TSecond Second;

        public override bool Equals(object obj)
        {
            // A null or any non-Pair object gives false; a boxed Pair with the same type arguments
            // is unboxed and compared component-wise.
            if (obj != null && obj is Pair<TFirst, TSecond>)
            {
                var other = (Pair<TFirst, TSecond>) obj;
                return Equals(other);
            }

            return false;
        }

        #region IEquatable<Pair<TFirst,TSecond>> Members

        public bool Equals(Pair<TFirst, TSecond> other)
        {
            return firstEqualityComparer.Equals(First, other.First) &&
                   secondEqualityComparer.Equals(Second, other.Second);
        }

        #endregion

        public override int GetHashCode()
        {
            // Null components get fixed substitute hashes before the XOR, so a pair with null
            // parts still hashes without throwing.
            int firstHashCode = First == null ? 1642088727 : First.GetHashCode();
            int secondHashCode = Second == null ? 428791459 : Second.GetHashCode();
            return firstHashCode ^ secondHashCode;
        }

        #region IComparable<Pair<TFirst,TSecond>> Members

        /// <summary>
        /// Orders by First and consults Second only on a tie; for example (1, "b") precedes (2,
        /// "a"), and (1, "a") precedes (1, "b").
        /// </summary>
        public int CompareTo(Pair<TFirst, TSecond> other)
        {
            try
            {
                int cmp = firstComparer.Compare(First, other.First);

                if (cmp != 0)
                    return cmp;

                return secondComparer.Compare(Second, other.Second);
            }
            catch (ArgumentException)
            {
                // Only when a component type implements neither IComparable<T> nor IComparable is
                // the error rethrown as NotSupportedException; otherwise the original
                // ArgumentException propagates unchanged.
                if (!typeof (IComparable<TFirst>).IsAssignableFrom(typeof (TFirst)) &&
                    !typeof (IComparable).IsAssignableFrom(typeof (TFirst)))
                {
                    throw new NotSupportedException(
                        string.Format("Type {0} is not IComparable", typeof (TFirst).FullName));
                }

                if (!typeof (IComparable<TSecond>).IsAssignableFrom(typeof (TSecond)) &&
                    !typeof (IComparable).IsAssignableFrom(typeof (TSecond)))
                {
                    throw new NotSupportedException(
                        string.Format("Type {0} is not IComparable", typeof (TSecond).FullName));
                }

                throw;
            }
        }

        /// <summary>
        /// A null argument also fails the type test and throws ArgumentException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is Pair<TFirst, TSecond>)
                return CompareTo((Pair<TFirst, TSecond>) obj);

            throw new ArgumentException("obj is not a Pair<TFirst, TSecond>", "obj");
        }

        #endregion

        public override string ToString()
        {
            // Null components print as <null>, for example (5, <null>).
            return string.Format("({0}, {1})",
                First == null ? "<null>" : First.ToString(), Second == null ? "<null>" : Second.ToString());
        }

        /// <summary>
        /// Uses the same equality comparers as Equals, so == and Equals always agree.
        /// </summary>
        public static bool operator ==(Pair<TFirst, TSecond> pair1, Pair<TFirst, TSecond> pair2)
        {
            return firstEqualityComparer.Equals(pair1.First, pair2.First) &&
                   secondEqualityComparer.Equals(pair1.Second, pair2.Second);
        }

        public static bool operator !=(Pair<TFirst, TSecond> pair1, Pair<TFirst, TSecond> pair2)
        {
            return !(pair1 == pair2);
        }

        /// <summary>
        /// Conversions to and from KeyValuePair are both explicit, so a cast is required.
        /// </summary>
        public static explicit operator KeyValuePair<TFirst, TSecond>(Pair<TFirst, TSecond> pair)
        {
            return new KeyValuePair<TFirst, TSecond>(pair.First, pair.Second);
        }

        public KeyValuePair<TFirst, TSecond> ToKeyValuePair()
        {
            return new KeyValuePair<TFirst, TSecond>(First, Second);
        }

        public static explicit operator Pair<TFirst, TSecond>(KeyValuePair<TFirst, TSecond> keyAndValue)
        {
            return new Pair<TFirst, TSecond>(keyAndValue);
        }
    }
}
