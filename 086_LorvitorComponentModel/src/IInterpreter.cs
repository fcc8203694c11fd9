namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// String to value interpreter.
    /// </summary>
    public interface IInterpreter
    {
        /// <summary>
        /// Checks whether definition can be interpreted.
        /// </summary>
        /// <param name="definition">The string to be interpreted.</param>
        /// <returns>True is value can be interpreted, false otherwise.</returns>
        bool CanInterpret(string definition);

        /// <summary>
        /// Interprets a definition and create an object representing the value.
        /// </summary>
        /// <param name="definition">Definition to interpret.</param>
        /// <returns>Calculated object.</returns>
        object Interpret(string definition);
    }
}
