using System;
using System.Collections.Generic;
namespace BraneRix.DetectorLibrary.Components
{
	/// <summary>
	/// Defines a collection structure for inserting, updating and retrieving median-filtered values.
	/// </summary>
	public class ReferenceHistory
	{
		#region Fields (9)
		private double cumulativeTotal;
		private Queue<double> longTermQueue;
		private Queue<double> shortTermQueue;
		private int longTermCount;
		private int shortTermCount;
		private int shortTermIndex;
		private double activeValue;
		private double shortTermValue;
		private double mean;
		#endregion

		#region Initializers (1)
		/// <summary>
		/// shortTermIndex must be below shortTermCount; it picks the ordinal from the sorted
		/// window.
		/// </summary>
		public ReferenceHistory(int longTermCount, int shortTermCount, int shortTermIndex)
		{
			this.LongTermCount = longTermCount;
			this.ShortTermCount = shortTermCount;
			this.ShortTermIndex = shortTermIndex;
			longTermQueue = new Queue<double>(this.LongTermCount);
			shortTermQueue = new Queue<double>(this.ShortTermCount);
		}
		#endregion

		#region Properties (7)
		/// <summary>
		/// Defines the maximum number of samples to be stored in the ReferenceHistory collection - The "long term" value.
		/// </summary>
		public int LongTermCount
		{
			get { return this.longTermCount; }
			private set { this.longTermCount = value; }
		}
		/// <summary>
		/// Defines the maximum number of samples to be stored at a given time = The "short term" value.
		/// </summary>
		public int ShortTermCount
		{
			get { return this.shortTermCount; }
			private set { this.shortTermCount = value; }
		}
		/// <summary>
		/// The ordinal used to extrarct the median value - Generaly ShortTermCount/2 (zero-based ordinal).
		/// </summary>
		public int ShortTermIndex
		{
			get { return this.shortTermIndex; }
			private set { this.shortTermIndex = value; }
		}

		/// <summary>
		/// Just-added value.
		/// </summary>
		public double ActiveValue
		{
			get { return this.activeValue; }
			private set { this.activeValue = value; }
		}

		/// <summary>
		/// The most-recent median value.
		/// </summary>
		public double ShortTermValue
		{
			get { return this.shortTermValue; }
			private set { this.shortTermValue = value; }
		}

		/// <summary>
		/// The Mean (Moving Average) value in the ReferenceHistory collection.
		/// </summary>
		public double Mean
		{
			get { return this.mean; }
			private set { this.mean = value; }
		}
		/// <summary>
		/// ActiveValue divided by Mean value if mean is not zero
		/// </summary>
		public double Ratio
		{
			get
			{
				if (this.Mean == 0.0)
					return 0.0;
				return this.ActiveValue / this.Mean;
			}
		}
		#endregion

		#region Methods (1)

		// Public Methods (1) 
		/// <summary>
		/// Add the next marker to the collection and perform necessary filtering operations.
		/// </summary>
		/// <param name="value"></param>
		public void Add(double value)
		{
			this.ActiveValue = value;
			shortTermQueue.Enqueue(value);
			if (shortTermQueue.Count > ShortTermCount)
				shortTermQueue.Dequeue();
			// Until the window fills, the raw value passes through unfiltered.
			if (shortTermQueue.Count < ShortTermCount)
			{	// not enough counts to provide filtering until the queue is filled. It was either not filled or has already been cleared for some reason
				// Just use the the current value until the first full set is produced
				ShortTermValue = value;
			}
			else
			{
				// Filter the marker
				// Produces a new "value" indexed from the sorted array, not the arrival sample order
				List<double> sortValue = new List<double>(shortTermQueue);
				// Sorting a copy leaves the queue in arrival order for the next dequeue.
				sortValue.Sort();
				ShortTermValue = sortValue[ShortTermIndex];
			}
			// A running sum keeps the mean O(1); each dequeued value is subtracted as it leaves.
			cumulativeTotal += ShortTermValue;
			longTermQueue.Enqueue(ShortTermValue);
			if (longTermQueue.Count > this.LongTermCount)
				cumulativeTotal -= longTermQueue.Dequeue();
			// Divides by the actual count, so early means cover fewer than LongTermCount values.
			this.Mean = cumulativeTotal / longTermQueue.Count;
		}

		#endregion
	}
}
