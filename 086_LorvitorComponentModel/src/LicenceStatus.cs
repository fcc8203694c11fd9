/*
 * Licence state with alias names. Each alias shares its target's number, so Valid equals Licensed
 * (0).
 */
namespace Lorvitor.ComponentModel
{
	public enum LicenceStatus
	{
		Licensed,
		Unlicensed,
		AdcUnlicenced,
		Valid = Licensed,
		NotLicensed = Unlicensed, AcOnly = AdcUnlicenced,
	}
}
