/*
 * Counts the NaN entries in data and gives up with false if there are more than the allowed share.
 * For example, a length of 10 with a ratio of 0.25 allows at most 2. Otherwise it overwrites the
 * NaNs in place with fillValue, unless fillValue is itself NaN.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
  public static class SignalConditioning
  {
    public static bool ProcessNaN( ref double[] data, double ratio, double fillValue )
    {
      var nans = new List<int>();
      int index = 0;

      foreach ( var d in data )
      {
        if ( double.IsNaN( d ) )
        {
          nans.Add( index );
        }
        index++;
      }

      if ( nans.Count > (int)( ratio * data.Length ) )
        return false;

      if ( nans.Count > 0 && !double.IsNaN( fillValue ) )
      {
        foreach ( var i in nans )
        {
          data[i] = fillValue;
        }

        return true;
      }

      return true;
    }
  }
}
