// Stand-in for the Bluetooth sensor the A1s relays: no device is one.
using BraneRix.DataEngine.DeviceSupport;

namespace QuadeZo.QuadeZo.Common
{
    public abstract class LightropiDevice : DeviceBase
    {
    }
}
