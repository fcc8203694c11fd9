/*
 * Maps platform device IDs to resource lookup keys, and those keys to device image asset paths.
 * The output of DeviceIdToResourceString is the input ResourceStringToImageAssetPath matches on;
 * an unrecognized ID becomes Device_None, which then resolves to the generic image.
 */
namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// String helper class to return helpful resource strings.
    /// </summary>
    public class ResourceStringHelper
    {
        /// <summary>
        /// These constants are the resource keys and also the case labels of the image lookup, so
        /// renaming one changes both.
        /// </summary>
        public const string Device_None = "Device_None";
        public const string Device_LorvitorA1 = "Device_LorvitorA1";
        public const string Device_LorvitorA1s = "Device_LorvitorA1s";
        public const string Device_LorvitorT3 = "Device_LorvitorT3";
        public const string Device_LorvitorT3s = "Device_LorvitorT3s";
        public const string Device_Elratro3150BLE = "Device_Elratro3150BLE";
        public const string Device_Elratro3150 = "Device_Elratro3150";

        /// <summary>
        /// Returns a string with the application lookup key for a device.
        /// </summary>
        /// <param name="deviceId">The device ID defined in the platform code.</param>
        /// <returns></returns>
        public static string DeviceIdToResourceString(string deviceId)
        {
            // Matching is exact and case-sensitive; for example "TelmeTec.A1SOnlineDevice" is not
            // listed and yields Device_None.
            return deviceId switch
            {
                "TelmeTec.A1Device" => Device_LorvitorA1,
                "TelmeTec.A1SDevice" => Device_LorvitorA1s,
                "TelmeTec.T3Device" => Device_LorvitorT3,
                "TelmeTec.T3SDevice" => Device_LorvitorT3s,
                "TelmeTec.Elratro3150BLEOximeter" => Device_Elratro3150BLE,
                "TelmeTec.Elratro3150Oximeter" => Device_Elratro3150,
                // Default legacy behaviour
                _ => Device_None
            };
        }

        /// <summary>
        /// white picks the white-line or black-line SVG for the T3 and A1 families; the oximeter
        /// PNG and the generic fallback ignore it.
        /// </summary>
        public static string ResourceStringToImageAssetPath(string resourceString, bool white = true)
        {
            // The plain and S variants of a family share one image; for example Device_LorvitorT3
            // gets the T3s asset.
            string path = resourceString switch
            {
                Device_LorvitorT3 or Device_LorvitorT3s => white ? "/Assets/Devices/LorvitorT3sWhiteLine.svg" : "/Assets/Devices/LorvitorT3sBlackLine.svg",
                Device_LorvitorA1 or Device_LorvitorA1s => white ? "/Assets/Devices/LorvitorA1sWhiteLine.svg" : "/Assets/Devices/LorvitorA1sBlackLine.svg",
                Device_Elratro3150 or Device_Elratro3150BLE => "/Assets/Devices/Elratro-Oximeter-3150.png",
                // Default legacy behaviour
                _ => "/Assets/Devices/LorvitorGenericWhiteLine.svg",
            };

            return path;
        }
    }
}
