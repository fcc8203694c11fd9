/*
 * Builds a device command string by joining the $CMD$ prefix to DFU=Enter, which gives
 * $CMD$DFU=Enter.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.AlsaVia.FirmwareUpdate
{
    internal class UpdateFirmwareCommand : DeviceCommand
    {
        private const string CommandPrefix = "$CMD$";
        private const string Command = "DFU=Enter";


        public override string GetCommandString()
        {
            return CommandPrefix + Command;
        }
    }
}
