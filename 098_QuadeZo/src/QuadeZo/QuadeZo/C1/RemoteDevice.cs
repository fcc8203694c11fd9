using System;

namespace QuadeZo.QuadeZo.C1
{
    /// <summary>
    /// Immutable snapshot of a device seen on a channel stream; all values are set once in the
    /// constructor and only readable afterwards.
    /// </summary>
    public class RemoteDevice
    {
        /// <summary>
        ///     RemoteDevice detected on one of the streams in the channel
        /// </summary>
        public RemoteDevice(String type, String address, Int32 port, String status, Boolean bluetoothConnected,
            String streamType)
        {
            Type = type;
            Address = address;
            Port = port;
            Status = status;
            BluetoothConnected = bluetoothConnected;
            StreamType = streamType;
        }

        public String Type { get; private set; }

        public String Address { get; private set; }

        public Int32 Port { get; private set; }

        public String Status { get; private set; }

        /// <summary>How the device is connected to the hub: the state its status names (Online, App), else Offline.</summary>
        public A1.Enums.ConnectionState ConnectionState => Enum.TryParse(Status, true, out A1.Enums.ConnectionState state) ? state : A1.Enums.ConnectionState.Offline;

        public Boolean BluetoothConnected { get; private set; }

        public String StreamType { get; private set; }
    }
}
