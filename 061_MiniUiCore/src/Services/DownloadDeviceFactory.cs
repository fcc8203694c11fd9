/*
 * Finds the device plugin by the information's Id and returns the device that plugin creates,
 * paired with the plugin's family.
 */
using MiniUi.Core.Contracts.Services;

using Lorvitor.ComponentModel;

namespace MiniUi.Core.Services;

/// <inheritdoc cref="IDownloadDeviceFactory"/>
public class DownloadDeviceFactory : IDownloadDeviceFactory
{
    /// <inheritdoc cref="IDownloadDeviceFactory.CreateFromDeviceInformation"/>
    public (IDownloadDevice, DeviceFamily) CreateFromDeviceInformation(DeviceInformation? deviceInformation)
    {
        var devicePlugin = PluginUtilities.GetDevicePlugin(deviceInformation?.Id);
        // The as cast yields null instead of throwing when the created device is not an
        // IDownloadDevice.
        return (devicePlugin.CreateDevice(deviceInformation) as IDownloadDevice, devicePlugin.Family);
    }
}
