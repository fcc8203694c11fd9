/*
 * Settable fields describing a new dongle: version, serial, label, owner and module names.
 */
namespace BraneRix.ComponentModel.WebModels
{
	public class NewDongleInfo
	{
        public string Version { get; set; }

        public string Serial { get; set; }

        public string Label { get; set; }

        public string Owner { get; set; }

        public string[] Modules { get; set; }
    }
}
