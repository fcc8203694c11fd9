using Lorvitor.ComponentModel;

namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// A string helper, used to create composite strings.
    /// </summary>
    public static class StringFormatHelper
    {
        /// <summary>
        /// A helper to create unique strings about recordings, based on their studies.
        /// </summary>
        /// <param name="deviceInformation"></param>
        /// <returns></returns>
        public static string GetRecordingSerialIdString(DownloadDeviceInformation deviceInformation)
        {
            // A null argument yields "_"; the cast to DeviceInformation only reaches Serial
            // through the base type.
            return deviceInformation?.RecordingID + "_" + ((DeviceInformation)deviceInformation)?.Serial;
        }
    }
}
