using Lorvitor.ComponentModel;
using System.IO.Abstractions;

namespace MiniUi.Core.Models
{
    /// <summary>
    /// Sets default logging values to be used by serilog configs on startup
    /// </summary>
    public static class LoggingDefaults
    {
        private static IFileSystem? _fileSystem;

        /// <summary>
        /// Initialize the class before use.
        /// </summary>
        /// <param name="fileSystem"></param>
        public static void Initialize(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Read once when the class is first used, independent of Initialize.
        /// </summary>
        private static readonly string LocalApplicationData = ComponentModelUtilities.LocalApplicationPath;

        public static string SerilogFileMessageTemplate =>
            "{Timestamp:o} [{Level:u3}] ({SourceContext}) {Message}{NewLine}{Exception}";

        public static string GetLogPath(string name = "lorvitor_confUi.log")
        {
            // Falls back to System.IO.Path when Initialize has not been called, so log setup works
            // before the file system is set.
            return _fileSystem?.Path.Combine(LocalApplicationData, "logs", "detailed", name)
                   ?? Path.Combine(LocalApplicationData, "logs", "detailed", name);
        }
    }
}
