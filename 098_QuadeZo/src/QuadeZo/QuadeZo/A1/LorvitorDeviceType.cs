// Lorvitor device type ids (in no part; written from A1PortableDeviceInformation's use): the A1's type id is
// the one 098's A1 WPD download device gives as its TypeID ("LorvitorA1").
namespace QuadeZo.QuadeZo.A1
{
    internal static class LorvitorDeviceType
    {
        internal const string WOZA1 = "LorvitorA1";
        internal const string LorvitorB3 = "LorvitorB3"; // A1Utilities: a device whose friendly name starts with SETUP (the name as its text)
    }
}
