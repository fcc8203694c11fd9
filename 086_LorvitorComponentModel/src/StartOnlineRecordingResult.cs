/*
 * Outcome of starting an online recording: success, error or cancelled.
 */
namespace Lorvitor.ComponentModel
{
	public enum StartOnlineRecordingResult
	{
		Success,
		Error,
		Canceled
	}
}
