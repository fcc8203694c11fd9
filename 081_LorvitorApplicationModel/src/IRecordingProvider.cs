/*
 * Declares one method that hands an IRecording to the implementer.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel {
	public interface IRecordingProvider {
		void SetRecording(IRecording recording);
	}
}
