/*
 * Reads device identity, licensing and board versions from the DeviceInfo and DigitalBoard
 * sections of an INI model, and returns them as a DeviceIniParseResult.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.IniFile;

namespace BraneRix.DataEngine.DeviceSupport
{
    public static class DeviceIniParser
    {
        public static DeviceIniParseResult Parse(IniModel iniModel)
        {
            var deviceSerial = iniModel.GetValueOrEmptyString("DeviceInfo", "SerialNumber");
            var deviceType = iniModel.GetValueOrEmptyString("DeviceInfo", "Type");
            var configuredFriendlyName = iniModel.GetValueOrEmptyString("DeviceInfo", "FriendlyName");
            var licensed = iniModel.GetValueOrEmptyString("DeviceInfo", "Licensed");
            var isLicensed = false;

            // Only an integer value of exactly 1 counts as licensed; "2", "yes" or an empty value
            // all leave it false.
            if (int.TryParse(licensed, out var isLicensedResult))
            {
                isLicensed = (isLicensedResult == 1);
            }

            var firmwareVersion = iniModel.GetValueOrEmptyString("DigitalBoard", "Firmware");
            var electronicVersion = iniModel.GetValueOrEmptyString("DigitalBoard", "ElectronicVersion");
            var hardwareVersion = iniModel.GetValueOrEmptyString("DigitalBoard", "HardwareVersion");

            // ElectronicVersion takes priority over HardwareVersion, which takes priority over
            // Version. Example: an empty ElectronicVersion with HardwareVersion "B" gives "B".
            var hardwareVersionResult = !string.IsNullOrEmpty(electronicVersion) ? electronicVersion : hardwareVersion;

            if (string.IsNullOrEmpty(hardwareVersionResult))
            {
                hardwareVersionResult = iniModel.GetValueOrEmptyString("DigitalBoard", "Version");
            }

            var result = new DeviceIniParseResult
            {
                FirmwareVersion = firmwareVersion,
                DeviceSerial = deviceSerial,
                DeviceType = deviceType,
                ConfiguredFriendlyName = configuredFriendlyName,
                HardwareVersion = hardwareVersionResult,
                IsLicensed = isLicensed
            };
            return result;
        }
    }
}
