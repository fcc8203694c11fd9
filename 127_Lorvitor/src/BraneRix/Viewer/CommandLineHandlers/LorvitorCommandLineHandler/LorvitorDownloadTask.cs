/*
 * Copies every file at the top level of the device folder into the destination base path, then
 * asks the context to open the recording and reports completion on the console. A folder counts as
 * a device only if a Device.ini file sits at its root.
 */
using System.IO;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /download: copies the recording files of the device at /device into the /recording folder and opens it.
    /// </summary>
    internal class LorvitorDownloadTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Download Recording";
            }
        }
        public override string Description
        {
            get { return "Downloads a recording from a device"; }
        }
        public override string[] Usages
        {
            get { return new[] { "/device <device_path> /download " + ComponentModel.ArgumentStrings.OpenRecording }; }
        }

        protected override async Task<bool> Execute(ILorvitorCommandContext context)
        {
            // BasePath, set by the /d switch, is the copy destination and must be set.
            if (string.IsNullOrEmpty(context.Settings.BasePath))
            {
                context.WriteError(100, "Destination path not set. Use the /d switch followed by a path", string.Empty);
                return false;
            }

            string path = Path.Combine(context.Settings.DevicePath, "Device.ini");

            if (!File.Exists(path))
            {
                context.WriteError(101, "Source is not a device.", string.Empty);
                return false;
            }

            // Only top-level files are copied, not subfolders. File.Copy does not overwrite, so a
            // file that already exists with the same name throws out of Execute.
            string[] files = Directory.GetFiles(context.Settings.DevicePath);
            foreach (string file in files)
            {
                string outputFile = Path.Combine(context.Settings.BasePath, Path.GetFileName(file));
                File.Copy(file, outputFile);
            }
            
            // The recording is opened only after every file has been copied.
            await context.OpenRecording();

            context.WriteToConsole("Download complete from " + context.Settings.DevicePath);
            return true;
        }
    }
}
