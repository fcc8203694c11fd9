/*
 * Recording lifecycle states covering import, upload, analysis and removal. Values are positional
 * from None = 0, so new states go at the end to keep existing numbers.
 */
namespace Lorvitor.ComponentModel
{
	public enum RecordingState
	{
		None,
		Importing,
		ImportError,
		ImportComplete,
		Uploading,
		UploadError,
		UploadComplete,
		RecordingInProgress,
		Analyzing, InLab, UploadRetry, WaitingForAnalysisResult, WaitingForUpload, WaitingForUploadRetry,
		LocalOnly,
		New, Pending, Available, InProgress, ImportFailed, Uploaded, UploadFailed, RemovedFromDatabase, RemovedFromDevice, CannotRemove
	}
}
