/*
 * Calls the public method with the given name on the owner's runtime type, passing the stored
 * parameters in order.
 */
using System.Linq;
using System.Reflection;

namespace Lorvitor.ParameterLibrary.Core
{
  static class Invoker
  {
    internal static object InvokeMethod(object methodOwner, MethodAndParameters methodInfo)
    {
      return methodOwner.GetType().GetMethod(methodInfo.Name).Invoke(methodOwner, methodInfo.Parameters.ToArray());
    }
  }
}
