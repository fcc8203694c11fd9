using Microsoft.Extensions.Logging;

using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;

using Lorvitor.ComponentModel;

using BraneRix.DataEngine;

namespace MiniUi.Core.Services;

/// <summary>
/// This creates and configures the device with the appropriate settings
/// </summary>
public abstract class ConfigureDeviceServiceBase : IConfigureDeviceService
{
    /// <summary>
    /// Left null by the parameterless constructor; SetLogger must be called before Configure or
    /// logging throws.
    /// </summary>
    internal ILogger<ConfigureDeviceServiceBase> _logger;

    /// <summary>
    /// default contstructor, must set logger
    /// </summary>
    public ConfigureDeviceServiceBase()
    {
    }

    /// <summary>
    /// Constructor with logger
    /// </summary>
    /// <param name="logger"></param>
    public ConfigureDeviceServiceBase(ILogger<ConfigureDeviceServiceBase> logger)
    {
        SetLogger(logger);
    }

    /// <summary>
    /// Sets the logger
    /// </summary>
    /// <param name="logger">the logger</param>
    public void SetLogger(ILogger<ConfigureDeviceServiceBase> logger)
    {
        _logger = logger;
    }


    /// <summary>
    /// Creates and configures the SETUP.ini and patient.inf
    /// </summary>
    /// <param name="deviceInformation">The deviceInformation for the device connected</param>
    /// <param name="context">The context data used for the creation</param>
    /// <returns>True is device is configured correctly</returns>
    public async Task<bool> Configure(DownloadDeviceInformation deviceInformation, IConfigureContext context)
    {
        // Steps run in a fixed order: pressure calibration starts first so it can proceed while
        // validation and oximeter pairing run, and it is checked in step 5.
        _logger.LogCallerInfo();
        // Get Device Information
        var deviceSetupVersion = DeviceHelper.GetVersionFromDevice(deviceInformation);
        var device = GetDevice(deviceInformation);

        var pressureCalibratableDevice = device as IPressureCalibratableDevice;

        _logger.LogInformation("1. Start Pressure Sensor Calibration if possible and not skipped.");
        if (!context.SkipPressureCalibration && pressureCalibratableDevice != null)
        {
            pressureCalibratableDevice.StartPressureCalibration();
            _logger.LogInformation("Pressure Sensor Calibration Started.");
        }

        // Step 2 - validate and construct the patient information and scheduling data
        _logger.LogInformation("2. Construct and validate configuration patient info and scheduling");
        var configurationContext = new ConfigurationContextValidator(context);
        if (configurationContext.HasError)
        {
            // Invalid patient or schedule data throws rather than returning false, unlike the
            // other failure paths below.
            throw new ArgumentException("context: " + string.Join(",", configurationContext.Errors.Distinct().Select(x => $"{x.Key}: {x.Value}")));
        }

        // Step 3: Get Template and set up schedule
        _logger.LogInformation(
            "3. Get the recording template from the context and add scheduling to the recording template");
        var recordingTemplate = context.RecordingTemplate;

        // A missing template returns false after calibration may already have started; nothing
        // stops that calibration.
        if (recordingTemplate == null)
        {
            _logger.LogError("Recording template has not been set");
            return false;
        }
        // The schedule is written into the caller's template object, so the context's template is
        // changed in place.
        recordingTemplate.AddScheduleToTemplate(configurationContext.RecordingSchedule);

        _logger.LogInformation("4. Connect and Set Oximeter for BLE oximeter. Not needed for T3/A1");
        // Only the BLE oximeter needs pairing here; the classic oximeter id is not matched.
        var oximeterChannel = recordingTemplate.SPPChannels.FirstOrDefault(l => l.DeviceID == "TelmeTec.Elratro3150BLEOximeter");
       
        if (oximeterChannel != null && !context.SkipPairing)
        {
            if (!await DeviceHelper.ConnectAndSetBLEDeviceActivationModeAsync(device, oximeterChannel.BluetoothID, CancellationToken.None))
            {
                _logger.LogError(618,
                    "Device failed to connect to Oximeter at {BluetoothID}",
                    oximeterChannel.BluetoothID);
                return false;
            }
        }

        // Step 5 - Verify if pressure calibration was successful
        _logger.LogInformation("5. Verify pressure calibration");
        // Must repeat the same condition as step 1 so validity is only checked when calibration
        // was actually started.
        if (!context.SkipPressureCalibration && pressureCalibratableDevice != null)
        {
            if (!await pressureCalibratableDevice.CheckPressureCalibrationValid())
            {
                _logger.LogError(620, "Pressure Sensor failed to calibrate");
                return false;
            }
        }

        // Step 6 - Setup Recording and configure the device
        // We need these as device parameters
        recordingTemplate.Properties[RecordingTypePropertyBagKeyStrings.Language] = "en";
        // These values overwrite anything already in the template's properties on every run.
        recordingTemplate.Properties[RecordingTypePropertyBagKeyStrings.UserInterface] = "Standard";

        if (context.StartOnBelts)
        {
            recordingTemplate.Properties[RecordingTypePropertyBagKeyStrings.DeviceStartupType] =
                StartRecordingType.StartRecordingOnBeltsT3.ToString();
        }

        // Blank or whitespace ids are passed on as null so the device treats them as absent.
        var recordingId = string.IsNullOrWhiteSpace(configurationContext.RecordingId)
            ? null
            : configurationContext.RecordingId;

        _logger.LogInformation("6. Place the SETUP.ini, patient.inf and other files on the device.");
        try
        {           
            await ConfigureDeviceExternal(device, recordingTemplate, deviceSetupVersion,
                configurationContext.PatientInfo, context.BioCalibrationManager, context.TimeZone, context.RecTempXml, recordingId);
            _logger.LogInformation("Configuration Successful!");
            return true;
        }
        catch (Exception e)
        {
            // Any failure while writing files is logged and turned into false; the inner
            // exception's stack trace is preferred when present.
            _logger.LogError(610, e, "Error while creating setup files {StackTrace}",
                e.InnerException == null ? e.StackTrace : e.InnerException.StackTrace);
            return false;
        }

    }

    /// <summary>
    /// method to write the setup.ini and patient.inf to (external) device
    /// </summary>
    /// <param name="device">the device</param>
    /// <param name="recordingTemplate">the template to be used for setting up</param>
    /// <param name="deviceSetupVersion">the device setup version of the device</param>
    /// <param name="patientInfo">the patient information</param>
    /// <param name="bioCalibrationManager">the bioCalibrationManager</param>
    /// <param name="timeZone">the timezone</param>
    /// <param name="recTempXml">the recording template xml</param>
    /// <param name="recordingId">the recordingId</param>
    /// <returns>a task</returns>
    public abstract Task ConfigureDeviceExternal(IDownloadDevice device,
        RecordingTemplate recordingTemplate, SetupParserVersion deviceSetupVersion, SubjectInfo patientInfo, IBioCalibrationManager bioCalibrationManager, TimeZoneInfo timeZone, string recTempXml, string recordingId);

    /// <summary>
    /// returns the IDownloadDevice for a given deviceinformation
    /// </summary>
    /// <param name="deviceInformation">the device information</param>
    /// <returns>the IDownloadDevice</returns>
    public abstract IDownloadDevice GetDevice(DownloadDeviceInformation deviceInformation);

}
