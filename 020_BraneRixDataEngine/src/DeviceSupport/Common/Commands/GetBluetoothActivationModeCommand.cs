/*
 * Builds the query for the activation mode last set on the device, with the Bluetooth address
 * after the semicolon, and parses the mode from one reply character.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;
    using System;

    /// <summary>
    /// Get the last set Bluetooth activation mode on the device.
    /// </summary>
    public class GetBluetoothActivationModeCommand : DeviceCommand
    {
        #region Fields

        private const string CommandPrefix = "$CMD$";

        private const string Command = "OximeterActivationModeStatus=?;{0}" ;
        
        /// <summary>
        /// Index 34 is the character right after '=' in a reply beginning
        /// '$CMD$OximeterActivationModeStatus='.
        /// </summary>
        private const int ResponseIndex = 34;
        
        private readonly string _bluetoothDeviceAddress;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A command that gets the activation mode from the device
        /// </summary>
        public GetBluetoothActivationModeCommand(string bluetoothDeviceAddress)
        {
	        if(bluetoothDeviceAddress == null)
	        {
		        throw new ArgumentNullException("Input argument can't be null.");
	        }

	        _bluetoothDeviceAddress = bluetoothDeviceAddress;
        }

        #endregion Constructors

        #region Public Methods

	    public override string GetCommandString()
	    {
		    // For an address a, the result is '$CMD$OximeterActivationModeStatus=?;' followed by
		    // a.
		    return CommandPrefix + String.Format(Command, _bluetoothDeviceAddress);
	    }

        #endregion Public Methods

        public static bool ParseActivationMode(string command, out ActivationMode activationMode)
        {
            // The single character is parsed as a name or a number, so a digit such as '2'
            // succeeds with value 2 even if ActivationMode defines no such member. A too-short
            // reply throws rather than returning false.
            return Enum.TryParse(command[ResponseIndex].ToString(), out activationMode);
        }
    }
}
