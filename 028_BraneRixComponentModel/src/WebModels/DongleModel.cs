/*
 * Plain data holder for a dongle's identifier and label strings.
 */
namespace BraneRix.ComponentModel.WebModels
{
	public class DongleModel
	{
		public string ID { get; set; }

		public string Label { get; set; }
	}
}
