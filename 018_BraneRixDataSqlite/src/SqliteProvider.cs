using System;
using System.Runtime.CompilerServices;

namespace BraneRix.Data.Sqlite
{
    /// <summary>
    /// Hands Microsoft.Data.Sqlite its native SQLite (sqlite3mc, SQLite with encryption, from SQLite3MC.PCLRaw.lib) once,
    /// when this assembly loads, as the SQLitePCLRaw "bundle" packages do; the bundle for .NET
    /// Framework sets it only when Microsoft.Data.Sqlite first loads, so the provider is set here too.
    /// </summary>
    internal static class SqliteProvider
    {
        [ModuleInitializer]
        internal static void Init()
        {
            // Without the native library only SQLite use fails (when a connection opens), not
            // every other class of this assembly.
            try
            {
                SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_sqlite3mc());
            }
            catch (DllNotFoundException)
            {
            }
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks a module initializer for the C# compiler (the attribute is not in .NET Framework 4.8).</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
