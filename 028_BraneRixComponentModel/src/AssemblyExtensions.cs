using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Assembly Extensions
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Loads the types in a try-catch block
        /// </summary>
        /// <param name="assembly">Assembly to load</param>
        /// <returns>Types list</returns>
        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly)
        {
            // The parameter name passed to the exception comes from a resource string, not from
            // nameof.
            if (assembly == null)
            {
                throw new ArgumentNullException(ComponentModelStrings.AssemblyTag);
            }
            try
            {
                // GetTypes throws when any single type fails to load, so the catch still returns
                // the types that did load.
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types that failed to load appear as null entries in the array and are filtered
                // out.
                return e.Types.Where(t => t != null);
            }
        }
    }
}
