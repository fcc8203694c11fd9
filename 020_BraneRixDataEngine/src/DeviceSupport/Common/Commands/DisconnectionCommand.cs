/*
 * Builds the command that tells the device to disconnect from the sensor with the given Bluetooth
 * address.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// A command that instructs the device to disconnect from an encapsulated sensor
    /// </summary>
    public class DisconnectionCommand : DeviceCommand
    {
        #region Fields

        private const string CommandPrefix = "$CMD$";

        private const string Command = "SensorDisconnect={0}";

        private readonly string _bluetoothDeviceAddress;
        #endregion Fields

        #region Constructors

        public DisconnectionCommand(string bluetoothDeviceAddress)
        {
            _bluetoothDeviceAddress = bluetoothDeviceAddress;
        }

        #endregion Constructors

        #region Public Methods

        public override string GetCommandString()
        {
            // Gives '$CMD$SensorDisconnect=' followed by the address; the constructor does not
            // check it, so a null address is formatted as an empty string.
            return CommandPrefix + string.Format(Command, _bluetoothDeviceAddress);
        }

        #endregion Public Methods
    }
}
