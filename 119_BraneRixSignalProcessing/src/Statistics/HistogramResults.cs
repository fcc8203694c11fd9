using System.Collections.Generic;

namespace BraneRix.SignalProcessing.Statistics
{
	/// <summary>
	/// The HistogramResult is a wrapper of a portion of a DynamicHistogram or a StaticHistogram set,
	/// and provide implementation of common statistical methods.
	/// </summary>
	public class HistogramResults
	{
		List<double> set;
		/// <summary>
		/// A zero sum doubles as "not yet computed", so a set that truly sums to zero is re-summed
		/// on each call.
		/// </summary>
		double sum = 0;
		/// <summary>
		/// MinValue marks "not yet computed"; an empty set keeps returning it as its maximum.
		/// </summary>
		double maximum = double.MinValue;

		/// <summary>
		/// Default constructor, for internal use-only.
		/// </summary>
		private HistogramResults()
		{
			set = new List<double>();
		}

		/// <summary>
		/// Constructor with a collection of samples.
		/// </summary>
		/// <param name="samples"></param>
		public HistogramResults(ICollection<double> samples)
		{
			set = new List<double>(samples);
		}

		/// <summary>
		/// Gets an empty results.
		/// </summary>
		public static HistogramResults Empty
		{
			get { return new HistogramResults(); }
		}

		/// <summary>
		/// Gets the number of samples in this results.
		/// </summary>
		public int Count
		{
			get { return set.Count; }
		}

		/// <summary>
		/// Gets the sum of samples in this results.
		/// </summary>
		public double Sum
		{
			get
			{
				if (sum == 0)
				{
					foreach (double d in set)
					{
						sum += d;
					}
				}
				return sum;
			}
		}

		/// <summary>
		/// Gets the mean of samples in this results.
		/// </summary>
		public double Mean
		{
			// An empty set gives 0 / 0, which is NaN.
			get { return this.Sum / this.Count; }
		}

		/// <summary>
		/// Gets the largest sample in this results.
		/// </summary>
		public double Maximum
		{
			get
			{
				if (maximum == double.MinValue)
				{
					foreach (double d in set)
					{
						if (d > maximum)
						{
							maximum = d;
						}
					}
				}
				return maximum;
			}
		}
	}
}
