using Lorvitor.SelveZa.Utilities;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// The USB-media ejector the /eject task calls: it finds the device at the path as /scan and /info do
    /// (ConsoleDeviceUtilities.ScanDrive) and ejects it through its download device; a path that names no device ejects nothing (false).
    /// </summary>
    public class EjectUSBMedia
    {
        private readonly string _devicePath;

        public EjectUSBMedia(string devicePath) { _devicePath = devicePath; }

        public bool Eject()
        {
            var info = ConsoleDeviceUtilities.ScanDrive(null, _devicePath);
            var device = info == null ? null : ConsoleDeviceUtilities.CreateDownloadDevice(null, info);
            return device != null && device.Eject(false).Result;
        }
    }
}
