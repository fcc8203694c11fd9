namespace BraneRix.ComponentModel
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// Lookup helpers over signal collections.
  /// </summary>
  public static class SignalsExtensions
  {

    #region Methods

    /// <summary>
    /// Copies the sequence into a new array, enumerating the source once.
    /// </summary>
    public static ISignal[] ToArray(this IEnumerable<ISignal> signals)
    {
      List<ISignal> list = new List<ISignal>();
      foreach (ISignal signal in signals)
        list.Add(signal);
      return list.ToArray();
    }

    /// <summary>
    /// Returns the first signal that IsMatch finds equal to the given one, or null when signal is
    /// null or nothing matches.
    /// </summary>
    public static ISignal FindInArray(this IEnumerable<ISignal> signals, ISignal signal)
    {
      ISignal res = null;
      if (signal != null)
      {
        foreach (ISignal sig in signals)
          if (sig.IsMatch(signal))
          {
            res = sig;
            break;
          }
      }
      return res;
    }

    /// <summary>
    /// Returns all ISignal in the ISignals where MainType equals the mainType param
    /// Useful for getting all EEG channels or all EMG channels
    /// </summary>
    public static IEnumerable<ISignal> FindByMainType(this IEnumerable<ISignal> signals, string mainType)
    {
      // The comparison ignores case, so "eeg" and "EEG" find the same channels.
      return signals.Where(s => string.Compare(s.Type.MainType, mainType, true) == 0);
    }

    /// <summary>
    /// This function is useful when there is a choice of signals and one of more should
    /// be chosen from them in order of preference. The preference is given in form of a list (GENERIC AC.THORAX, BELT DC.THORAX).
    /// First list element has highest preference. Lowest is the last element.
    /// </summary>
    public static ISignal FindInGroup(this ISignals signals, ISignalGroup group)
    {
      // Returns null when group or signals is null or signals is empty; otherwise the first type
      // in group that is present wins.
      ISignal res = null;
      ISignal signal;
      if (group != null && signals != null && signals.Count > 0)
      {
        foreach (SignalType type in group)
        {
          signal = signals[type];
          if (signal != null)
          {
            res = signal;
            break;
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Clips the span from the first start to the last stop by the enclosing period, if any, then
    /// by the recorded periods before splitting into days.
    /// </summary>
    public static Days GetNightPeriods(this ISignals signals, Period enclosing = null)
    {
      Period dataPeriod =
        new Period(signals.GetStartTime(), signals.GetStopTime());
      if (enclosing != null)
        dataPeriod &= enclosing;
      return Days.From(dataPeriod & signals.ToPeriods());
    }

    /// <summary>
    /// True when the indexer finds a signal for the type.
    /// </summary>
    public static bool Contains(this ISignals signals, SignalType type)
    {
      return (signals[type] != null);
    }
    #endregion
  }
}
