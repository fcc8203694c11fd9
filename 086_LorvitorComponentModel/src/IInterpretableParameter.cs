namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Parameter that can be calculated with given interpreter.
    /// </summary>
    public interface IInterpretableParameter : IParameter
    {
        /// <summary>
        /// Evaluates the Definition with the interpreter.
        /// </summary>
        object GetValue(IInterpreter interpreter);
        string GetValueAsString(IInterpreter interpreter);
    }
}
