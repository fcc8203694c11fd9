// Lorvitor device type ids, written from A1PortableDeviceInformation's use.
namespace QuadeZo.QuadeZo.A1
{
    internal static class LorvitorDeviceType
    {
        internal const string WOZA1 = "LorvitorA1";
        // a device whose friendly name starts with SETUP
        internal const string LorvitorB3 = "LorvitorB3";
    }
}
