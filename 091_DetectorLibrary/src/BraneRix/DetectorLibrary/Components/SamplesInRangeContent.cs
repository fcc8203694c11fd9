namespace BraneRix.DetectorLibrary.Components
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// A run of samples that starts at FirstIndex in a longer signal, so the sample at position i
	/// has index FirstIndex + i.
	/// </summary>
	public class SamplesInRangeContent
	{
		private int firstIndex;
		private List<double> samples;

		public SamplesInRangeContent(int startIndex)
		{
			firstIndex = startIndex;
			samples = new List<double>(100);
		}

		public SamplesInRangeContent(int startIndex, List<double> samples)
		{
			firstIndex = startIndex;
			this.samples = samples;
		}

		public int FirstIndex => firstIndex;

		public IList<double> Samples => samples;

		public double HighestValue
		{
			get
			{
				// With no samples this returns double.MinValue.
				double num = double.MinValue;
				foreach (double num2 in samples)
				{
					if (num2 > num)
					{
						num = num2;
					}
				}
				return num;
			}
		}

		public double LowestValue
		{
			get
			{
				// With no samples this returns double.MaxValue.
				double num = double.MaxValue;
				foreach (double num2 in samples)
				{
					if (num2 < num)
					{
						num = num2;
					}
				}
				return num;
			}
		}

		internal void ApplyConversion(SamplesInRange.SampleConversionDelegate converter)
		{
			for (int i = 0; i < samples.Count; i++)
			{
				samples[i] = converter(samples[i]);
			}
		}

		internal void TrimToThreshold(double relevanceThreshold)
		{
			TrimByPredicate(value => Math.Abs(value) < relevanceThreshold);
		}

		/// <summary>
		/// Removes samples from both ends up to and including the first sample, counted from each
		/// end, that fails chop; FirstIndex moves forward by the number removed at the front.
		/// </summary>
		internal void TrimByPredicate(SamplesInRange.SampleThresholdDelegate chop)
		{
			int num = -1;
			int num2 = samples.Count;
			for (int i = 0; i < samples.Count; i++)
			{
				if (chop(samples[i]))
				{
					break;
				}
				num = i;
			}
			for (int j = samples.Count - 1; j >= 0; j--)
			{
				if (chop(samples[j]))
				{
					break;
				}
				num2 = j;
			}
			// The tail is cut first so the front indices stay valid for the second RemoveRange.
			if (num2 > 0)
			{
				samples.RemoveRange(num2, samples.Count - num2);
			}
			if (num <= 0)
			{
				return;
			}
			// Example: num = 2 means samples 0..2 pass chop, so 3 are removed and FirstIndex grows
			// by 3.
			int num3 = num + 1;
			samples.RemoveRange(0, num3);
			firstIndex += num3;
		}
	}
}
