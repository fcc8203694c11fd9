using Lorvitor.ComponentModel;
using Lorvitor.RecordingServerCore.Contract;
using RecordingType = Lorvitor.RecordingServerCore.Contract.RecordingType;

namespace MiniUi.Core.ViewModels;

/// <summary>
/// Recording type selection item
/// </summary>
public class RecordingTypeSelectionListItemViewModel
{
    /// <summary>
    /// Constructs the view model with the recording type passed in
    /// </summary>
    /// <param name="recordingType"></param>
    public RecordingTypeSelectionListItemViewModel(RecordingType recordingType)
    {
        // Both derived values are computed once here, so later changes to the recording type are
        // not reflected.
        RecordingType = recordingType;
        // The oximeter check is an exact, case-sensitive match on these two device type keys; any
        // other oximeter id reads as false.
        ContainsOximeter = recordingType.DeviceTypeToProfileId.Keys.Any(k =>
            k.Equals("TelmeTec.Elratro3150BLEOximeter") ||
            k.Equals("TelmeTec.Elratro3150Oximeter"));
        // Only the first profile whose device type is a recording device counts; with none,
        // DeviceProfileId is null.
        DeviceProfileId = RecordingType.DeviceProfiles.FirstOrDefault(d =>
            d.DeviceTypeId.IsRecordingDevice())?.TemplateId;
    }

    /// <summary>
    /// The Recording Type
    /// </summary>
    public RecordingType RecordingType { get; }

    /// <summary>
    /// Returns a display name for the recording type
    /// </summary>
    public string DisplayName => string.IsNullOrEmpty(RecordingType.ShortLabel)
        ? RecordingType.Name
        : $"{RecordingType.ShortLabel} - {RecordingType.Name}";

    /// <summary>
    /// Returns if recording type contains an oximeter
    /// </summary>
    public bool ContainsOximeter { get; }

    /// <summary>
    /// Returns the device profile id for the first recording device if it exists
    /// </summary>
    public string DeviceProfileId { get; }

    /// <summary>
    /// Returns a recording template from the device type
    /// </summary>
    /// <returns>A Recording Template</returns>
    public RecordingTemplate ToRecordingTemplate()
    {
        return RecordingType.ToDomainRecordingTemplate();
    }
}
