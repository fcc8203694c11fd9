/*
 * Callback returning data for a recording entry as an untyped object.
 */
using Lorvitor.ComponentModel.RecordingLibrary;

namespace Lorvitor.ApplicationModel
{
	public delegate object GetDataHandler(object sender, RecordingEntry entry);
}
