using System;
using System.Collections.Generic;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents an index range with a reference value 
    /// (used by <see cref="DataIndexer{T}"/> class)
    /// </summary>
    /// <typeparam name="T">The type of the reference value</typeparam>
    public class DataIndexRange<T> : IEnumerable<T>, IComparable<DataIndexRange<T>> where T : IComparable<T>
    {
    /// <summary>
    /// The first index is fixed once the range exists. Only LastIndex can grow, for example to
    /// extend a range.
    /// </summary>
    readonly int _firstIndex;
    int _lastIndex;
    T _value;
    


        /// <summary>
        /// Initializes a new instance of the <see cref="DataIndexRange{T}"/> class
        /// </summary>
        /// <param name="value">The reference value</param>
        /// <param name="firstIndex">The first index represented by <paramref name="value"/></param>
        /// <param name="lastIndex">The last index represented by <paramref name="value"/></param>
        public DataIndexRange(T value, int firstIndex, int lastIndex)
        {
            SetValue(value);
            this._firstIndex = firstIndex;
            this._lastIndex = lastIndex;
        }
        
        
        
        /// <summary>
        /// Gets the reference value for this range
        /// </summary>
        public T Value
        {
            get { return _value; }
        }
        private void SetValue(T value)
        {
            _value = value;
        }



        /// <summary>
        /// Gets the first index in the range
        /// </summary>
        public int FirstIndex
        {
            get { return _firstIndex; }
        }


        /// <summary>
        /// Gets or sets the last index in the range
        /// </summary>
        public int LastIndex
        {
            get { return _lastIndex; }
            set { _lastIndex = value; }
        }
        
        
        /// <summary>
        /// Gets the count of indexes in the range
        /// </summary>
        public int Count
        {
            // Both ends count. First 3 and last 5 give 3; if last is below first the count is zero
            // or negative.
            get { return _lastIndex - _firstIndex + 1; }
        }

        
        
        /// <summary>
        /// Returns an enumerator that enumerates the reference value for each index
        /// </summary>
        public IEnumerator<T> Enumerate()
        {
            // Yields the same Value once per index, so the enumeration is as long as Count.
            for (int i = _firstIndex; i <= _lastIndex; i++)
                yield return Value;
        }
        /// <summary>
        /// Returns an enumerator that enumerates the reference value for each index
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return Enumerate();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Enumerate();
        }
        
        
        /// <summary>
        /// Compares this <see cref="DataIndexRange{T}"/> instance to another
        /// </summary>
        /// <param name="other">Other instance to compare to</param>        
        public int CompareTo(DataIndexRange<T> other)
        {
            // Ranges sort by value first, then by first index, then by last index. Value must not
            // be null for the call to succeed.
            int c = Value.CompareTo(other.Value);
            if (c == 0)
            {
                c = _firstIndex.CompareTo(other._firstIndex);
                if (c == 0)
                c = _lastIndex.CompareTo(other._lastIndex);
            }
            return c;
        }
    }
}
