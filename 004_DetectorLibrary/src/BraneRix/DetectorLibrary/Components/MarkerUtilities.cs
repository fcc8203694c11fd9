/*
 * Adds up the Period durations of every marker in the results, starting from zero, so an empty
 * collection yields a zero TimeSpan.
 */
using System;

using BraneRix.SignalProcessing;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
  public static class MarkerUtilities
  {
    public static TimeSpan Duration(BraneRix.ComponentModel.IMarkerResults results)
    {
      var duration = TimeSpan.FromSeconds(0);
      foreach (var marker in results)
      {
        duration += marker.Period.Duration;
      }
      return duration;
    }
  }
}
