/*
 * Validates the license for this class on construction. LicenseManager.Validate throws a
 * LicenseException when no valid license is granted, so creating an instance acts as the license
 * check.
 */
using System.ComponentModel;
using BraneRix.Licensing;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	[ClassLicensingAttribute("65A27142-8A32-4C3B-AE31-9D0B3173D116",
		LicenseOption.Data | LicenseOption.Analysis)]
	[LicenseProvider(typeof(BasicLicenseProvider))]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1901")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063")]
	public class CommandLineLicense
	{
		private readonly License license;

		public CommandLineLicense()
		{
			this.license = LicenseManager.Validate(typeof(CommandLineLicense), this);
		}
	}
}
