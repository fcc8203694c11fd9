namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Tells whether a device connection is used only to view data or to record it.
	/// </summary>
	public enum DeviceConnectionMode
	{
        Viewing,
		Recording,
		Background // 020's DeviceBase default: connected, neither viewing nor recording
	}
}
