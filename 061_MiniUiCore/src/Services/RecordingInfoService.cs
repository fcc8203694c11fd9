/*
 * Reads and writes recording data through an IConfigConnection. Each exception becomes a logged
 * Error<string> holding its message, so callers branch on the OneOf result instead of catching.
 * The status and patient queries feed two derived answers, upload state and medical record, which
 * pass errors through unchanged.
 */
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using Lorvitor.RecordingServerCore.Contract;
using OneOf;
using OneOf.Types;

namespace MiniUi.Core.Services;

public class RecordingInfoService : IRecordingInfoService
{
    private readonly IConfigConnection _dataService;
    private readonly ILogger<RecordingInfoService> _logger;

    public RecordingInfoService(IConfigConnection dataService, ILogger<RecordingInfoService> logger)
    {
        _dataService = dataService;
        _logger = logger;
    }

    public async Task<OneOf<PatientInfo, Error<string>>> GetPatientInfoAsync(string recordingId)
    {
        try
        {
            // The connection call is awaited inside the try, so both synchronous and asynchronous
            // failures land in the catch.
            return await _dataService.GetPatientInfoAsync(recordingId);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error getting PatientInfo");

            return new Error<string>(e.Message);
        }
    }

    public async Task<OneOf<ConfigurationInfo, Error<string>>> GetConfigurationInfoAsync(string recordingId, bool retry = false)
    {
        try
        {
            // retry selects the connection's retrying variant; either way, exceptions end in the
            // same catch.
            if (retry)
            {
                return await _dataService.GetConfigurationInfoAsyncWithRetries(recordingId);
            }

            return await _dataService.GetConfigurationInfoAsync(recordingId);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error getting ConfigurationInfo");

            return new Error<string>(e.Message);
        }
    }

    public async Task<OneOf<bool, Error<string>>> SetConfigurationInfoAsync(string recordingId, string deviceId, string recordingTypeId, string deviceProfileId, Dictionary<string, string> configurationFiles)
    {
        try
        {
            return await _dataService.SetConfigurationInfo(recordingId, deviceId, recordingTypeId, deviceProfileId, configurationFiles);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to set the configuration info on the server");

            return new Error<string>(e.Message);
        }
    }

    public async Task<OneOf<RecordingStatus, Error<string>>> GetRecordingStatusAsync(string recordingId)
    {
        try
        {
            return await _dataService.GetRecordingStatusAsync(recordingId);
        }
        catch (Exception e)
        {
            // Only the fixed text is logged here; the exception's message still reaches the caller
            // in the returned error.
            _logger.LogError("Failed to get the recording status from the server");

            return new Error<string>(e.Message);
        }
    }

    public async Task<OneOf<bool, Error<string>>> HasRecordingBeenUploadedAsync(string recordingId)
    {
        var recordingStatus = await GetRecordingStatusAsync(recordingId);

        // True only when Status equals Uploaded, false for every other status; a failed lookup
        // returns its Error<string> unchanged.
        return recordingStatus.Match<OneOf<bool, Error<string>>>(
            s => s.Status == RecordingStatus.RecordingStatusEnum.Uploaded,
            e => e);
    }

    //PatientInfo does not have a 'medical record' property, but ID serves the same purpose.
    public async Task<OneOf<string, Error<string>>> GetMedicalRecordAsync(string recordingId)
    {
        var patientInfo  = await GetPatientInfoAsync(recordingId);

        // The patient's Id is returned as the medical record value; an error from the patient
        // lookup is returned unchanged.
        return patientInfo.Match<OneOf<string, Error<string>>>(p => p.Id, e => e);
    }
}
