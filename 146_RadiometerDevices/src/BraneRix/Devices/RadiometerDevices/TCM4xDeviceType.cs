/*
 * Lists the two monitor models that decoders and recording templates are built for.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine.Bluetooth;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.RadiometerDevices
{
    public enum TCM4xDeviceType
    {
        TCM4,
        TCM40,
    }
}
