/*
 * Pairs a method name with a mutable argument list, the shape that Invoker.InvokeMethod consumes.
 */
using System.Collections.Generic;

namespace Lorvitor.ParameterLibrary.Core
{
  class MethodAndParameters
  {
    public MethodAndParameters(string name = null)
    {
      Name = name;
      // The list starts empty and has no public setter, so callers add to it instead of replacing
      // it.
      Parameters = new List<object>();
    }

    public List<object> Parameters { get; private set; }

    public string Name { get; set; }
  }
}
