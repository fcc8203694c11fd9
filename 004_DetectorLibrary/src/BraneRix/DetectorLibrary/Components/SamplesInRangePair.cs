/*
 * Joins two sample ranges with a weight and classifies the pair by the signs of their peak values,
 * along with peak-to-peak and index-width measures.
 */
namespace BraneRix.DetectorLibrary.Components
{
	public class SamplesInRangePair
	{
		public enum Seq { Undefined, PosPos, PosNeg, NegPos, NegNeg }

		private SamplesInRange first;
		private SamplesInRange second;
		private double weight;

		#region Initializers (1)

		public SamplesInRangePair(SamplesInRange first, SamplesInRange second, double weight)
		{
			this.first = first;
			this.second = second;
			this.weight = weight;
		}

		#endregion Initializers

		#region Properties (3)

		public SamplesInRange First
		{
			get { return this.first; }
		}


		public SamplesInRange Second
		{
			get { return this.second; }
		}


		public double Weight
		{
			get { return this.weight; }
		}

		#endregion Properties

		#region Methods (3)

		// Public Methods (1) 
		public Seq Sequence
		{
			get
			{
				// A zero peak on either side gives Undefined; peaks 3 and -2 give PosNeg.
				if (first.PeakValue > 0 && second.PeakValue > 0) return Seq.PosPos;
				if (first.PeakValue > 0 && second.PeakValue < 0) return Seq.PosNeg;
				if (first.PeakValue < 0 && second.PeakValue > 0) return Seq.NegPos;
				if (first.PeakValue < 0 && second.PeakValue < 0) return Seq.NegNeg;
				return Seq.Undefined;
			}
		}

		public double PeakToPeak()
		{
			// Second peak minus first: 3 then -2 gives -5.
			return second.PeakValue - first.PeakValue;
		}

		public long Width()
		{
			// From the first range's FirstIndex to the second's LastIndex: 10 and 25 give 15, one
			// less than the inclusive sample count.
			return second.LastIndex - first.FirstIndex;
		}

		#endregion
	}
}
