// The C1's device class as 016's C1 access point UI plugin names it (LorvitorC1DownloadDevice: in no part), as far as that
// plugin calls it: the id its UI and handlers are keyed by, which must match the C1's device id (097's C1 access point
// plugin, 098's LorvitorC1AccessPoint).
using Lorvitor.ComponentModel;

namespace QuadeZo.QuadeZo.C1
{
    public static class LorvitorC1DownloadDevice
    {
        public const string DefaultId = DeviceUtilities.DeviceIDs.LorvitorC1AccessPoint_Device_ID;
    }
}
