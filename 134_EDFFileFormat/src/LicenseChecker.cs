/*
 * Checks the license declared by the class attributes through the .NET LicenseManager.
 */
using System.ComponentModel;
using BraneRix.Licensing;
using BraneRix.ComponentModel;

[LicenseProvider(typeof(BasicLicenseProvider))]
[ClassLicensing("E96481F9-EE98-4A9D-830A-46CB02E7807B", new LicenseOption[] { LicenseOption.EdfImport, LicenseOption.EdfExport, LicenseOption.Basic })]
internal static class LicenseChecker
{
    public static void ValidateLicense()
    {
        // Validate throws LicenseException when no valid license is granted.
        LicenseManager.Validate(typeof(LicenseChecker));
    }

    // A LicenseException becomes false; any other exception still propagates.
    public static bool IsLicensed()
    {
        try
        {
            ValidateLicense();
        }
        catch (LicenseException)
        {
            return false;
        }
        return true;
    }
}
