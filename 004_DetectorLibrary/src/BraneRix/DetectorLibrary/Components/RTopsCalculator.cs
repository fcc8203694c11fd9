/*
 * Finds excursions above and below a running noise band in a sample stream, records each as an
 * RTop, and later prunes small tops that sit between larger neighbours. MarkStartsAndStops feeds
 * each sample to a circular statistics window and rebuilds four thresholds from its mean and
 * standard deviation. Once warmed up, it runs a three-state machine: idle, inside a positive top,
 * or inside a negative top. A single open record, currentPositiveRTop, serves both polarities and
 * is replaced with a fresh object after it is appended. currentIndex keeps counting across calls,
 * so Start and Stop are stream positions that DeleteTTops and LastIndexNotInTop read between
 * calls.
 */
using System;
using System.Collections.Generic;
using BraneRix.SignalProcessing.Statistics;
namespace BraneRix.DetectorLibrary.Components
{
	public class RTopsCalculator
	{
		private RTop currentPositiveRTop = new RTop();
		/// <summary>
		/// Sentinels that DeleteTTops puts at the head of a list, so the first new top is compared
		/// with a confirmed top from an earlier call; that method may replace them at its end.
		/// </summary>
		private RTop startPositiveEdgeRTop = new RTop();
		private RTop startNegativeEdgeRTop = new RTop();
		private bool positiveTop;
		private bool negativeTop;
		private double currentIndex;
		private double runningHighThreshold;
		private double runningHighThresholdHalf;
		private double runningLowThreshold;
		private double runningLowThresholdHalf;
		private double stdDeviationThresholdMax;
		private double stdDeviationThresholdMin;
		private double tTopFactor;
		private int maxSamplesBetweenPulses;
		private int circularBufferSize;
		private CircularStatisticsCalculator CircularStatistics;
		public RTopsCalculator(double ttopFactor, double sdThresholdMax, double sdThresholdMin, int maxSamplesBetweenPulses, int circularBufferSize)
		{
			this.circularBufferSize = circularBufferSize;
			this.stdDeviationThresholdMax = sdThresholdMax;
			this.stdDeviationThresholdMin = sdThresholdMin;
			this.tTopFactor = ttopFactor;
			this.maxSamplesBetweenPulses = maxSamplesBetweenPulses;
			this.currentIndex = 0;
			this.positiveTop = false;
			this.negativeTop = false;
			// Both sentinels start marked checked, like every record DeleteTTops later stores in
			// them.
			this.startPositiveEdgeRTop.TTopChecked = true;
			this.startNegativeEdgeRTop.TTopChecked = true;
			this.CircularStatistics = new CircularStatisticsCalculator(circularBufferSize);
		}
		/// <summary>
		/// Adds in-range values to a datasegment buffer and begins analalysis once there has been sufficient data 
		/// exposed to create a track on noise statistics in the line.
		/// </summary>
		public void MarkStartsAndStops(LinkedList<RTop> posititveTops, LinkedList<RTop> negativeTops, double[] data, int length)
		{
			for (int i = 0; i < length; i++)
			{
				double value = data[i];
				updateStatistics(value);
				// No top can start until the window has seen circularBufferSize samples; before
				// that, only the thresholds are updated.
				if (currentIndex >= circularBufferSize)
				{
					/// gaurd against storing NaNs in the array
					if (Double.IsNaN(value))
					{
						// A NaN sample drops any open top without appending it, and the partly
						// filled record is overwritten when the next top starts.
						resetPositiveTopMonitor();
					}
					else if (!positiveTop && !negativeTop)
					{
						/// initializing state - neither a rising or falling edge was detected
						if (!monitorForPositiveTop(value))
							monitorForNegativeTop(value);
					}
					else if (positiveTop)
					{
						// Closing a positive top passes straight to the negative monitor, so a
						// swing from high to low can open a negative top on the same sample, but a
						// new positive top cannot.
						if (isCloseToPositiveTop(value))
						{
							// The finished RTop is appended and a fresh record is opened, so the
							// caller's node keeps its own fields.
							posititveTops.AddLast(currentPositiveRTop);
							currentPositiveRTop = new RTop();
							monitorForNegativeTop(value);
						}
					}
					else if (negativeTop && isCloseToNegativeTop(value))
					{
						// Negative tops are stored from the same open record as positive ones.
						negativeTops.AddLast(currentPositiveRTop);
						currentPositiveRTop = new RTop();
						monitorForPositiveTop(value);
					}
				}
				currentIndex++;
			}
		}
		/// <summary>
		/// Removes a middle top whose extreme value per sample is small compared with both
		/// neighbours. It slides a three-node window over the list and returns 1 when the newest
		/// top is still within maxSamplesBetweenPulses of the current position, otherwise 0. With
		/// fewer than two items, only the tail check runs.
		/// </summary>
		public int DeleteTTops(LinkedList<RTop> list, bool isPositive)
		{
			int result = 0;
			if (list.Count > 1)
			{
				if (isPositive)
					list.AddFirst(startPositiveEdgeRTop);
				else
					list.AddFirst(startNegativeEdgeRTop);
				// The list held at least two items before the sentinel was added, so all three
				// nodes exist.
				LinkedListNode<RTop> runner1 = list.First, runner2 = runner1.Next, runner3 = runner2.Next;

				// Skips the prefix already judged in an earlier call.
				while (runner2.Value.TTopChecked && runner3 != list.Last)
				{
					runner1 = runner1.Next;
					runner2 = runner2.Next;
					runner3 = runner3.Next;
				}
				while (runner3 != list.Last)
				{
					// A gap wider than the limit splits the triple: for example, Stop 40 and Start
					// 100 with a limit of 50 give a gap of 60, so both nodes are settled and the
					// window moves past them.
					if ((runner3.Value.Start - runner2.Value.Stop) > maxSamplesBetweenPulses)
					{
						runner2.Value.TTopChecked = true;
						runner3.Value.TTopChecked = true;
						runner1 = runner1.Next;
						runner2 = runner2.Next;
						runner3 = runner3.Next;
						if (runner3 != list.Last)
						{
							runner1 = runner1.Next;
							runner2 = runner2.Next;
							runner3 = runner3.Next;
						}
						continue;
					}
					// Extreme value divided by inclusive width: ExtremeValue 10 over Start 0 to
					// Stop 4 gives 2.
					double rtop1 = runner1.Value.ExtremeValue / (runner1.Value.Stop - runner1.Value.Start + 1);
					double rtop2 = runner2.Value.ExtremeValue / (runner2.Value.Stop - runner2.Value.Start + 1);
					double rtop3 = runner3.Value.ExtremeValue / (runner3.Value.Stop - runner3.Value.Start + 1);
					// With tTopFactor 1.5 and rtops of 2, 1 and 2, both ratios are 2 > 1.5, so the
					// middle top is deleted; the survivor after it is marked checked.
					if ((this.tTopFactor < rtop1 / rtop2) && (this.tTopFactor < rtop3 / rtop2))
					{
						// delete (ttop) from the collection - 
						LinkedListNode<RTop> delete = runner2;
						runner2 = runner2.Next;
						list.Remove(delete);
						runner2.Value.TTopChecked = true;
						runner3 = runner3.Next;
						if (runner3 != list.Last)
						{
							runner1 = runner1.Next;
							runner2 = runner2.Next;
							runner3 = runner3.Next;
						}
					}
					else
					{
						runner2.Value.TTopChecked = true;
						runner1 = runner1.Next;
						runner2 = runner2.Next;
						runner3 = runner3.Next;
					}
				}
				// Removes the sentinel added above.
				list.RemoveFirst();
			}
			if (list.Count > 0)
			{
				// The gap is measured to the start of an open top of this polarity, or to the
				// current index when none is open. A large gap settles the last top and makes it
				// the next sentinel.
				if ((isPositive && positiveTop && (currentPositiveRTop.Start - list.Last.Value.Stop) > maxSamplesBetweenPulses)
					|| (isPositive && !positiveTop && (currentIndex - list.Last.Value.Stop) > maxSamplesBetweenPulses)
					|| (!isPositive && negativeTop && (currentPositiveRTop.Start - list.Last.Value.Stop) > maxSamplesBetweenPulses)
					|| (!isPositive && !negativeTop && (currentIndex - list.Last.Value.Stop) > maxSamplesBetweenPulses))
				{
					list.Last.Value.TTopChecked = true;
					if (isPositive)
						startPositiveEdgeRTop = list.Last.Value;
					else
						startNegativeEdgeRTop = list.Last.Value;
				}
				else
				{
					LinkedListNode<RTop> checkNode = list.Last;
					checkNode = checkNode.Previous;
					// Walks back to the nearest checked top so that the next call restarts from
					// it.
					while (checkNode != null && checkNode != list.First && !checkNode.Value.TTopChecked)
						checkNode = checkNode.Previous;
					if (checkNode != null && checkNode.Value.TTopChecked)
					{
						if (isPositive)
							startPositiveEdgeRTop = checkNode.Value;
						else
							startNegativeEdgeRTop = checkNode.Value;
					}
					result = 1;
				}
			}
			return result;
		}
		/// <summary>
		/// Returns the index just before an open top of the given polarity, or else the last
		/// processed sample index.
		/// </summary>
		public int LastIndexNotInTop(bool isPositive)
		{
			if ((positiveTop && isPositive == true) || (negativeTop && isPositive == false))
				return (int)(currentPositiveRTop.Start - 1);
			return (int)currentIndex - 1;
		}
		bool monitorForPositiveTop(double value)
		{
			if (value >= runningHighThreshold)
			{
				currentPositiveRTop.Start = currentIndex;
				currentPositiveRTop.ExtremeValue = value;
				currentPositiveRTop.ExtremePosition = currentIndex;
				positiveTop = true;
				return true;
			}
			return false;
		}
		bool monitorForNegativeTop(double value)
		{
			if (value <= runningLowThreshold)
			{
				currentPositiveRTop.Start = currentIndex;
				currentPositiveRTop.ExtremeValue = value;
				currentPositiveRTop.ExtremePosition = currentIndex;
				negativeTop = true;
				return true;
			}
			return false;
		}
		bool isCloseToPositiveTop(double value)
		{
			// Hysteresis: with mean 0, sd 2 and factor 3, a top opens at 6 or more and closes
			// below 3. For the run 7, 9, 4, 2, the extreme is 9 and Stop falls on the sample
			// holding 4.
			if (value < runningHighThresholdHalf)
			{
				currentPositiveRTop.Stop = (currentIndex - 1);
				resetPositiveTopMonitor();
				return true;
			}
			if (currentPositiveRTop.ExtremeValue < value)
			{
				currentPositiveRTop.ExtremeValue = value;
				currentPositiveRTop.ExtremePosition = currentIndex;
			}
			return false;
		}
		bool isCloseToNegativeTop(double value)
		{
			if (value > runningLowThresholdHalf)
			{
				currentPositiveRTop.Stop = (currentIndex - 1);
				resetPositiveTopMonitor();
				return true;
			}
			if (currentPositiveRTop.ExtremeValue > value)
			{
				currentPositiveRTop.ExtremeValue = value;
				currentPositiveRTop.ExtremePosition = currentIndex;
			}
			return false;
		}
		void resetPositiveTopMonitor()
		{
			positiveTop = false;
			negativeTop = false;
		}
		void updateStatistics(double value)
		{
			// A NaN is fed to the statistics as 0 so the mean and SD stay numeric.
			if (Double.IsNaN(value))
				CircularStatistics.Process(0);
			else
				CircularStatistics.Process(value);
			double stdMean = CircularStatistics.Mean;
			double std = CircularStatistics.SD;
			runningHighThreshold = stdMean + (std * this.stdDeviationThresholdMax);
			runningHighThresholdHalf = stdMean + (0.5 * (std * this.stdDeviationThresholdMax));
			runningLowThreshold = stdMean - (std * this.stdDeviationThresholdMin);
			runningLowThresholdHalf = stdMean - (0.5 * (std * this.stdDeviationThresholdMin));
		}
	}
}
