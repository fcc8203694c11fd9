/*
 * Keeps an append-only list of items that each carry a Period, and finds the item whose span holds
 * a query's start. The search treats the list as sorted by time without overlaps. It guesses a
 * starting index by placing the query start proportionally within the whole covered span, then
 * walks one step at a time toward the match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BraneRix.SignalProcessing;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
  public class ValuePeriods<T> where T : IValuePeriod
  {
    public ValuePeriods()
    {
      mPeriods = new List<T>();
    }

    public T this[int index]
    {
      get { return mPeriods[index]; }
    }

    public int Count
    {
      get { return mPeriods.Count; }
    }

    public void Add(T period)
    {
      mPeriods.Add(period);
    }

    public int FindFirstMatchingIndex(Period period)
    {
      // -1 means the list is empty or the query lies wholly before the first item or after the
      // last.
      if (mPeriods.Count == 0 || mPeriods[0].Period.From > period.To || mPeriods[mPeriods.Count - 1].Period.To < period.From)
      {
        return -1;
      }

      // A single item, or a query starting before the first item, maps straight to index 0.
      if (mPeriods.Count == 1
        || period.From < mPeriods[0].Period.From)
      {
        return 0;
      }

      TimeSpan lastToD3 = mPeriods[mPeriods.Count - 1].Period.To - mPeriods[0].Period.From;
      TimeSpan pfromD3 = period.From - mPeriods[0].Period.From;
      // Example: 100 items spanning 0–1000 s and a query from 250 s give 100 * 250 / 1000 - 1 =
      // 24.
      var guessed = Math.Max((int)((long)mPeriods.Count * (long)pfromD3.Ticks / (long)lastToD3.Ticks) - 1, 0);

      // The first step fixes the direction; a step that would reverse it means the query start
      // falls in a gap between items, and the loop stops there.
      bool? searchRightward = null;
      int i;
      for (i = guessed; i >= 0 && i < mPeriods.Count; )
      {
        if (period.From > mPeriods[i].Period.To)
        {
          if (searchRightward == null || searchRightward == true)
          {
            ++i;
            searchRightward = true;
            continue;
          }
        }
        else if (period.From < mPeriods[i].Period.From)
        {
          if (searchRightward == null || searchRightward == false)
          {
            --i;
            searchRightward = false;
            continue;
          }
        }
        else
        {
          return i;
        }
        break;
      }
      // Clamps the stop position, which can run one past either end, into a valid index.
      return Math.Min(Math.Max(i, 0), mPeriods.Count - 1);
    }

    private List<T> mPeriods;
  }
}
