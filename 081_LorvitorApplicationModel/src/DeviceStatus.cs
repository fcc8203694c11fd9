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
		// names the commands use: the workspace records from a device / plays a file back
		Recording,
		Playback,
	    Running, InUse, Acquiring,
	    Unknown = None, Loaded = Downloading, OnlineRecording = Recording,
	    // 154's recording-information sheet: a recording opened for review (no device busy with it)
	    Active = None
	}
}
