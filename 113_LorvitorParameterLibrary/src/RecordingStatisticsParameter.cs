/*
 * Wraps a delegate, supplied at construction, that computes a value from a recording and a
 * statistics manager, and turns that value into display text. GetValueAsString gets the raw object
 * through GetValue, then picks the text form by the value's runtime type.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
    public class RecordingStatisticsParameter : ParameterBase, IRecordingStatisticsParameter
    {
        private readonly Func<IRecording, IStatisticsManager, object> _evaluator;

        public RecordingStatisticsParameter(Func<IRecording, IStatisticsManager, object> evaluator)
        {
            _evaluator = evaluator;
        }

        public object GetValue(IRecording recording, IStatisticsManager statistics)
        {
            // Whatever the delegate returns, including null, is passed through unchanged.
            return _evaluator(recording, statistics);
        }

        public string GetValueAsString(IRecording recording, IStatisticsManager statistics)
        {
            var value = GetValue(recording, statistics);
            // Null shows as Strings.NA, and a double gets two decimals in the current culture,
            // e.g. 3.14159 gives "3.14". Any other value uses its own ToString, e.g. an int 7
            // gives "7".
            return value == null ? Strings.NA :
                value is double ? string.Format("{0:0.00}", value) :
                value.ToString();

        }
    }
}
