/*
 * A run of consecutive integer indices that all hold the same value. Enumeration yields that value
 * once per index, and instances sort by value, then by first index, then by last index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
  public class DataIndexRange<T> : IEnumerable<T>, IComparable<DataIndexRange<T>> where T : IComparable<T> 
  {
    private readonly int _firstIndex;
    /// <summary>
    /// Not readonly because LastIndex has a setter, which lets callers move the end while the start
    /// stays fixed.
    /// </summary>
    private int _lastIndex;

    public DataIndexRange(T value, int firstIndex, int lastIndex)
    {
      Value = value;
      _firstIndex = firstIndex;
      _lastIndex = lastIndex;
    }

    public T Value { get; private set; }

    public int FirstIndex => _firstIndex;

    public int LastIndex {
      get { return _lastIndex; }
      set { _lastIndex = value; }
    }

    /// <summary>
    /// Both ends are inclusive: first 3 and last 5 give 3. A last index below the first gives zero
    /// or a negative count and an empty enumeration.
    /// </summary>
    public int Count => _lastIndex - _firstIndex + 1;

    public IEnumerator<T> Enumerate()
    {
      for (int i = _firstIndex; i <= _lastIndex; i++) yield return Value;
    }

    public IEnumerator<T> GetEnumerator()
    {
      return Enumerate();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return Enumerate();
    }

    public int CompareTo(DataIndexRange<T> other)
    {
      var result = Value.CompareTo(other.Value);
      if (result == 0)
      {
        result = _firstIndex.CompareTo(other._firstIndex);
        if (result == 0)
        {
          result = _lastIndex.CompareTo(other._lastIndex);
        }
      }
      return result;
    }
  }
}
