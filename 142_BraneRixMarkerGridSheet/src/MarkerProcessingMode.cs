// Written from its callers: MarkerProcessingMode (the same values) in the namespace, where its statistics columns look for it.
namespace BraneRix.MarkerGridSheet
{
	/// <summary>
	/// How markers are summarised into a cell value.
	/// </summary>
	public enum MarkerProcessingMode
	{
		Count,
		Index,
		Duration,
		Coverage,
		AverageDuration,
		MinimumDuration,
		MaximumDuration,
		SDDuration
	}
}
