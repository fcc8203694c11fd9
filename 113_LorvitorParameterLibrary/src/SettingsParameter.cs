/*
 * Evaluates a delegate over the common application settings and formats the result for display,
 * with GetValueAsString built on GetValue.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
    public class SettingsParameter : ParameterBase, ISettingsParameter
    {
        private readonly Func<ICommonAppSettings, object> _evaluator;

        public SettingsParameter(Func<ICommonAppSettings, object> evaluator)
        {
            _evaluator = evaluator;
        }

        public object GetValue(ICommonAppSettings appSettings)
        {
            // The null-conditional call makes a null evaluator yield null instead of throwing, so
            // GetValueAsString then shows Strings.NA.
            return _evaluator?.Invoke(appSettings);
        }

        public string GetValueAsString(ICommonAppSettings appSettings)
        {
            var value = GetValue(appSettings);
            // Doubles get two decimals, e.g. 0.5 gives "0.50", and other non-null values use
            // ToString.
            return value == null ? Strings.NA :
                value is double ? string.Format("{0:0.00}", value) :
                value.ToString();

        }
    }
}
