/*
 * Pairs two SamplesInRange objects with a weight. From them it derives the sign pattern of their
 * peaks, the difference between those peaks and the index span they cover together.
 */
namespace BraneRix.DetectorLibrary.Components
{
	public class SamplesInRangePair
	{
		public enum Seq
		{
			Undefined,
			PosPos,
			PosNeg,
			NegPos,
			NegNeg
		}

		private SamplesInRange first;

		private SamplesInRange second;

		private double weight;

		public SamplesInRangePair(SamplesInRange first, SamplesInRange second, double weight)
		{
			this.first = first;
			this.second = second;
			this.weight = weight;
		}

		public SamplesInRange First => first;

		public SamplesInRange Second => second;

		public double Weight => weight;

		/// <summary>
		/// A peak value of exactly zero on either side gives Undefined.
		/// </summary>
		public Seq Sequence
		{
			get
			{
				if (first.PeakValue > 0.0 && second.PeakValue > 0.0)
				{
					return Seq.PosPos;
				}
				if (first.PeakValue > 0.0 && second.PeakValue < 0.0)
				{
					return Seq.PosNeg;
				}
				if (first.PeakValue < 0.0 && second.PeakValue > 0.0)
				{
					return Seq.NegPos;
				}
				if (first.PeakValue < 0.0 && second.PeakValue < 0.0)
				{
					return Seq.NegNeg;
				}
				return Seq.Undefined;
			}
		}

		/// <summary>
		/// Second minus first, so a positive-then-negative pair gives a negative result; for
		/// example, peaks 2.0 and -1.5 give -3.5.
		/// </summary>
		public double PeakToPeak()
		{
			return this.second.PeakValue - this.first.PeakValue;
		}

		public long Width()
		{
			return this.second.LastIndex - this.first.FirstIndex;
		}
	}
}
