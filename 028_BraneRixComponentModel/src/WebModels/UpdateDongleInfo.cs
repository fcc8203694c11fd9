/*
 * Settable fields for changing a dongle's label, version and module list.
 */
namespace BraneRix.ComponentModel.WebModels
{
	public class UpdateDongleInfo
	{
		public string Label { get; set; }

		public string Version { get; set; }

		public string[] Modules { get; set; }
	}
}
