namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Separate from LicensingStatus; the two enums are not interchangeable.
	/// </summary>
	public enum LicenceStatus
	{
		Licensed,
		Unlicensed,
		AdcUnlicenced,
		Valid = Licensed, // 140's OnlineRecordingConnector
		NotLicensed = Unlicensed, AcOnly = AdcUnlicenced, // 098's C1 access point (no licence / its licence allows AC channels only)
	}
}
