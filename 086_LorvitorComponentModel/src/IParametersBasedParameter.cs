using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Parameter that can be calculated with given parameters and interpreter.
    /// </summary>
    public interface IParametersBasedParameter : IParameter
    {
        /// <summary>
        /// Evaluates using the other parameters and the interpreter.
        /// </summary>
        object GetValue(IEnumerable<IParameter> parameters, IInterpreter interpreter);
        string GetValueAsString(IEnumerable<IParameter> parameters, IInterpreter interpreter);
    }
}
