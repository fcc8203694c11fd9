/*
 * Calls a public method on an object by name through reflection, passing the collected parameters
 * as arguments.
 */
using System;
using System.Linq;
using System.Reflection;

namespace BraneRix.ParameterLibrary.Core
{
    internal static class Invoker
    {
        internal static Object InvokeMethod(Object methodOwner, MethodAndParameters methodInfo)
        {
            var method = methodOwner.GetType().GetMethod(methodInfo.Name);
            return method.Invoke(methodOwner, methodInfo.Parameters.ToArray());
        }
    }
}
