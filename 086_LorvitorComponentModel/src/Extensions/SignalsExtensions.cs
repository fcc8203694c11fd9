using System;
using System.Collections.Generic;
using System.Linq;


// ReSharper disable once CheckNamespace
namespace Lorvitor.ComponentModel.Extensions
{
    public static class SignalsExtensions
    {
        public static ISignal[] ToArray(this IEnumerable<ISignal> signals)
        {
            var result = new List<ISignal>();
            foreach (var signal in signals)
                result.Add(signal);

            return result.ToArray();
        }

        /// <summary>
        /// Just a simple loop through all items in this collection comparing their info.
        /// </summary>
        public static ISignal FindInArray(this IEnumerable<ISignal> signals, ISignal signal)
        {
            ISignal result = null;

            if (signal != null)
            {
                foreach (ISignal theirSignal in signals)
                {
                    if (theirSignal.IsMatch(signal))
                    {
                        result = theirSignal;
                        break;
                    }
                }
            }

            return result;
        }

        public static IEnumerable<ISignal> FindByMainType(this IEnumerable<ISignal> signals, string mainType)
        {
            // Main type is compared ordinally, ignoring case.
            return signals.Where(u => string.Compare(u.Info.Type.MainType, mainType, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public static IEnumerable<ISignal> BipolarEEGSignals(this IEnumerable<ISignal> signals)
        {
            return signals.FindByMainType("EEG").Where(s => s.Info.IsBipolar);
        }

        public static ISignal FindInGroup(this ISignals signals, ISignalGroup group)
        {
            // Returns the first signal found for the group's types, in group order.
            if (group != null && signals != null && signals.Count > 0)
                foreach (var type in group)
                {
                    var signal = signals[type];
                    if (signal != null)
                        return signal;
                }

            return null;
        }

        /// <summary>
        /// Returns the periods of recording of a group of signals.
        /// This functions will return periods covered by at least one session of any of these signals.
        /// If enclosing is null, it will return signals start and stop time instead.
        /// </summary>
        public static Days GetNightPeriods(this ISignals signals, Period enclosing = null)
        {
            // define period encompassing signals
            var signalsPeriod = new Period(signals.GetStartTime(), signals.GetStopTime());
            // if no enclosing specified, return signals limits.
            if (enclosing != null)
                signalsPeriod &= enclosing;


            var days = Days.From(signalsPeriod & signals.ToPeriods());
            return days;
        }

        public static bool Contains(this ISignals signals, SignalType type)
        {
            return signals[type] != null;
        }
    }
}
