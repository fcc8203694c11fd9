// How a remote device is connected to the C1 access point: Online through the hub, App when held by the device app.
namespace QuadeZo.QuadeZo.A1.Enums
{
    public enum ConnectionState
    {
        Offline,
        Online,
        App
    }
}
