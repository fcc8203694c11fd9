using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.SignalProcessing.Statistics
{
	/// <summary>
	/// The DynamicHistogram is a queue of samples.
	/// </summary>
	/// <example>
	/// ADC -> collection -> DynamicHistogram -> Lowest(0.2) //20th percentile
	/// </example>
	public class DynamicHistogram
	{
		/// <summary>
		/// Indicates whether the dataset need resorting.
		/// </summary>
		bool isSorted;

		/// <summary>
		/// Holds the dataset.
		/// </summary>
		List<double> dataset;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DynamicHistogram()
		{
			dataset = new List<double>();
		}


		/// <summary>
		/// Sorting is deferred until a query needs it, so several Add calls cost one sort.
		/// </summary>
		private void EnsureIsSorted()
		{
			if (!isSorted)
			{
				dataset.Sort();
				isSorted = true;
			}
		}

		/// <summary>
		/// Adds a collection of samples to the dataset.
		/// </summary>
		/// <param name="samples">array of samples</param>
		public void Add(params double[] samples)
		{
			dataset.AddRange(samples);
			// Any addition invalidates the sort order, which the next query restores.
			isSorted = false;
		}

		/// <summary>
		/// Gets a list of samples belonged to each portion of the ratio, from the lowest.
		/// </summary>
		/// <param name="ratio"></param>
		/// <returns></returns>
		public HistogramResults Lowest(double ratio)
		{
			int indexOfRatio = GetIndexOfRatio(ratio);
			// The count is computed before sorting, which is fine because sorting does not change
			// it.
			List<double> res = new List<double>(indexOfRatio);
			EnsureIsSorted();
			for (int i = 0; i < indexOfRatio; i++)
			{
				res.Add(dataset[i]);
			}
			return new HistogramResults(res);
		}

		private int GetIndexOfRatio(double ratio)
		{
			// Rounds to the nearest index; with 10 samples, 0.25 gives 2 (banker's rounding of
			// 2.5).
			return (int)Math.Round(ratio * dataset.Count);
		}

		/// <summary>
		/// Gets the value there at.
		/// </summary>
		/// <param name="ratio"></param>
		/// <returns></returns>
		public double ValueAt(double ratio)
		{
			EnsureIsSorted();
			// The index is capped at the last sample; an empty dataset has no valid index.
			return dataset[Math.Min(GetIndexOfRatio(ratio), dataset.Count - 1)];
		}
	}
}
