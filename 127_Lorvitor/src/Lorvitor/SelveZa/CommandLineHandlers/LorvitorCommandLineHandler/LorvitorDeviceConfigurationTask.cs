using Lorvitor.ApplicationModel;
using System.IO;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /configure: writes the XML configuration file's recording setup to the T3 device at /device (the new-API port of the
    /// checks of 127's older BraneRix.Viewer task of this name). The device's setup is made from its Device.ini through
    /// ASDBConfiguration (089, left out there), so in this build no device configuration is made: error 602, as the older task
    /// gives when the device's Device.ini can't be read.
    /// </summary>
    internal class LorvitorDeviceConfigurationTask : LorvitorCommandLineTask
    {
        public override string Name => "Configure Device";
        public override string Description => "Configures a device from an XML configuration file";
        public override string[] Usages => new[] { "/device <device_path> /configure <configuration.xml>" };

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (string.IsNullOrEmpty(context.Settings.DevicePath))
                return Task.FromResult(context.WriteErrorAndReturn(600, "Device path not set."));

            if (!File.Exists(context.Settings.ConfigureDevicePath))
                return Task.FromResult(context.WriteErrorAndReturn(601, "Device path not set."));

            return Task.FromResult(context.WriteErrorAndReturn(602, "Failed to open device.ini on the T3 device"));
        }
    }
}
