namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Tells whether a device connection is used only to view data or to record it.
	/// </summary>
	public enum DeviceConnectionMode
	{
        Viewing,
		Recording,
		Device = Recording, Emulator = Viewing, // names 140's OnlineRecordingConnector uses (recording from the device / previewing)
		Background // 020's DeviceBase default: connected, neither viewing nor recording
	}
}
