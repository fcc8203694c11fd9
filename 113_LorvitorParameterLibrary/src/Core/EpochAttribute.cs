/*
 * Names four per-epoch statistics: minimum, maximum, average and peak-to-peak range.
 */
namespace Lorvitor.ParameterLibrary.Core
{
	public enum EpochAttribute
	{
		Min,
		Max,
		Average,
		PeakToPeak
	}
}
