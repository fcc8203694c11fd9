using Lorvitor.ComponentModel;
using MiniUi.Core.Models;

namespace MiniUi.Core.Contracts.Services
{
    /// <summary>
    /// Describes a service for configuring recording devices
    /// </summary>
    public interface IConfigureDeviceService
    {
        /// <summary>
        /// Configures the device based on the start time, number of nights and duration
        /// </summary>
        /// <param name="deviceInformation"></param>
        /// <param name="context">The configuration context to use</param>
        /// <returns></returns>
        Task<bool> Configure(DownloadDeviceInformation deviceInformation, IConfigureContext context);
    }
}
