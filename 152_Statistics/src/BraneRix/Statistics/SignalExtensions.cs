/*
 * Rates a signal by the share of its reference time that carries no artifact marker, either once
 * or per day, keeping the best day.
 */
namespace BraneRix.Statistics
{
    using Lorvitor.ComponentModel.Extensions;
    using Lorvitor.ParameterLibrary.Periods;
    using System.Linq;

    using Lorvitor.ComponentModel;

    public static class SignalExtensions
    {
        public static double GetHighestQuality(this ISignal signal, IStatistics statistics)
        {
            if (signal == null)
                return double.NaN;

            var days = Days.From(signal.Sessions.ToPeriods());
            // A signal whose sessions cover no time yields NaN here, so Max never runs over an
            // empty day list.
            if(days.Periods.IsEmpty)
                return double.NaN;

            return days.Select(x => signal.GetQuality(statistics[x])).Max();
        }

        public static double GetQuality(this ISignal signal, IStatistics statistics)
        {
            return statistics[NamedPeriods.Signals].AsReference().Signal(signal.Info.Type)[!(Expression)FullTypes.Signal.Artifact].Periods.DurationPercentage;
        }
    }
}
