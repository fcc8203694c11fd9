/*
 * Forwards connection tests and file uploads to an IUploadConnection. Any exception from an upload
 * becomes a logged Error<string> carrying the exception message.
 */
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using Lorvitor.RecordingServerCore.Contract;
using OneOf;
using OneOf.Types;

namespace MiniUi.Core.Services;

public class RecordingImportService : IRecordingImportService
{
    private readonly IUploadConnection _dataService;

    private readonly ILogger<RecordingImportService> _logger;

    public RecordingImportService(IUploadConnection dataService, ILogger<RecordingImportService> logger)
    {
        _dataService = dataService;

        _logger = logger;
    }

    /// <summary>
    /// There is no try block here, so exceptions from the connection test reach the caller.
    /// </summary>
    public async Task<bool> TestConnection() => await _dataService.TestConnection();

    public async Task<OneOf<bool, Error<string>>> UploadFilesAsync(string recordingId, string directory,
        IProgress<double> progress)
    {
        try
        {
            // The connection's own OneOf result, success flag or error, is returned unchanged.
            return await _dataService.UploadFilesAsync(recordingId, directory, progress);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error uploading files");

            return new Error<string>(e.Message);
        } 
    }
}
