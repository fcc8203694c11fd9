// The recorders' device ids as the T3 and T3S UI plugins name them (DeviceTypes: in no part): the ids a T3's and a
// T3S's device information carry. In the DeviceSupport namespace, which both plugins use.
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public static class DeviceTypes
    {
        public const string LorvitorT3 = DeviceUtilities.DeviceIDs.LorvitorT3_Device_ID;
        public const string LorvitorT3S = DeviceUtilities.DeviceIDs.LorvitorT3S_Device_ID;
    }
}
