namespace Lorvitor.RecordingServerCore.Contract;

public interface IUploadConnection
{
    /// <summary>
    /// Uploads the files in the directory for the given recording; progress reports a double and
    /// the bool reports success.
    /// </summary>
    Task<bool> UploadFilesAsync(
        string recordingId,
        string directory,
        IProgress<double> progress
    );

    /// <summary>
    /// Returns information about server connectivity
    /// </summary>
    Task<bool> TestConnection();
}
