using Microsoft.Extensions.Logging;

using MiniUi.Core.Helpers;

using Lorvitor.ComponentModel;

using System;

namespace MiniUi.Core.ViewModels;

/// <summary>
/// ViewModel for the download device
/// </summary>
public class DownloadDeviceViewModel
{
    private readonly DownloadDeviceInformation _deviceInformation;
    private readonly ILogger<DownloadDeviceViewModel> _logger;

    /// <summary>
    /// Returns the <see cref="DeviceFamily"/> of <see cref="DownloadDevice"/>
    /// </summary>
    public DeviceFamily? DeviceFamily { get; private set; }

    /// <summary>
    /// Returns the <see cref="DeviceGeneration"/> of <see cref="DownloadDevice"/>
    /// </summary>
    public DeviceGeneration DeviceGeneration { get;  }

    /// <summary>
    /// Returns the <see cref="DownloadDevice"/> of the device
    /// </summary>
    public IDownloadDevice DownloadDevice { get; set; }

    /// <summary>
    /// Returns the <see cref="RecordingProperties"/> of the device
    /// </summary>
    public PropertyBag RecordingProperties { get; set; }

    /// <summary>
    /// Returns the <see cref="DownloadDeviceInformation"/> of the device
    /// </summary>
    public DownloadDeviceInformation DeviceInformation => _deviceInformation;

    /// <summary>
    /// default constructor with logger injection
    /// </summary>
    /// <param name="logger"></param>
    public DownloadDeviceViewModel(ILogger<DownloadDeviceViewModel> logger, DownloadDeviceInformation deviceInformation)
    {
        _logger = logger;
        _deviceInformation = deviceInformation;

        // Without an Id no plugin lookup is attempted, so DeviceFamily stays null,
        // DeviceGeneration stays default and DownloadDevice stays null.
        if (_deviceInformation != null && !string.IsNullOrEmpty(_deviceInformation.Id))
        {
            _logger.LogInformation("Device information with serial {Serial}", _deviceInformation.Serial);

            // The plugin is looked up three times for the same Id; each lookup must resolve to the
            // same plugin or family, generation and device could disagree.
            var d = PluginUtilities.GetDevicePlugin(DeviceInformation.Id);
            DeviceFamily = d.Family;
          
            DeviceGeneration = PluginUtilities.GetDevicePlugin(DeviceInformation.Id).Generation;
            
            // The as cast yields null rather than throwing when the plugin's device is not an
            // IDownloadDevice, so callers must check DownloadDevice for null.
            DownloadDevice = PluginUtilities.GetDevicePlugin(DeviceInformation.Id)
                .CreateDevice(_deviceInformation) as IDownloadDevice;
        }
        else
            _logger.LogInformation("No device information");

        _logger.LogCallerInfo();
    }

    /// <summary>
    /// Returns if device information is populated
    /// </summary>
    public bool IsConnectedDevice => _deviceInformation != null;
    /// <summary>
    /// Returns the firmware version string or String.Empty if no device connected
    /// </summary>
    public string FirmwareVersion => _deviceInformation?.FirmwareVersion ?? string.Empty;

    /// <summary>
    /// Returns the serial or Empty if not connected
    /// </summary>
    public string Serial => _deviceInformation?.Serial ?? string.Empty;

    /// <summary>
    /// Returns the device display string based on the connected device
    /// </summary>
    public string ConnectedDeviceDisplayString
    {
        get
        {
            // A null device gives an empty string instead of a localized lookup with a null
            // resource key.
            if (!IsConnectedDevice)
                return "";

            // The resource string comes from the device Id, so a connected device whose Id is
            // empty still reaches this lookup.
            return ResourceExtensions.GetLocalized(ConnectedTypeResourceString);
        }
    }

    /// <summary>
    /// Returns the localized device connected string 
    /// </summary>
    public string DeviceConnectedDisplayString => string.Format("FormatString_DeviceConnected".GetLocalized(), ConnectedDeviceDisplayString);

    /// <summary>
    /// Returns the if the device is a T3 device
    /// </summary>
    public bool IsT3Device => DeviceFamily.HasValue && DeviceFamily == Lorvitor.ComponentModel.DeviceFamily.T3;

    /// <summary>
    /// Returns the if the device is an A1 device
    /// </summary>   
    public bool IsA1Device => DeviceFamily != null && DeviceFamily == Lorvitor.ComponentModel.DeviceFamily.A1;
    
    /// <summary>
    /// returns the device resource string
    /// </summary>
    public string ConnectedTypeResourceString => ResourceStringHelper.DeviceIdToResourceString(_deviceInformation?.Id);

    /// <summary>
    /// returns the asset path for the device diagram
    /// </summary>
    public string ConnectedDeviceDiagramAssetPath => ResourceStringHelper.ResourceStringToImageAssetPath(ConnectedTypeResourceString);
}
