using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.SignalProcessing.Statistics
{
	/// <summary>
	/// StaticHistogram with fixed bins
	/// </summary>
	public class StaticHistogram
	{
		Dictionary<int, List<double>> bins;
		readonly double min, step;
		readonly int numberOfBins;

		/// <summary>
		/// Constructs a static histogram with n bins.
		/// </summary>
		/// <param name="numberOfBins">number of bins</param>
		/// <param name="minimunValue">lower boundary of histogram</param>
		/// <param name="amplitudeRange">total range of amplitude for each bin</param>
		public StaticHistogram(int numberOfBins, double minimunValue, double amplitudeRange)
		{
			bins = new Dictionary<int, List<double>>();
			min = minimunValue;
			// The width of each bin: 10 bins over a range of 50 gives a step of 5.
			step = amplitudeRange / numberOfBins;
			this.numberOfBins = numberOfBins;
		}

		/// <summary>
		/// Gets the results from individual bin index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public HistogramResults this[int index]
		{
			get
			{
				if (!bins.ContainsKey(index))
					return HistogramResults.Empty;
				else
					return new HistogramResults(bins[index]);
			}
		}

		/// <summary>
		/// Gets the bins available.
		/// </summary>
		public ICollection<int> Indices
		{
			get
			{
				// Only bins that have received samples appear here, so indices can be sparse.
				return bins.Keys;
			}
		}

		/// <summary>
		/// Adds a collection of samples to the histogram.
		/// </summary>
		/// <param name="samples"></param>
		public void Add(params double[] samples)
		{
			foreach (double d in samples)
			{
				Add(d);
			}
		}

		private void Add(double d)
		{
			int binIndex = GetIndexOfBin(d);
			if (!bins.ContainsKey(binIndex))
			{
				// A bin is created on first use, so the dictionary never holds empty lists.
				bins[binIndex] = new List<double>(new double[] { d });
			}
			else
			{
				bins[binIndex].Add(d);
			}
		}

		private int GetIndexOfBin(double d)
		{
			// Upper edges are inclusive: with min 0 and step 5, the value 5 goes to bin 0 and 5.1
			// to bin 1. Out-of-range values are clamped into the first or last bin.
			return Math.Min(Math.Max((int)Math.Ceiling((d - min) / step - 1), 0), numberOfBins - 1);
		}
	}
}
