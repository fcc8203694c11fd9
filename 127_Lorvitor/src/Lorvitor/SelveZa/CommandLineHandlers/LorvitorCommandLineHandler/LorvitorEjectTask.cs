using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /eject: ejects the USB device at /device (the new-API port of 127's older BraneRix.Viewer task of this name).
    /// </summary>
    internal class LorvitorEjectTask : LorvitorCommandLineTask
    {
        public override string Name => "Eject Device";
        public override string Description => "Ejects a device";
        public override string[] Usages => new[] { "/device <device_path> /eject" };

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (string.IsNullOrEmpty(context.Settings.DevicePath))
                return Task.FromResult(true);

            if (!new EjectUSBMedia(context.Settings.DevicePath).Eject())
                return Task.FromResult(context.WriteErrorAndReturn(0, "Device not found: " + context.Settings.DevicePath));

            context.WriteToConsole("Device Ejected: " + context.Settings.DevicePath);
            return Task.FromResult(true);
        }
    }
}
