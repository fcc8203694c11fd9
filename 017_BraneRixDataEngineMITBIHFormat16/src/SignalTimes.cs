using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.MIT_BIH_Format16Plugin
{
    /// <summary>
    /// Written from its caller (MITBIHFormat16Export): the span of the exported signals.
    /// </summary>
    internal static class SignalTimes
    {
        /// <summary>The earliest start of a signal with samples (DateTime.MaxValue when none has any).</summary>
        public static DateTime GetStartTime(this IEnumerable<ISignal> signals)
        {
            return signals.Where(s => s.NumberOfSamples != 0).Select(s => s.StartTime).DefaultIfEmpty(DateTime.MaxValue).Min();
        }

        /// <summary>The latest stop of a signal with samples (DateTime.MinValue when none has any).</summary>
        public static DateTime GetStopTime(this IEnumerable<ISignal> signals)
        {
            return signals.Where(s => s.NumberOfSamples != 0).Select(s => s.StopTime).DefaultIfEmpty(DateTime.MinValue).Max();
        }
    }
}
