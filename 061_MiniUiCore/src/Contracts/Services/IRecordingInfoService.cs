/*
 * Async contract for getting and setting data about a recording by its id, where each call returns
 * a OneOf holding either the value or an Error with a string message, so callers must match both
 * cases.
 */
using Lorvitor.RecordingServerCore.Contract;
using OneOf;
using OneOf.Types;

namespace MiniUi.Core.Contracts.Services;

public interface IRecordingInfoService
{
    Task<OneOf<PatientInfo, Error<string>>> GetPatientInfoAsync(string recordingId);
    Task<OneOf<ConfigurationInfo, Error<string>>> GetConfigurationInfoAsync(string recordingId, bool retry = false);
    Task<OneOf<bool, Error<string>>> SetConfigurationInfoAsync(string recordingId, string deviceId, string recordingTypeId, string deviceProfileId, Dictionary<string, string> configurationFiles);
    Task<OneOf<RecordingStatus, Error<string>>> GetRecordingStatusAsync(string recordingId);
    Task<OneOf<bool, Error<string>>> HasRecordingBeenUploadedAsync(string recordingId);
    Task<OneOf<string, Error<string>>> GetMedicalRecordAsync(string recordingId);
}
