using Lorvitor.ApplicationModel;
using System.IO;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /download: copies the recording files of the device at /device into the /recording folder and opens it (the new-API
    /// port of 127's older BraneRix.Viewer task of this name).
    /// </summary>
    internal class LorvitorDownloadTask : LorvitorCommandLineTask
    {
        public override string Name => "Download Recording";
        public override string Description => "Downloads a recording from a device";
        public override string[] Usages => new[] { "/device <device_path> /download " + ComponentModel.ArgumentStrings.OpenRecording };

        protected override async Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (string.IsNullOrEmpty(context.Settings.BasePath))
                return context.WriteErrorAndReturn(100, "Destination path not set. Use the /recording switch followed by a path");

            if (!File.Exists(Path.Combine(context.Settings.DevicePath ?? string.Empty, "Device.ini")))
                return context.WriteErrorAndReturn(101, "Source is not a device.");

            foreach (string file in Directory.GetFiles(context.Settings.DevicePath))
                File.Copy(file, Path.Combine(context.Settings.BasePath, Path.GetFileName(file)));

            await context.OpenRecording();
            context.WriteToConsole("Download complete from " + context.Settings.DevicePath);
            return true;
        }
    }
}
