using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
  public class DataPeriods<T> where T : Period
  {
    private List<T> _content;

    public DataPeriods()
    {
      _content = new List<T>();
    }

    /// <summary>
    /// Gets the i<sup>th</sup> period.
    /// <sup>Does not check for correct index bounds.</sup>
    /// </summary>
    public T this[int index] => _content[index];

    public int Count => _content.Count;

    public void Add(T period)
    {
      _content.Add(period);
    }

    /// <summary>
    /// Finds the first matching index according to From. If the stored periods do not reach the given period's span then -1 is returned.
    /// </summary>
    public int FindFirstMatchingIndex(Period period)
    {
      if (_content.Count == 0 || _content[0].From > period.To || _content[_content.Count - 1].To < period.From)
      {
        return -1;
      }
      if (_content.Count == 1 || period.From < _content[0].From)
      {
        return 0;
      }
      // find the first period which is - or closer that the period's From - equal to period.From
      var d = _content[_content.Count - 1].To -_content[0].From;
      var l = period.From - _content[0].From;
      var estimatedIndex = Math.Max((Int32)(_content.Count * l.Ticks / d.Ticks) - 1, 0); // estimate
      bool? incrementCheck = null;
      int index;
      for (index = estimatedIndex; index >= 0 && index < _content.Count; )
      {
        // if the candidate period ends before the period to match then we need to increment the index
        if (period.From > _content[index].To)
        {
          if (incrementCheck == null || incrementCheck.Value == true)
          {
            index++;
            incrementCheck = true;
            continue; // go to next period
          }
        }
        // if the period to match starts before the candidate period then we need to decrement the index
        if (period.From < _content[index].From)
        {
          if (incrementCheck == null || incrementCheck.Value == false)
          {
            index--;
            incrementCheck = false;
            continue;
          }
        }
        return (incrementCheck == false && period.From > _content[index].To) ? index + 1 : index;
      }
      return Math.Min(Math.Max(index, 0), _content.Count - 1);
    }
  }
}
