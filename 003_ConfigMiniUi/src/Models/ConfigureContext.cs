/*
 * Holds the settings and patient details gathered while configuring a recording, as one mutable
 * object passed around through IConfigureContext. Only the patient full name and the recording id
 * raise change notifications. Every other member is a plain auto-property, so a bound UI does not
 * see later changes to those.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using MiniUi.Core.Models;
using Lorvitor.ComponentModel;

namespace ConfigMiniUi.Models;

public partial class ConfigureContext : ObservableObject, IConfigureContext
{
    /// <summary>
    /// The toolkit generates public PatientFullName and RecordingId properties from these two
    /// fields. Those properties raise PropertyChanged and start as empty strings rather than null.
    /// </summary>
    [ObservableProperty] public string? _patientFullName = string.Empty;
    [ObservableProperty] public string? _recordingId = string.Empty;
    
    public bool SkipPressureCalibration { get; set; } = false;
    public string? RecordingType { get; set; }
    public string? ConfigureDevicePath { get; set; }
    public string? RecordSound { get; set; }
    public string? PressureType { get; set; }
    public string? OximeterAddress { get; set; }
    public string? OximeterPin { get; set; }
    public string? BatteryType { get; set; }
    /// <summary>
    /// Start time, night count and duration are kept as unparsed strings, and any conversion is
    /// left to whoever reads them.
    /// </summary>
    public string? StartTime { get; set; }
    public string? NumberOfNights { get; set; }
    public string? Duration { get; set; }
    public string? PatientName { get; set; }
    public string? PatientId { get; set; }
    public string? PatientGender { get; set; }
    public string? PatientSid { get; set; }
    public string? PatientAddress { get; set; }
    public string? PatientCity { get; set; }
    public string? PatientState { get; set; }
    public string? PatientPostalCode { get; set; }
    public string? PatientPhone { get; set; }
    public string? PatientEmail { get; set; }
    /// <summary>
    /// Height and weight start at 0 when they are never set, not null.
    /// </summary>
    public double PatientHeight { get; set; }
    public double PatientWeight { get; set; }
    public string? PatientDateOfBirth { get; set; }
    public List<string>? BiPolarChannelsConfigurations { get; set; }
    public List<string>? ExgChannelsConfigurations { get; set; }
    public string? RecordingTypeName { get; set; }
    public string? DeviceProfileName { get; set; }
    public string? DeviceProfileId { get; set; }
    public bool SkipPairing { get; set; }
    public bool StartOnBelts { get; set; }
    public IBioCalibrationManager? BioCalibrationManager { get; set; }
    public TimeZoneInfo? TimeZone { get; set; }
    public RecordingTemplate? RecordingTemplate { get; set; }
    public string? RecTempXml { get; set; }
}
