/*
 * Pairs a sample value with an integer index; the constructor takes the index first.
 */
namespace BraneRix.UI.Core.Polygons
{
	public struct SampleValueIdx
	{
		public double Value;
		public int Index;

		public SampleValueIdx(int index, double value)
		{
			this.Value = value;
			this.Index = index;
		}
	}
}
