// How a remote device is connected to the C1 access point (in no part; written from the access point's use: a recorder
// streaming through the hub is Online, one held by the device app is App). RemoteDevice reads it from the state the C1's
// status reply gives the device.
namespace QuadeZo.QuadeZo.A1.Enums
{
    public enum ConnectionState
    {
        Offline,
        Online,
        App
    }
}
