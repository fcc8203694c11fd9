using Lorvitor.ComponentModel;

namespace MiniUi.Core.Contracts.Services
{
    /// <summary>
    /// A factory for downloadable devices.
    /// </summary>
    public interface IDownloadDeviceFactory
    {
        /// <summary>
        /// Creates a downloadable device with a family from the device information if possible.
        /// </summary>
        /// <param name="deviceInformation">The device information from which to create the device.</param>
        /// <returns>
        /// A tuple with the downloadable device and its family.
        /// </returns>
        (IDownloadDevice, DeviceFamily) CreateFromDeviceInformation(
            DeviceInformation deviceInformation);
    }
}
