/*
 * Declares one synchronous call that returns an IScanResult for a recording picked by browsing.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel {
	public interface IRecordingBrowser {
		IScanResult BrowseForRecording();
	}
}
