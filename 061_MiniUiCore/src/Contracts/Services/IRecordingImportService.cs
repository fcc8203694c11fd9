/*
 * Async contract to test a connection and upload a directory for a recording, reporting progress.
 */
using OneOf;
using OneOf.Types;

namespace MiniUi.Core.Contracts.Services;

public interface IRecordingImportService
{
    Task<bool> TestConnection();
    Task<OneOf<bool, Error<string>>> UploadFilesAsync(string recordingId, string directory, IProgress<double> progress);
}
