using System.IO;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Viewer;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorDownloadTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Download Recording";
            }
        }

        protected override bool Execute(LorvitorCommandContext context)
        {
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

            string[] files = Directory.GetFiles(context.Settings.DevicePath);
            foreach (string file in files)
            {
                string outputFile = Path.Combine(context.Settings.BasePath, Path.GetFileName(file));
                File.Copy(file, outputFile);
            }
            
            context.OpenRecording();

            context.WriteToConsole("Download complete from " + context.Settings.DevicePath);
            return true;
        }
    }
}
