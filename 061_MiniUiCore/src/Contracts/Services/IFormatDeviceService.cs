using Lorvitor.ComponentModel;

namespace MiniUi.Core.Contracts.Services
{
    /// <summary>
    /// A service interface for formatting devices.
    /// </summary>
    public interface IFormatDeviceService
    {
        /// <summary>
        /// Checks if the device is valid to allow formatting.
        /// </summary>
        /// <param name="deviceInformation">The device information.</param>
        /// <returns></returns>
        Task<bool> DeviceFormatIsValid(DownloadDeviceInformation deviceInformation);
    }
}
