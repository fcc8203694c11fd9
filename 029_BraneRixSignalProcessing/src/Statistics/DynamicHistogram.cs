using System.Collections.Generic;
using System;

namespace BraneRix.SignalProcessing.Statistics
{
	/// <summary>
	/// DynamicHistogram provides a way to collect samples for statistical data.
	/// Data is collected via Add methods and then can be analysed with provided 
	/// methods.
	/// </summary>
	public class DynamicHistogram
	{
		bool _sorted;
		List<double> _samples;

		/// <summary>
		/// Create a new DynamicHistogram.
		/// </summary>
		public DynamicHistogram()
		{
			_samples = new List<double>();
		}

		private void SortSamplesIfNecessary()
		{
			if (!_sorted)
			{
				_samples.Sort();
				// Sorting waits until a query needs it; Add clears the flag.
				_sorted = true;
			}
		}

		/// <summary>
		/// Add one or more samples to the histogram.
		/// </summary>
		/// <param name="samples">Samples to add.</param>
		public void Add(params double[] samples)
		{
			_samples.AddRange(samples);
			_sorted = false;
		}

		/// <summary>
		/// Gets all samples lower than the provided ratio.
		/// The HistogramResult contains the lowest X percent of samples from the histogram.
		/// </summary>
		/// <param name="ratio">Ratio of the result over all entries, such as 0.666 for the lowest 66.6% of all samples.
		/// A 95% ratio returns the lowest 95% of all samples, excluding the highest 5% of all samples.
		/// </param>
		/// <returns>All samples lower than the specified ratio.</returns>
		public HistogramResults Lowest(double ratio)
		{
			// The index is computed before sorting, which is fine since sorting does not change
			// the count.
			int high = IndexAt(ratio);
			List<double> result = new List<double>(high);

			SortSamplesIfNecessary();

			for (int i = 0; i < high; i++)
			{
				result.Add(_samples[i]);
			}

			return new HistogramResults(result);
		}

		private int IndexAt(double ratio)
		{
			// Rounds to the nearest index; a ratio of 1.0 gives Count.
			return (int)Math.Round(ratio * _samples.Count);
		}

		/// <summary>
		/// Get the value at the specified ratio (0-1);
		/// </summary>
		/// <param name="ratio"></param>
		/// <returns></returns>
		public double ValueAt(double ratio)
		{
			SortSamplesIfNecessary();
			// The index is capped at the last sample; an empty histogram indexes past the end.
			return _samples[Math.Min(IndexAt(ratio), _samples.Count - 1)];
		}
	}
}
