/*
 * Plain data holder pairing a version string with an array of module names.
 */
namespace BraneRix.ComponentModel.WebModels
{
	public class DemoLicenseInfo
	{
		public string Version { get; set; }

		public string[] Modules { get; set; }
	}
}
