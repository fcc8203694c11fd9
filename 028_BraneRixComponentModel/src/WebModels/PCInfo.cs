/*
 * Wraps a single raw XML string for a PC.
 */
namespace BraneRix.ComponentModel.WebModels
{
	public class PCInfo
	{
		public string Xml { get; set; }
	}
}
