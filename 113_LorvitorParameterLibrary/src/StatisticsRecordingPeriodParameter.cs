/*
 * Computes a value from statistics, a recording and a periods manager through a delegate, then
 * formats it. Null maps to Strings.NA, and the Format property can switch TimeSpan output to an
 * hours-and-minutes form.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
    public class StatisticsRecordingPeriodParameter : ParameterBase, IStatisticsRecordingPeriodsParameter
    {
        private readonly Func<IStatisticsManager, IRecording, IPeriodsManager, object> _evaluator;

        public DynamicParameterFormat Format { get; set; }

        public StatisticsRecordingPeriodParameter(Func<IStatisticsManager, IRecording, IPeriodsManager, object> evaluator)
        {
            _evaluator = evaluator;
        }

        public object GetValue(IStatisticsManager statistics, IRecording recording, IPeriodsManager periodsManager)
        {
            // A null evaluator gives null here, which GetValueAsString shows as Strings.NA.
            return _evaluator?.Invoke(statistics, recording, periodsManager);
        }

        public string GetValueAsString(IStatisticsManager statistics, IRecording recording, IPeriodsManager periodsManager)
        {
            var value = GetValue(statistics, recording, periodsManager);

            if (value == null)
                return Strings.NA;
            // Both conditions must hold. A TimeSpan under any other Format reaches ToString, e.g.
            // 26.5 hours gives "1.02:30:00".
            if (Format == DynamicParameterFormat.HoursAndMinutes && value is TimeSpan)
            {
                TimeSpan ts = (TimeSpan) value;
                // Hours are truncated totals, not the Hours component, so 1 day 2 h 30 min becomes
                // 26 hours and 30 minutes.
                return string.Format("{0} {1} {2} {3}", (int) ts.TotalHours, Strings.Unit_Hour, ts.Minutes, Strings.Unit_Minute);
            }
            if (value is double)
            {
                // NaN and infinity are not screened here and are written with the culture's own
                // symbols.
                return string.Format("{0:0.00}", value);
            }
            return value.ToString();
        }
    }
}
