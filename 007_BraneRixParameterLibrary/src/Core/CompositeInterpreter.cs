using System.Linq;
using BraneRix.ComponentModel;


namespace BraneRix.ParameterLibrary.Core
{
    /// <summary>
    /// A composite of interpreters. This interpreter is an implementation of the composite design pattern.
    /// </summary>
    public class CompositeInterpreter : IInterpreter
    {
        /// <summary>
        /// Order matters: the first interpreter that accepts a definition handles it.
        /// </summary>
        private System.Collections.Generic.IEnumerable<IInterpreter> _interpreters;

        /// <summary>
        /// Initializes an instance of CompositeInterpreter with a collection of IInterpreter instances.
        /// </summary>
        /// <param name="interpreters">An array of IInterpreters.</param>
        public CompositeInterpreter(params IInterpreter[] interpreters)
	    {
	        this._interpreters = interpreters;
	    }

        /// <summary>
        /// Indicates whether the interpreters can interpret the specified definition.
        /// </summary>
        /// <param name="definition">String represents a definition.</param>
        /// <returns>True if either of the interpreters can interpret the definition, otherwise false.</returns>
        public bool CanInterpret(string definition)
	    {
	        // With no interpreters this returns false.
	        return _interpreters.Any(interpreter => interpreter.CanInterpret(definition));
	    }

        /// <summary>
        /// Returns the value that the specified definition represents after interpretation, the value could be null.
        /// </summary>
        /// <param name="definition">String represents a definition.</param>
        /// <returns>The value that the definition represents, or null.</returns>
        public object Interpret(string definition)
        {
            // Tried in constructor order, asking each one again.
            foreach (var interpreter in _interpreters)
            {
                if (interpreter.CanInterpret(definition))
                {
                    return interpreter.Interpret(definition);
                }
            }
            // Null here means nothing matched, but null can also come from the matching
            // interpreter itself, so callers cannot tell the two apart.
            return null;
        }
    }
}
