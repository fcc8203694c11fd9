/*
 * Plain settable record of device identity fields: hardware, type, firmware, serial, friendly name
 * and a licence flag, filled by parsing a device INI model.
 */
namespace BraneRix.DataEngine.DeviceSupport
{
    public class DeviceIniParseResult
    {
        public string HardwareVersion
        { get; set; }

        public string DeviceType
        { get; set; }

        public string FirmwareVersion
        { get; set; }

        public string DeviceSerial
        { get; set; }

        public string ConfiguredFriendlyName
        { get; set; }

        public bool IsLicensed
        { get; set; }
    }
}
