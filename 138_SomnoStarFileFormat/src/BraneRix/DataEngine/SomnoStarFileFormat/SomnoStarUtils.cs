/*
 * Turns epoch-based positions into Periods, treating each epoch as 30 seconds, so epoch 2 with 5.5
 * seconds into it starts 65.5 seconds after the recording start. Both overloads give one second of
 * length to a Period that reports itself empty. A separate helper pulls a clock time out of
 * recording information text.
 */
using Lorvitor.ComponentModel;
using System;
using System.Text.RegularExpressions;

namespace BraneRix.DataEngine.SomnoStarFileFormat
{
  public static class SomnoStarUtils
  {
    public static Period CreatePeriod(DateTime startTime, ushort startEpochNumber, double startTimeInEpoch, ushort stopEpochNumber, double stopTimeInEpoch)
    {
      DateTime start = startTime.AddSeconds((30 * startEpochNumber) + startTimeInEpoch);
      DateTime end = startTime.AddSeconds((30 * stopEpochNumber) + stopTimeInEpoch);

      Period p = new Period(start, end);
      if (p.IsEmpty)
      {
        // An empty period is stretched to one second, so a start equal to its end still yields a
        // usable interval.
        p.Duration = TimeSpan.FromSeconds(1);
      }

      return p;
    }

    public static Period CreatePeriod(DateTime startTime, ushort startEpochNumber, double startTimeInEpoch, TimeSpan duration)
    {
      DateTime start = startTime.AddSeconds((30 * startEpochNumber) + startTimeInEpoch);
      DateTime end = start.Add(duration);

      Period p = new Period(start, end);
      if (p.IsEmpty)
      {
        p.Duration = TimeSpan.FromSeconds(1);
      }

      return p;
    }

    /// <summary>
    /// Takes the first h:mm or h:mm:ss in the text, so Start 22:15:07 gives 22:15:07 and 22:15
    /// gives 22:15:00; blank or non-matching text gives zero.
    /// </summary>
    public static TimeSpan GetRecordingStartTimeSpan(string recordingInfoString)
    {
      if (string.IsNullOrWhiteSpace(recordingInfoString))
      {
        return TimeSpan.Zero;
      }

      var regex = new Regex(@"(\d+)\:(\d+)(?:\:(\d+))?");

      var match = regex.Match(recordingInfoString);
      if (!match.Success)
      {
        return TimeSpan.Zero;
      }

      int hrs, min;
      if (!int.TryParse(match.Groups[1].Value, out hrs) || !int.TryParse(match.Groups[2].Value, out min))
      {
        return TimeSpan.Zero;
      }

      // The regex always has four groups, so the seconds group is checked for text instead, and
      // missing seconds count as 0.
      int sec = match.Groups.Count == 4 && !string.IsNullOrWhiteSpace(match.Groups[3].Value) ? int.Parse(match.Groups[3].Value) : 0;

      return new TimeSpan(hrs, min, sec);
    }
  }
}
