// Written from its callers: two namespaces the part's usings name (TCM4Device's
// BraneRix.Devices.RadiometerDevices.TCMDecoding, TCM4xDeviceType's BraneRix.DataEngine.Bluetooth); no type of them is used.
namespace BraneRix.Devices.RadiometerDevices.TCMDecoding { }
namespace BraneRix.DataEngine.Bluetooth { }
