/*
 * Lists the types of an assembly even when some cannot be loaded: if GetTypes throws
 * ReflectionTypeLoadException, the types that did load are returned and the null slots for failed
 * ones are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorvitor.SystemUtilities.Extensions
{
    public static class AssemblyExtensions
    {
        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
