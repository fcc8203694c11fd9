/*
 * Holds a method name, which may be null, and an initially empty, mutable list of untyped
 * parameter values.
 */
using System.Collections.Generic;

namespace BraneRix.ParameterLibrary.Core
{
    internal class MethodAndParameters
    {
        public MethodAndParameters(string name = null)
        {
            Name = name;
            Parameters = new List<object>();
        }

        public List<object> Parameters { get; private set; }
        public string Name { get; set; }
    }
}
