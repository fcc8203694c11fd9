/*
 * Combines several interpreters into one, asking them in the order they were passed. CanInterpret
 * is true if any of them accepts the definition, and Interpret hands the definition to the first
 * one that accepts it.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
    public class CompositeInterpreter : IInterpreter
    {
        private IEnumerable<IInterpreter> _interpreters;

        /// <summary>
        /// The argument order is the priority order when more than one interpreter accepts the same
        /// definition.
        /// </summary>
        public CompositeInterpreter(params IInterpreter[] interpreters)
        {
            _interpreters = interpreters;
        }

        public bool CanInterpret(string definition)
        {
            return _interpreters.Any(x => x.CanInterpret(definition));
        }

        public object Interpret(string definition)
        {
            foreach (IInterpreter interpreter in _interpreters)
            {
                if (interpreter.CanInterpret(definition))
                {
                    return interpreter.Interpret(definition);
                }
            }
            // Returned when no interpreter accepts the definition, including when none were
            // passed.
            return null;
        }
    }
}
