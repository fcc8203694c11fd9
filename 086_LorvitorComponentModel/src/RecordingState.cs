namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// None is 0, the default. Import and upload each have their own error and complete states.
	/// </summary>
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
		Analyzing, InLab, UploadRetry, WaitingForAnalysisResult, WaitingForUpload, WaitingForUploadRetry, // later states 020's UploadEntryManager uses
		LocalOnly, // 130's /online handler logs an in-lab recording kept local with it
		New, Pending, Available, InProgress, ImportFailed, Uploaded, UploadFailed, RemovedFromDatabase, RemovedFromDevice, CannotRemove // 163's upload models and managers use these
	}
}
