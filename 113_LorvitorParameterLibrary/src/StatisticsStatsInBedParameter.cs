/*
 * Evaluates a delegate on a statistics manager and one period of stats, falling back to the
 * manager's Active period when none is given. GetValueAsString uses GetValue and renders null as
 * Strings.NA, doubles with two decimals, and other values through ToString.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
    public class StatisticsStatsInBedParameter : ParameterBase, IStatisticsStatsInBedParameter
    {
        private readonly Func<IStatisticsManager, IStatsInPeriod, object> _evaluator;

        public StatisticsStatsInBedParameter(Func<IStatisticsManager, IStatsInPeriod, object> periodBasedEvaluator)
        {
            _evaluator = periodBasedEvaluator;
        }

        public object GetValue(IStatisticsManager statistics, IStatsInPeriod period) // Active if null
        {
            // The fallback reads statistics.Active, so statistics must be non-null whenever period
            // is null.
            return _evaluator(statistics, period ?? statistics.Active);
        }

        public string GetValueAsString(IStatisticsManager statistics, IStatsInPeriod period)
        {
            var value = GetValue(statistics, period);

            // For example, 7.5 becomes "7.50", and a string result is returned as is.
            return value == null ? Strings.NA :
                value is double ? string.Format("{0:0.00}", value) :
                value.ToString();

        }
    }
}
