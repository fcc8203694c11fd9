/*
 * Converts a recorder's raw files into a recording. It checks the /rawfilespath folder and reads a
 * device description from it only when the folder's status is ContainsStudy. It then builds that
 * device's download device and downloads into a new recording under the application's download
 * folder. Every failure goes through WriteErrorAndReturn with code 0, and success prints the
 * recording's path and yields true. All work runs synchronously, and the result is wrapped in an
 * already completed Task.
 */
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SelveZa.Utilities;
using System.IO;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /convertrawfiles: converts a device's raw files at /rawfilespath into a recording.
    /// The folder is read as a recorder's drive is (its DEVICE.INI and signal files),
    /// and the device's download plugin converts the files into a recording in the download folder, as a download does.
    /// </summary>
    internal class LorvitorConvertRawFilesTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get { return "Convert Raw Files"; }
        }
        public override string Description
        {
            get { return "Converts a device's raw files to a recording"; }
        }
        public override string[] Usages
        {
            get { return new[] { "/convertrawfiles /rawfilespath <raw_files_path>" }; }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            // Directory.Exists returns false for a null or empty path, so an unset setting ends
            // here too.
            if (!Directory.Exists(context.Settings.RawFilesPath))
                return Task.FromResult(context.WriteErrorAndReturn(0, "Raw files path is not set or does not exist."));

            var folder = Path.GetFullPath(context.Settings.RawFilesPath);
            // Any status other than ContainsStudy leaves info null, so the INI is never read and
            // the "no device" error follows.
            var info = LorvitorDownloadDeviceUtilities.GetStatus(folder) == DownloadStatus.ContainsStudy ? LorvitorDownloadDeviceUtilities.GetDeviceInfoFromIni(folder) : null;
            var device = info == null ? null : ConsoleDeviceUtilities.CreateDownloadDevice(context, info);
            if (device == null)
                return Task.FromResult(context.WriteErrorAndReturn(0, "No device raw files found at: " + context.Settings.RawFilesPath));

            var path = RecordingCreator.GetDownloadPath(context.Application.Settings.DownloadFolder, device);
            // The recording is created and attached to the device before Download, so the download
            // has a recording to fill.
            device.Recording = RecordingCreator.CreateFromDevice(path, device, context.Application.DefaultWritableFileFormat,
                context.Application.Plugins.FindByType(PluginType.FileFormat), true);
            device.Download();
            // The flag is read before Close, while the recording it belongs to is still open.
            var cancelled = device.Recording.DownloadWasCancelled;
            device.Recording.Close();
            if (cancelled)
                return Task.FromResult(context.WriteErrorAndReturn(0, "Converting the raw files failed: " + context.Settings.RawFilesPath));

            context.WriteToConsole("Recording written to: " + path);
            return Task.FromResult(true);
        }
    }
}
