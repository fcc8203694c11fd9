// The C1's device class as the C1 access point UI plugin calls it: the id its UI and handlers are keyed by.
using Lorvitor.ComponentModel;

namespace QuadeZo.QuadeZo.C1
{
    public static class LorvitorC1DownloadDevice
    {
        public const string DefaultId = DeviceUtilities.DeviceIDs.LorvitorC1AccessPoint_Device_ID;
    }
}
