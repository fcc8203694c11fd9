using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport; 
using BraneRix.Viewer;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorEjectTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Eject Device";
            }
        }

        protected override bool Execute(LorvitorCommandContext context)
        {
            if (string.IsNullOrEmpty(context.Settings.DevicePath))
                return true;

            EjectUSBMedia usbMedia = new EjectUSBMedia(context.Settings.DevicePath);
            usbMedia.Eject();

            context.WriteToConsole("Device Ejected: " + context.Settings.DevicePath);
            
            return true;
        }
    }
}
