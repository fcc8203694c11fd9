/*
 * Supplies the two device steps that ConfigureDeviceServiceBase.Configure calls, GetDevice first
 * and ConfigureDeviceExternal last. GetDevice builds the device through the injected factory and
 * keeps only the device from the (device, family) tuple. ConfigureDeviceExternal passes every
 * argument unchanged to LorvitorDeviceUtilitiesHelper.ConfigureDevice and returns its task.
 */
using Microsoft.Extensions.Logging;

using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;

using Lorvitor.ComponentModel;

using BraneRix.DataEngine;

namespace MiniUi.Core.Services;

/// <inheritdoc cref="IConfigureDeviceService"/>
public class ConfigureDeviceService : ConfigureDeviceServiceBase
{
    /// <summary>
    /// The only source of devices for GetDevice.
    /// </summary>
    private readonly IDownloadDeviceFactory _deviceFactory;

    /// <summary>
    /// Constructor with logger and deviceFactory
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="deviceFactory"></param>
    public ConfigureDeviceService(ILogger<ConfigureDeviceService> logger,IDownloadDeviceFactory deviceFactory) : base(logger)
    {
        // The logger is handed to the base constructor, which stores it through SetLogger.
        _deviceFactory = deviceFactory;
    }

    /// <inheritdoc cref="ConfigureDeviceServiceBase.GetDevice"/>
    public override IDownloadDevice GetDevice(DownloadDeviceInformation deviceInformation)
    {
        // Item2, the DeviceFamily, is dropped. Item1 is null when the plugin's device is not an
        // IDownloadDevice.
        return _deviceFactory.CreateFromDeviceInformation(deviceInformation).Item1;
    }

    /// <inheritdoc cref="ConfigureDeviceServiceBase.ConfigureDeviceExternal"/>
    public override Task ConfigureDeviceExternal(IDownloadDevice device,
        RecordingTemplate recordingTemplate, SetupParserVersion deviceSetupVersion, SubjectInfo patientInfo, IBioCalibrationManager bioCalibrationManager, TimeZoneInfo timeZone, string recTempXml, string recordingId) =>

        LorvitorDeviceUtilitiesHelper.ConfigureDevice(device, recordingTemplate, deviceSetupVersion, patientInfo, bioCalibrationManager, timeZone, recTempXml, recordingId);
}
