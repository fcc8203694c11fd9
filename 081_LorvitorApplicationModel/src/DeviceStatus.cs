namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// GetDays and GetDaysEnclosure handle each of these values.
	/// </summary>
	public enum DeviceStatus
	{
		None,
		Online,
		Downloading
	}
}
