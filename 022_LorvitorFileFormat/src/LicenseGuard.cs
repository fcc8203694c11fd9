/*
 * Checks the class-level license through System.ComponentModel.LicenseManager. Validate throws a
 * LicenseException when no license is granted, and IsLicensed turns that exception into false and
 * success into true.
 */
using BraneRix.ComponentModel;

[System.ComponentModel.LicenseProvider(typeof(BraneRix.Licensing.BasicLicenseProvider))]
[ClassLicensing("00000000-0000-0000-0000-000000000000", new LicenseOption[] { LicenseOption.ImportData, LicenseOption.DeviceSupport, LicenseOption.ExportData, LicenseOption.Review, LicenseOption.Acquisition })]
internal static class LicenseGuard
{
	public static void Validate()
	{
		System.ComponentModel.LicenseManager.Validate(typeof(LicenseGuard));
	}

	public static bool IsLicensed()
	{
		bool result;
		try
		{
			LicenseGuard.Validate();
			result = true;
		}
		catch (System.ComponentModel.LicenseException)
		{
			result = false;
		}
		return result;
	}
}
