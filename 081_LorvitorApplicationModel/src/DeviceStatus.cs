namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// GetDays and GetDaysEnclosure handle each of these values.
	/// </summary>
	public enum DeviceStatus
	{
		None,
		Online,
		Downloading,
		// names 130's commands use: the workspace records from a device / plays a file back
		Recording,
		Playback,
	    Running, InUse, Acquiring, // names 151's signal sheet uses
	    Unknown = None, Loaded = Downloading, OnlineRecording = Recording // names 140 uses (no device / a download device loaded / recording online)
	}
}
