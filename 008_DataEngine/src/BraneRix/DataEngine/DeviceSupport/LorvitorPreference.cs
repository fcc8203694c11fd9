// Written for this build: the device preference values ManageBluetoothDevicesDialog stores as text
// (their names) in the application settings; in no part.
namespace BraneRix.DataEngine.DeviceSupport
{
    public enum LorvitorPreference
    {
        EtCO2Standard,
        EtCO2Priority
    }
}
