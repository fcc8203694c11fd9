/*
 * Ejects the removable drive at the device path through EjectUSBMedia and prints the path.
 */
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /eject: ejects the USB device at /device.
    /// </summary>
    internal class LorvitorEjectTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Eject Device";
            }
        }
        public override string Description
        {
            get { return "Ejects a device"; }
        }
        public override string[] Usages
        {
            get { return new[] { "/device <device_path> /eject" }; }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            // With no device path there is nothing to eject, and the task still reports success.
            if (string.IsNullOrEmpty(context.Settings.DevicePath))
                return Task.FromResult(true);

            EjectUSBMedia usbMedia = new EjectUSBMedia(context.Settings.DevicePath);
            usbMedia.Eject();

            context.WriteToConsole("Device Ejected: " + context.Settings.DevicePath);
            
            // Success is returned after Eject without any check of its outcome.
            return Task.FromResult(true);
        }
    }
}
