/*
 * Parses compact ISO-style timestamps and applies chained string replacements.
 */
using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
  public static class StringExtensions
  {
    public static DateTime CompactISOAsDateTime(this string isoTime)
    {
      // Needs 'T' at index 8: characters 0-3 give the year, 4-5 the month, 6-7 the day, 9-10 the
      // hours, 11-12 the minutes and the rest fractional seconds. A failed TryParse leaves 0, so a
      // bad month or day makes the DateTime constructor throw.
      if (isoTime.Length >= 13 && isoTime[8] == 'T')
      {
        int year = 0;
        int.TryParse(isoTime.Substring(0, 4), out year);
        int month = 0;
        int.TryParse(isoTime.Substring(4, 2), out month);
        int day = 0;
        int.TryParse(isoTime.Substring(6, 2), out day);
        int hrs = 0;
        int.TryParse(isoTime.Substring(9, 2), out hrs);
        int min = 0;
        int.TryParse(isoTime.Substring(11, 2), out min);
        double sec = Utilities.DoubleStringToValue(isoTime.Substring(13));
        DateTime result = new DateTime(year, month, day, hrs, min, 0);
        result = result.AddSeconds(sec);
        return result;
      }
      else
        return DateTime.MinValue;
    }

    public static string ReplaceAll(this string seed, string[] chars, string replacementCharacter)
    {
      return chars.Aggregate(seed, (str, c) => str.Replace(c, replacementCharacter));
    }
  }
}
