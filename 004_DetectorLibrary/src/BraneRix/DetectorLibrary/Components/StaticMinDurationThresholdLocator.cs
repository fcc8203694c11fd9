using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
namespace BraneRix.DetectorLibrary.Components
{
	/// <summary>
	/// Finds runs of samples meeting a fixed threshold, drops short events, joins runs within
	/// joinInterval and publishes those whose length is in the minimum-to-maximum range.
	/// </summary>
	public class StaticMinDurationThresholdLocator : ISignalToMarkerLocator
	{
		#region Fields (13)

		private double threshold;
		private double maximumThreshold;
		private ThresholdOperator thresholdOperator;
		private long minimumDuration; 
		private long maximumDuration;
		private long minimumEventDuration;
		private long joinInterval;
		private List<ContentRange<bool>> pending = new List<ContentRange<bool>>();
		private bool useAbsoluteValue;

		bool inRange;
		bool hadMax;
		long currentFirstIndex;
		long nextIndex;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the StaticMinDurationThresholdLocator class.
		/// </summary>
		/// <param name="thresholdValue">The value to use in decision making process.</param>
		/// <param name="thresholdOperator">The "comparer" to use between thresholdValue and incoming values.</param>
		public StaticMinDurationThresholdLocator(double thresholdValue, ThresholdOperator thresholdOperator, long minimumEventDurationCount, long minimumCount, long maximumCount, long joinCount, bool useAbsoluteValue)
		{
			this.threshold = thresholdValue;
			// NaN disables the maximum-threshold check.
			this.maximumThreshold = double.NaN;
			this.thresholdOperator = thresholdOperator;
			this.minimumDuration = minimumCount;
			this.maximumDuration = maximumCount;
			this.joinInterval = joinCount;
			this.useAbsoluteValue = useAbsoluteValue;
			this.minimumEventDuration = minimumEventDurationCount;
		}
		/// <summary>
		/// Initializes a new instance of the StaticMinDurationThresholdLocator class.
		/// </summary>
		/// <param name="thresholdValue">The value to use in decision making process.</param>
		/// <param name="thresholdOperator">The "comparer" to use between thresholdValue and incoming values.</param>
		public StaticMinDurationThresholdLocator(double thresholdValue, ThresholdOperator thresholdOperator, long minimumEventDurationCount, long minimumCount, long maximumCount, long joinCount)
			: this(thresholdValue, thresholdOperator, minimumEventDurationCount, minimumCount, maximumCount, joinCount, false)
		{
		}

		#endregion Constructors

		#region Properties (7)

		/// <summary>
		/// The comparison operator used between the threshold and incoming values.
		/// </summary>
		public ThresholdOperator Operator
		{
			get { return this.thresholdOperator; }
		}
		/// <summary>
		/// The the value to use as an outlier threshold - The user may change this value as desired while the process is running.
		/// </summary>
		public double Threshold
		{
			get { return this.threshold; }
			set { this.threshold = value; }
		}
		/// <summary>
		/// The the value to use as a maximum outlier threshold - The user may change this value as desired while the process is running.
		/// </summary>
		public double MaximumThreshold
		{
			get { return this.maximumThreshold; }
			set { this.maximumThreshold = value; }
		}
		/// <summary>
		/// Returns the minimum length in samples for a valid outlier.
		/// </summary>
		public long MinimumDuration
		{
			get { return this.minimumDuration; }
		}
		/// <summary>
		/// Returns the maximum length in samples for a valid outlier.
		/// </summary>
		public long MaximumDuration
		{
			get { return this.maximumDuration; }
		}

		public long MinimumEventDuration
		{
			get { return this.minimumEventDuration; }
		}

		/// <summary>
		/// Returns the number of samples to check between valid outliers. If two (or more) outliers are within this "join count" threshold, they will be combined into a single range.
		/// </summary>
		public long JoinInterval
		{
			get { return this.joinInterval; }
		}

		#endregion Properties

		#region Delegates and Events (1)
		public event EventHandler<EventArgs<IndexRange>> PeriodFound;

		#endregion Delegates and Events

		#region ISignalToMarkerLocator Members

		/// <summary>
		/// Prepare this search component to receive the first set of values.
		/// </summary>
		/// <param name="startIndex">The index (serial number) that the first member of the set will represent.</param>
		public void Initialize(long startIndex)
		{
			this.inRange = false;
			this.hadMax = false;
			this.currentFirstIndex = startIndex;
			this.nextIndex = this.currentFirstIndex;
			this.pending.Clear();
		}


		/// <summary>
		/// Indicate that the source has no more data available and searching is to be terminated.
		/// </summary>
		/// <param name="stopIndex">The index (serail number) of the last point in the set.</param>
		public void Finalize(long stopIndex)
		{
			if (this.inRange)
			{
				// An open run is published at the end without the minimumEventDuration check
				// applied in Process.
				this.publishPeriod(new ContentRange<bool>(this.currentFirstIndex, this.nextIndex - this.currentFirstIndex, !this.hadMax));
			}
			this.publishAlwaysPending();
			if (this.pending.Count > 0)
			{
				this.publishChancePending(this.pending[0]);
				this.pending.Clear();
			}
		}

		private void publishChancePending(IndexRange currentPending)
		{
			// The lower bound is inclusive and the upper exclusive.
			if (currentPending.Count < this.minimumDuration || currentPending.Count >= this.maximumDuration) return;
			this.publishPeriod(currentPending);
		}

		/// <summary>
		/// Transmit a set of values for search processing.
		/// </summary>
		/// <param name="data">The set of values to be searched.</param>
		public void Process(double[] data)
		{
			for (int d = 0; d < data.Length; d++)
			{
				bool acceptable = this.selectValue(data[d]);
				// NaN never extends a run, whatever the operator returns.
				if (acceptable && !double.IsNaN(data[d]))
				{
					if (!this.inRange)
						this.currentFirstIndex = this.nextIndex;
					this.inRange = true;
				}
				else
				{
					if (this.inRange)
					{
						// If The most-recent outlier event is longer than the minimum event number
						long length = this.nextIndex - this.currentFirstIndex;
						// Strictly longer: a run exactly minimumEventDuration samples long is
						// discarded.
						if (length > this.minimumEventDuration)
						{
							this.publishPeriod(new ContentRange<bool>(this.currentFirstIndex, this.nextIndex - this.currentFirstIndex, !this.hadMax));
						}
					}
					this.currentFirstIndex = this.nextIndex;
					this.inRange = false;
					this.hadMax = false;
				}
				this.nextIndex++;
			}
			this.publishAlwaysPending();
		}

		private void publishPeriod(ContentRange<bool> newRange)
		{
			if (this.pending.Count > 0)
			{
				ContentRange<bool> last = this.pending[this.pending.Count - 1];
				if ((newRange.FirstIndex - last.LastIndex) <= this.joinInterval)
				{
					// Joined ranges are flagged true only if neither part exceeded the maximum
					// threshold.
					this.pending[this.pending.Count - 1] = new ContentRange<bool>(IndexRange.Union(last, newRange), last.Content && newRange.Content);
				}
				else
				{
					this.pending.Add(newRange);
				}
			} else
			{
				this.pending.Add(newRange);
			}
		}

		private bool selectValue(double value)
		{
			bool meets = false;
			if (this.useAbsoluteValue)
			{
				value = Math.Abs(value);
			}
			switch (this.thresholdOperator)
			{
				case ThresholdOperator.Greater:
					meets = value > this.threshold;
					break;
				case ThresholdOperator.GreaterOrEqual:
					meets = value >= this.threshold;
					break;
				case ThresholdOperator.Less:
					meets = value < this.threshold;
					break;
				case ThresholdOperator.LessOrEqual:
					meets = value <= this.threshold;
					break;
			}
			if (!double.IsNaN(this.maximumThreshold))
			{
				switch (this.thresholdOperator)
				{
					case ThresholdOperator.Greater:
					case ThresholdOperator.GreaterOrEqual:
						// hadMax sticks until the run ends, marking the whole run.
						this.hadMax |= value > this.maximumThreshold;
						break;
					case ThresholdOperator.Less:
					case ThresholdOperator.LessOrEqual:
						this.hadMax |= value < this.maximumThreshold;
						break;
				}
			}
			return meets;
		}

		private void publishAlwaysPending()
		{
			if (this.pending.Count > 0)
			{
				// Every entry but the last is spaced beyond joinInterval from the next, so it can
				// be published now.
				for (int i = 0; i < this.pending.Count - 1; i++)
				{
					this.publishChancePending(this.pending[i]);
				}
				ContentRange<bool> lastPending = this.pending[this.pending.Count - 1];
				this.pending.Clear();
				// The last entry stays pending while a later run could still join it.
				if (((this.inRange ? this.currentFirstIndex : this.nextIndex) - lastPending.LastIndex) > this.joinInterval)
				{
					// Released through the duration check rather than re-added to pending.
					this.publishChancePending(lastPending);
				} else
				{
					this.pending.Add(lastPending);
				}
			}
		}

		private void publishPeriod(IndexRange lastRange)
		{
			if (this.PeriodFound != null)
				this.PeriodFound(this, new EventArgs<IndexRange>(lastRange));
		}
		#endregion
	}
}
