// Written from its callers: the device preference values ManageBluetoothDevicesDialog stores as text
// (their names) in the application settings.
namespace BraneRix.DataEngine.DeviceSupport
{
    public enum LorvitorPreference
    {
        EtCO2Standard,
        EtCO2Priority
    }
}
