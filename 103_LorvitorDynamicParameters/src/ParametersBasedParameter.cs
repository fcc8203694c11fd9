using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary
{
    /// <summary>
    /// Parameter computed from the other parameters and an interpreter (e.g. a value another parameter
    /// saved with the recording), the IParametersBasedParameter kind ApplicationParameterTranslator evaluates.
    /// </summary>
    public class ParametersBasedParameter : ParameterBase, IParametersBasedParameter
    {
        private readonly Func<IEnumerable<IParameter>, IInterpreter, object> _evaluator;

        public ParametersBasedParameter(Func<IEnumerable<IParameter>, IInterpreter, object> evaluator)
        {
            _evaluator = evaluator;
        }

        public object GetValue(IEnumerable<IParameter> parameters, IInterpreter interpreter)
        {
            return _evaluator(parameters, interpreter);
        }

        /// <summary>
        /// As the sibling parameters: null (or NaN) shows the not-available text, a double two decimals.
        /// </summary>
        public string GetValueAsString(IEnumerable<IParameter> parameters, IInterpreter interpreter)
        {
            var value = GetValue(parameters, interpreter);
            if (value == null || value is double d && double.IsNaN(d))
                return Lorvitor.CommonStrings.Strings.NA;
            if (value is double)
                return string.Format("{0:n2}", value);
            return value.ToString();
        }
    }
}
