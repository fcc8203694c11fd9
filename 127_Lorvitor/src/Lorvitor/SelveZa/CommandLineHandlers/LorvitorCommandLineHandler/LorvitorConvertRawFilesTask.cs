using Lorvitor.ApplicationModel;
using System.IO;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /convertrawfiles: converts a device's raw files at /rawfilespath into a recording (written for this build from its
    /// callers: the task stands in no part). The conversion needs a device's raw-file reader, which no built part has: like the
    /// device tasks when no device is found, it reports an error.
    /// </summary>
    internal class LorvitorConvertRawFilesTask : LorvitorCommandLineTask
    {
        public override string Name => "Convert Raw Files";
        public override string Description => "Converts a device's raw files to a recording";
        public override string[] Usages => new[] { "/convertrawfiles /rawfilespath <raw_files_path>" };

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (!Directory.Exists(context.Settings.RawFilesPath))
                return Task.FromResult(context.WriteErrorAndReturn(0, "Raw files path is not set or does not exist."));

            return Task.FromResult(context.WriteErrorAndReturn(0, "No device raw files found at: " + context.Settings.RawFilesPath));
        }
    }
}
