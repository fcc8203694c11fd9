/*
 * Contract for a cloud recording: it builds its data wrapper and bookmark manager, and validates
 * the recording IDs of its signals.
 */
namespace Lorvitor.ComponentModel.Cloud
{
	public interface ICloudConnectedRecording
	{
		IRecordingDataWrapper CreateDataWrapper();
		IBookmarks CreateBookmarkManager();
		Validation VerifySignalsHaveCorrectRecordingId();
	}
}
