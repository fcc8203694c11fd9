/*
 * Builds a sensor-connection status query that carries the Bluetooth address after the query's
 * semicolon, and turns one character of the device's reply into a ConnectionStatusResponse. The
 * reply character's code is matched against the enum values, and any undefined code becomes
 * Unknown.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Commands
{
    using Lorvitor.ComponentModel;
    using System;

    /// <summary>
    /// A command that checks if the device is connected to an encapsulated sensor
    /// </summary>
    public class ConnectionStatusCheckCommand : DeviceCommand
    {
        #region Fields

        private const string Command = "$CMD$SensorConnectStatus=?;{0}";

        /// <summary>
        /// Index 25 is the character right after '=' in a reply beginning
        /// '$CMD$SensorConnectStatus='.
        /// </summary>
        private const int ResponseIndex = 25;

        private readonly string _bluetoothDeviceAddress;

        #endregion Fields

        #region Enumerations

        /// <summary>
        /// The values are character codes, so a reply character '1' (code 49) maps to Connected.
        /// The aliases share values, so NotFound == NotConnected is true.
        /// </summary>
        public enum ConnectionStatusResponse
        {
            NotConnected = 48,
            Connected = 49,
            AnotherSensorConnected = 50,
            Error = 57,
            CommandNotParsed = 63,
            Unknown = 64,
            // the later command protocol's names: the same states
            NotFound = NotConnected,
            ConnectedToOtherDevice = AnotherSensorConnected,
            // later codes this protocol never gives
            Connecting = 65,
            Connected3rd = 66,
            Connected4th = 67
        }

        #endregion Enumerations

        #region Constructors

        public ConnectionStatusCheckCommand(string bluetoothDeviceAddress)
        {
            // A null address is rejected here rather than formatted as empty.
            if (bluetoothDeviceAddress == null) throw new ArgumentNullException(nameof(bluetoothDeviceAddress));
            _bluetoothDeviceAddress = bluetoothDeviceAddress;
        }

        #endregion Constructors

        #region Public Methods

        public override string GetCommandString()
        {
            return string.Format(Command, _bluetoothDeviceAddress);
        }

        /// <summary>
        /// A reply shorter than 26 characters throws IndexOutOfRangeException before the IsDefined
        /// check runs.
        /// </summary>
        public static ConnectionStatusResponse ReadDeviceResponse(string command)
        {
            int status = command[ResponseIndex];
            if (Enum.IsDefined(typeof(ConnectionStatusResponse), status))
            {
                return (ConnectionStatusResponse)status;
            }
            return ConnectionStatusResponse.Unknown;
        }
        #endregion Public Methods
    }
}
