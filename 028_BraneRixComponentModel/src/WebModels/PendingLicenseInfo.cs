/*
 * Settable record of a pending license with its count, activation count, comments, version and
 * module names.
 */
namespace BraneRix.ComponentModel.WebModels
{
	public class PendingLicenseInfo
	{
        public string ID { get; set; }

        public int Count { get; set; }

        public int Activations { get; set; }

        public string Comments { get; set; }

        public string Version { get; set; }

        public string[] Modules { get; set; }
	}
}
