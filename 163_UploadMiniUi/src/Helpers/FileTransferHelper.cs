/*
 * Moves recording files in two stages: a device is streamed into a temporary folder, and that
 * folder is later uploaded to the recording server and deleted once the upload succeeds. All
 * members are static and work through dependencies stored by Initialize, so Initialize must run
 * before any other call. Callers copy first and upload only after the copy succeeds; the upload is
 * skipped, and reported as success, when the server already has the recording.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using Lorvitor.ComponentModel;
using OneOf.Types;

namespace UploadMiniUi.Helpers;

public class FileTransferHelper
{
    /// <summary>
    /// Static dependencies stay null until Initialize runs, and every other method dereferences at
    /// least one of them.
    /// </summary>
    private static ILogger<FileTransferHelper> _logger;
    private static IFileSystem _fileSystem;
    private static IRecordingInfoService _recordingInfoService;
    private static IRecordingImportService _recordingImportService;

    public static void Initialize(
        ILogger<FileTransferHelper> logger,
        IFileSystem fileSystem,
        IRecordingInfoService recordingInfoService,
        IRecordingImportService recordingImportService)
    {
        _logger = logger;
        _fileSystem = fileSystem;
        _recordingInfoService = recordingInfoService;
        _recordingImportService = recordingImportService;
    }

    public static async Task<bool> CopyFilesFromDeviceToTempStorage(
        IDownloadDevice downloadDevice,
        string tempStorage,
        IProgress<double> progress,
        CancellationToken cancellationToken)
    {
        // Creates the folder if it is missing; with force, an existing folder has its top-level
        // files deleted, so stale files from an earlier copy do not sit beside the new ones.
        GroomDirectory(tempStorage, true);

        // Device streaming runs on a thread-pool thread so the caller is not blocked, and the
        // cancellation token is handed to the device.
        var success = await Task.Run(() => 
            downloadDevice.StreamFilesFromDevice(tempStorage, progress, cancellationToken));

        if (success)
            return true;

        // A failed copy removes the whole folder, so no partial files are left behind.
        _fileSystem.Directory.Delete(tempStorage, true);
        return false;
    }

    public static async Task<bool> UploadFilesFromTempStorageToServer(
        string recordingId,
        string tempStorage,
        IProgress<double> progress)
    {
        // An already uploaded recording returns true without touching the temporary folder, which
        // is then left in place.
        if (await HasRecordingBeenUploaded(recordingId))
        {
            _logger.LogInformation(
                "Recording has been uploaded, ending upload task (recordingId: {recordingId})", recordingId);
            return true;
        }
        
        // A missing folder, for example one deleted after a failed copy, fails the upload.
        if (!_fileSystem.Directory.Exists(tempStorage))
        {
            _logger.LogError($"{tempStorage} does not exist. Aborting upload");
            return false;
        }

        var result = await _recordingImportService.UploadFilesAsync(recordingId, tempStorage, progress);
        // The folder is deleted only when the first result case holds true; a first case holding
        // false falls through to the generic error below.
        if (result is { IsT0: true, AsT0: true })
        {
            _fileSystem.Directory.Delete(tempStorage, true);
            return result.AsT0;
        }
            
        if (result.IsT1)
        {
            // The second result case carries an error whose Value is logged.
            _logger.LogError(result.AsT1.Value);
            return false;
        }
        
        _logger.LogError("An unexpected error occurred during upload.");
        return false;
    }

    public static void DeleteTempStorage(string tempStorage)
    {
        if (_fileSystem.Directory.Exists(tempStorage))
            _fileSystem.Directory.Delete(tempStorage, true);
    }

    /// <summary>
    /// A service error is logged and reported as not uploaded, so callers go on to attempt the
    /// upload rather than skip it.
    /// </summary>
    public static async Task<bool> HasRecordingBeenUploaded(string recordingId)
    {
        var result = await _recordingInfoService.HasRecordingBeenUploadedAsync(recordingId);
        if (result.IsT0)
            return result.AsT0;

        _logger.LogError("Error checking if recording has been uploaded (recordingId: {recordingId})", recordingId);
        return false;
    }

    /// <summary>
    /// force matters only for an existing folder: a missing folder is created empty, and an
    /// existing one is left untouched unless force is true.
    /// </summary>
    private static void GroomDirectory(string dir, bool force=false)
    {
        if (!_fileSystem.Directory.Exists(dir))
        {
            _fileSystem.Directory.CreateDirectory(dir);
            return;
        }

        // If directory already exists, just delete the contents
        if (!force)
            return;

        // Only top-level files are deleted; subdirectories and their contents remain.
        var dirInfo = new DirectoryInfo(dir);
        foreach (var file in dirInfo.GetFiles())
            file.Delete();
    }
}
