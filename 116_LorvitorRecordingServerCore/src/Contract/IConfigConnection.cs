namespace Lorvitor.RecordingServerCore.Contract;

public interface IConfigConnection
{
    /// <summary>
    /// Returns information about the patient and recording.
    /// </summary>
    Task<PatientInfo> GetPatientInfoAsync(string recordingId);

    /// <summary>
    /// Returns available recording types and profiles for a recording and the currently
    /// existing preferences.
    /// </summary>
    Task<ConfigurationInfo> GetConfigurationInfoAsync(string recordingId);

    /// <summary>
    /// Returns available recording types and profiles for a recording and the currently
    /// existing preferences. Tries multiple times if configuration response is not returned.
    /// </summary>
    Task<ConfigurationInfo> GetConfigurationInfoAsyncWithRetries(
        string recordingId
    );

    /// <summary>
    /// Sets some recording metadata the preferences.
    /// </summary>
    /// <param name="recordingId">Identifies the recording that's being modified.</param>
    /// <param name="deviceId">Device that recorded this study.</param>
    /// <param name="recordingTypeId">Recording type ID</param>
    /// <param name="deviceProfileId">Device Profile ID</param>
    /// <param name="configurationFiles">Map of tag and patchFile contents</param>
    Task<bool> SetConfigurationInfo(
        string recordingId,
        string deviceId,
        string recordingTypeId,
        string deviceProfileId,
        Dictionary<string, string> configurationFiles
    );

    /// <summary>
    /// Returns information about the recording.
    /// </summary>
    Task<RecordingStatus> GetRecordingStatusAsync(
        string? recordingId = null
    );
}
