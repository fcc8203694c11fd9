/*
 * Builds the command that configures the sensor with the given Bluetooth address to turn off once
 * disconnected.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// A command which enables the sensor to be turned off after its disconnection
    /// </summary>
    public class TurnOffOnDisconnectCommand : DeviceCommand
    {
        #region Fields

        private const string CommandPrefix = "$CMD$";

        private const string Command = "SensorDisconnectConfig={0}";

        private readonly string _bluetoothDeviceAddress;
        #endregion Fields

        #region Constructors

        public TurnOffOnDisconnectCommand(string bluetoothDeviceAddress)
        {
            _bluetoothDeviceAddress = bluetoothDeviceAddress;
        }

        #endregion Constructors

        #region Public Methods

        public override string GetCommandString()
        {
            // Gives '$CMD$SensorDisconnectConfig=' followed by the address; nothing else is
            // encoded, and a null address is formatted as an empty string.
            return CommandPrefix + string.Format(Command, _bluetoothDeviceAddress);
        }
#endregion Public Methods
    }
}
