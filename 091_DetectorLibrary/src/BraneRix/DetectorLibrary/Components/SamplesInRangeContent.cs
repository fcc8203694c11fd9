/*
 * Holds a run of samples together with the index of its first sample in a larger sequence, and
 * offers in-place conversion and trimming of that run. Trimming from the front advances FirstIndex
 * by the number of samples removed, so the remaining values keep their original positions;
 * trimming from the back leaves it unchanged.
 */
namespace BraneRix.DetectorLibrary.Components
{
	using System;
	using System.Collections.Generic;

	public class SamplesInRangeContent
	{
		private int firstIndex;
		private List<double> samples;

		public SamplesInRangeContent(int startIndex)
		{
			firstIndex = startIndex;
			samples = new List<double>(100);
		}

		/// <summary>
		/// The list is stored by reference, so ApplyConversion and trimming also change the
		/// caller's list.
		/// </summary>
		public SamplesInRangeContent(int startIndex, List<double> samples)
		{
			firstIndex = startIndex;
			this.samples = samples;
		}

		public int FirstIndex => firstIndex;

		public IList<double> Samples => samples;

		/// <summary>
		/// Returns double.MinValue for an empty list.
		/// </summary>
		public double HighestValue
		{
			get
			{
				double highest = double.MinValue;
				foreach (double sample in samples)
				{
					if (sample > highest)
					{
						highest = sample;
					}
				}
				return highest;
			}
		}

		/// <summary>
		/// Returns double.MaxValue for an empty list.
		/// </summary>
		public double LowestValue
		{
			get
			{
				double lowest = double.MaxValue;
				foreach (double sample in samples)
				{
					if (sample < lowest)
					{
						lowest = sample;
					}
				}
				return lowest;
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
		/// Removes the trailing run of samples for which chop is false, then the leading such run.
		/// The tail goes first because removing the front first would shift firstTailIndex.
		/// </summary>
		internal void TrimByPredicate(SamplesInRange.SampleThresholdDelegate chop)
		{
			int lastFrontIndex = -1;
			int firstTailIndex = samples.Count;
			for (int i = 0; i < samples.Count; i++)
			{
				if (chop(samples[i]))
				{
					break;
				}
				lastFrontIndex = i;
			}
			for (int j = samples.Count - 1; j >= 0; j--)
			{
				if (chop(samples[j]))
				{
					break;
				}
				firstTailIndex = j;
			}
			// If chop is false for every sample, firstTailIndex reaches 0 and this removal is
			// skipped.
			if (firstTailIndex > 0)
			{
				samples.RemoveRange(firstTailIndex, samples.Count - firstTailIndex);
			}
			// A leading run of only one sample (lastFrontIndex 0) is left in place.
			if (lastFrontIndex <= 0)
			{
				return;
			}
			// Example: lastFrontIndex = 2 means samples 0..2 pass chop, so 3 are removed and FirstIndex grows
			// by 3.
			int frontCount = lastFrontIndex + 1;
			samples.RemoveRange(0, frontCount);
			firstIndex += frontCount;
		}
	}
}
