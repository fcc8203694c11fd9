/*
 * Evaluates a delegate against a statistics manager and formats the result. The Format property,
 * when set to HoursAndMinutes, changes how TimeSpan results are written.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
    public class StatisticsParameter : ParameterBase, IStatisticsParameter
    {
        private readonly Func<IStatisticsManager, object> _evaluator;

        /// <summary>
        /// Left unset, this holds the enum's default value, so TimeSpan results fall through to
        /// ToString.
        /// </summary>
        public DynamicParameterFormat Format { get; set; }

        public StatisticsParameter(Func<IStatisticsManager, object> evaluator)
        {
            _evaluator = evaluator;
        }

        public object GetValue(IStatisticsManager statisticsManager)
        {
            return _evaluator(statisticsManager);
        }

        public string GetValueAsString(IStatisticsManager statisticsManager)
        {
            var value = GetValue(statisticsManager);

            // Unlike the neighbouring parameter types, a missing value here renders as an empty
            // string rather than Strings.NA.
            if (value == null)
                return string.Empty;
            if (Format == DynamicParameterFormat.HoursAndMinutes && value is TimeSpan)
            {
                TimeSpan ts = (TimeSpan)value;
                // TotalHours is truncated so whole days fold into hours, e.g. 1 day 2 h 30 min
                // gives TotalHours 26.5, then "26", and Minutes 30.
                return string.Format("{0} {1} {2} {3}", (int)ts.TotalHours, Strings.Unit_Hour, ts.Minutes, Strings.Unit_Minute);
            }
            if (value is double)
            {
                var dbl = (double)value;
                // NaN or infinite results, e.g. a ratio with a zero denominator, render as empty
                // text.
                if (double.IsNaN(dbl) || double.IsInfinity(dbl))
                    return string.Empty;
                return string.Format("{0:0.00}", value);
            }
            return value.ToString();
        }
    }
}
