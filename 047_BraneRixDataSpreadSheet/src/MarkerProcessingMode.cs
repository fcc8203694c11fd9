/*
 * Lists eight marker processing modes: count, index and duration-based measures.
 */
namespace BraneRix.DataSpreadSheet
{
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
