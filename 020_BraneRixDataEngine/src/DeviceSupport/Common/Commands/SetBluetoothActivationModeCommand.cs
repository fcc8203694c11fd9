namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;

    /// <summary>
    /// A command which sets the activation mode for Bluetooth.
    /// </summary>
    public class SetBluetoothActivationModeCommand : DeviceCommand
    {
        #region Fields

        private const string CommandPrefix = "$CMD$";

        private const string Command = "OximeterActivationModeSet={0};{1}" ;
        
        private readonly ActivationMode _activationMode;
        
        private readonly string _bluetoothDeviceAddress;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A command that sets the activation mode on the device
        /// </summary>
        public SetBluetoothActivationModeCommand(ActivationMode activationMode, string bluetoothDeviceAddress)
        {
            _activationMode = activationMode;
            _bluetoothDeviceAddress = bluetoothDeviceAddress;
        }

        #endregion Constructors

        #region Public Methods

        public override string GetCommandString()
        {
            // The mode is sent as its integer value, for example 2 rather than its name.
            return CommandPrefix + string.Format(Command, (int) _activationMode, _bluetoothDeviceAddress);
        }

        #endregion Public Methods
    }
}
