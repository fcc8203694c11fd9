/*
 * Declares a data segment with a baseline, validity flag and index-range burden calculation.
 */
namespace Lorvitor.DynamicParameters.HypoxicBurden
{
	public interface IHypoxicBurdenSegment
	{
		double[] Data { get; }

		double Baseline { get; }

		bool IsValid { get; }

		double CalculateHypoxicBurden(int startIdx, int stopIdx);
	}
}
