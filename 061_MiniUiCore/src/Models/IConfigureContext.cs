/*
 * Shared, observable state for configuring a recording: device and recording settings, schedule,
 * patient details and channel lists, plus a time zone and calibration and template objects.
 * Because it extends INotifyPropertyChanged, other parties can watch for property changes, and
 * since every member has a setter, any holder of the context can change any value.
 */
using System.ComponentModel;

using Lorvitor.ComponentModel;

namespace MiniUi.Core.Models;

public interface IConfigureContext : INotifyPropertyChanged
{
    #region RecordingConfiguration Fields
    string? ConfigureDevicePath { get; set; }
    string RecordingType { get; set; }
    bool SkipPressureCalibration { get; set; }
    string RecordingId { get; set; }
    string RecordSound { get; set; }
    string PressureType { get; set; }
    string? OximeterAddress { get; set; }
    string? OximeterPin { get; set; }
    string BatteryType { get; set; }

    /// <summary>
    /// The schedule values are plain strings, so any parsing into times or counts is left to
    /// whoever reads them.
    /// </summary>
    string StartTime { get; set; }
    string NumberOfNights { get; set; }
    string Duration { get; set; }

    string PatientName { get; set; }
    string PatientId { get; set; }
    string PatientGender { get; set; }
    string PatientSid { get; set; }
    string? PatientAddress { get; set; }
    string? PatientCity { get; set; }
    string? PatientState { get; set; }
    string? PatientPostalCode { get; set; }
    string? PatientPhone { get; set; }
    string? PatientEmail { get; set; }
    double PatientHeight { get; set; }
    double PatientWeight { get; set; }
    string PatientDateOfBirth { get; set; }
    /// <summary>
    /// Changing items inside these lists raises no notification from List itself; only assigning a
    /// new list goes through the setter.
    /// </summary>
    List<string> BiPolarChannelsConfigurations { get; set; }
    List<string> ExgChannelsConfigurations { get; set; }

    string RecordingTypeName { get; set; }
    string DeviceProfileName { get; set; }
    string DeviceProfileId { get; set; }

    bool SkipPairing { get; set; }
    bool StartOnBelts { get; set; }
    #endregion


    #region State Fields
    TimeZoneInfo TimeZone { get; set; }
    #endregion


    #region Internal Fields
    IBioCalibrationManager BioCalibrationManager { get; set; }
    RecordingTemplate RecordingTemplate { get; set; }
    string RecTempXml { get; set; }
    #endregion
}
