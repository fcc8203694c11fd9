/*
 * Holds sample values at absolute indices as one or more segments, each with its own first index
 * and value list; gaps between segments count in Count and enumerate as zeros. Highest, lowest and
 * peak values are cached lazily, with double.MinValue or double.MaxValue meaning not yet computed.
 * Add, Trim, Transform and UnionOf either update those caches or reset them to the sentinel. Trim
 * cuts the weak edges of each segment relative to the peak magnitude, and UnionOf joins ranges by
 * appending their segments.
 */
using System;
using System.Collections.Generic;
namespace BraneRix.DetectorLibrary.Components
{
	public class SamplesInRange : IEnumerable<double>
	{
		public delegate bool SampleThresholdDelegate(double sample);
		public delegate double SampleConversionDelegate(double sample);

		private List<SamplesInRangeContent> samples;
		private double highestValue = double.MinValue;
		private double lowestValue = double.MaxValue;
		/// <summary>
		/// double.MaxValue marks the peak as not computed; PeakValue recomputes it on the next
		/// read.
		/// </summary>
		private double peakValue = double.MaxValue;

		public SamplesInRange(double firstSample, double secondSample, int startIndex)
			: this(firstSample, startIndex)
		{
			this.Add(secondSample);
		}
		public SamplesInRange(double sample, int startIndex)
		{
			this.samples = new List<SamplesInRangeContent>();
			this.samples.Add(new SamplesInRangeContent(startIndex));
			this.Add(sample);
			// Add made no cache update because the caches were still unset; this keeps them unset.
			this.initializePropertyCache();
		}
		public SamplesInRange(double sample)
			: this(sample, 0)
		{
		}

		/// <summary>
		/// Used by Constant, where the minimum and maximum are both the held value and can be
		/// cached at once.
		/// </summary>
		private SamplesInRange(double min, double max, params SamplesInRangeContent[] range)
		{
			this.samples = new List<SamplesInRangeContent>(range);
			this.lowestValue = min;
			this.highestValue = max;
			this.peakValue = double.MaxValue;
		}
		/// <summary>
		/// The new list holds the same segment objects as the source, so a later Trim or Transform
		/// on one range changes the samples seen by the other.
		/// </summary>
		private SamplesInRange(IEnumerable<SamplesInRangeContent> range)
		{
			this.samples = new List<SamplesInRangeContent>(range);
			this.initializePropertyCache();
		}
		public static SamplesInRange Constant(double value, int firstIndex, int lastIndex)
		{
			// Inclusive count: indices 5 to 8 give 4 samples, and lastIndex one below firstIndex
			// gives an empty segment.
			int count = lastIndex - firstIndex + 1;
			List<double> list = new List<double>(count);
			for (int i = 0; i < count; i++)
			{
				list.Add(value);
			}
			return new SamplesInRange(value, value, new SamplesInRangeContent(firstIndex, list));
		}
		/// <summary>
		/// This creates a range with a single sample value, which is logically extrapolated to a range of the specified extents.
		/// </summary>
		/// <param name="value">The value to sample.</param>
		/// <param name="startIndex">The first index of the range.</param>
		/// <param name="lastIndex">The last index of the range.</param>
		/// <returns>A range of the specified extents with a single value.</returns>
		public static SamplesInRange SampleAndHold(double value, int startIndex, int lastIndex)
		{
			SamplesInRange result = new SamplesInRange(value, startIndex);
			// Always at least one sample: indices 10 to 12 give 3 copies, and a lastIndex at or
			// below startIndex gives 1.
			while (result.LastIndex < lastIndex)
			{
				result.Add(value);
			}
			return result;
		}
		public void Trim(double thresholdRatio)
		{
			// Example: peak -8 and ratio 0.25 give 2, so segment [1, 3, -5, 1.5] becomes [3, -5]
			// and its first index moves up by 1.
			double absolute = thresholdRatio * Math.Abs(this.PeakValue);
			foreach (SamplesInRangeContent content in this.samples)
			{
				content.TrimToThreshold(absolute);
			}

			// When trimming is done, remove the blank items in the collection.
			for (int i = 0; i < this.samples.Count; )
			{
				if (this.samples[i].Samples.Count == 0)
				{
					this.samples.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
			this.initializePropertyCache();
		}
		public void Transform(SampleConversionDelegate converter)
		{
			foreach (SamplesInRangeContent content in this.samples)
			{
				content.ApplyConversion(converter);
			}
			this.initializePropertyCache();
		}

		private void initializePropertyCache()
		{
			this.highestValue = double.MinValue;
			this.lowestValue = double.MaxValue;
			this.peakValue = double.MaxValue;
		}

		public static double CalculateFall(double first, double last)
		{
			return first - last;
		}
		public static double CalculateRise(double first, double last)
		{
			return last - first;
		}

		/// <summary>
		/// Adds the specified sample to the last SamplesInRangeContent object of this range.
		/// </summary>
		/// <param name="sample">The value to add.</param>
		/// <remarks>Adding samples will reset value(s) in this object's cache</remarks>
		public void Add(double sample)
		{
			// Caches are updated only when already computed; any change also resets the cached
			// peak.
			if (this.highestValue != double.MinValue && sample > this.highestValue)
			{
				this.highestValue = sample;
				this.peakValue = double.MaxValue;
			}
			if (this.lowestValue != double.MaxValue && sample < this.lowestValue)
			{
				this.lowestValue = sample;
				this.peakValue = double.MaxValue;
			}
			this.LastContent.Samples.Add(sample);
		}

		/// <summary>
		/// These compare only the first and last samples, not the shape between them.
		/// </summary>
		public bool IsFlat
		{
			get { return this.Fall == 0; }
		}
		public bool IsFalling
		{
			get { return this.Fall > 0; }
		}
		public bool IsRising
		{
			get { return this.Rise > 0; }
		}
		public double Fall
		{
			get { return CalculateFall(this.FirstValue, this.LastValue); }
		}
		public double Rise
		{
			get { return -1 * this.Fall; }
		}

		public int FirstIndex
		{
			get { return this.samples[0].FirstIndex; }
		}
		public int Count
		{
			get
			{
				if (this.samples.Count == 0) return 0;
				// Includes gaps: segments at 0 with 3 samples and at 10 with 2 give 12.
				int lastIndex = this.LastContent.FirstIndex + this.LastContent.Samples.Count;
				return lastIndex - this.FirstIndex;
			}
		}
		/// <summary>
		/// Counts stored samples only; gap positions are not offered to the predicate.
		/// </summary>
		public int CountMatchingSamples(Predicate<double> comparer)
		{
			int count = 0;
			double d;
			foreach (SamplesInRangeContent content in this.samples)
			{
				foreach (double temp in content.Samples)
				{
					d = (double)temp;
					if (comparer(d))
						count++;
				}
			}
			return count;
		}

		public SamplesInRangeContent LastContent
		{
			get { return this.samples[this.samples.Count - 1]; }
		}
		public double FirstValue
		{
			get { return this.samples[0].Samples[0]; }
		}
		public double LastValue
		{
			get { return this.LastContent.Samples[this.LastContent.Samples.Count - 1]; }
		}
		public int LastIndex
		{
			get { return this.LastContent.FirstIndex + this.LastContent.Samples.Count - 1; }
		}
		public double PeakValue
		{
			get
			{
				if (this.peakValue == double.MaxValue)
				{
					// The value with the larger magnitude wins, and a tie goes to the lowest: high
					// 5 and low -5 give -5.
					this.peakValue = (Math.Abs(this.HighestValue) > Math.Abs(this.LowestValue) ? this.HighestValue : this.LowestValue);
				}
				return this.peakValue;
			}
		}

		public double HighestValue
		{
			get
			{
				if (this.highestValue == double.MinValue)
				{
					double temp;
					foreach (SamplesInRangeContent content in this.samples)
					{
						// An empty segment reports double.MinValue and so never raises the
						// maximum.
						temp = content.HighestValue;
						if (temp > this.highestValue)
						{
							this.highestValue = temp;
							this.peakValue = double.MaxValue;
						}
					}
				}
				return this.highestValue;
			}
		}
		public double LowestValue
		{
			get
			{
				if (this.lowestValue == double.MaxValue)
				{
					double temp;
					foreach (SamplesInRangeContent content in this.samples)
					{
						temp = content.LowestValue;
						if (temp < this.lowestValue)
						{
							this.lowestValue = temp;
							this.peakValue = double.MaxValue;
						}
					}
				}
				return this.lowestValue;
			}
		}

		public static int DistanceBetween(SamplesInRange first, SamplesInRange second)
		{
			// Adjacent ranges ending at 9 and starting at 10 give 1; overlapping ranges give 0.
			if (second.FirstIndex > first.LastIndex)
				return second.FirstIndex - first.LastIndex;
			if (first.FirstIndex > second.LastIndex)
				return first.FirstIndex - second.LastIndex;
			return 0;
		}

		public static SamplesInRange UnionOf(SamplesInRange first, SamplesInRange second)
		{
			List<SamplesInRange> pending = new List<SamplesInRange>();
			pending.Add(first);
			pending.Add(second);
			return UnionOf(pending);
		}

		public static SamplesInRange UnionOf(List<SamplesInRange> pending)
		{
			// Needs at least one range. Segments are appended in list order without sorting or
			// merging, and the caches are extended as each segment is added.
			SamplesInRange result = new SamplesInRange(pending[0].samples);

			for (int i = 1; i < pending.Count; i++)
			{
				double newMaxValue, newMinValue;
				foreach (SamplesInRangeContent content in pending[i].samples)
				{
					result.samples.Add(content);
					newMaxValue = content.HighestValue;
					if (newMaxValue > result.HighestValue)
					{
						result.highestValue = newMaxValue;
					}
					newMinValue = content.LowestValue;
					if (newMinValue < result.LowestValue)
					{
						result.lowestValue = newMinValue;
					}
				}
			}
			return result;
		}

		public IEnumerator<double> GetEnumerator()
		{
			int currentIndex = this.FirstIndex;
			foreach (SamplesInRangeContent currentContent in this.samples)
			{
				// Yields zeros for the index gap before each segment: segments [a, b] at 0 and [c]
				// at 4 enumerate as a, b, 0, 0, c.
				while (currentIndex < currentContent.FirstIndex)
				{
					yield return 0;
					currentIndex++;
				}
				int sampleOffset;
				sampleOffset = 0;
				while (sampleOffset < currentContent.Samples.Count)
				{
					yield return currentContent.Samples[sampleOffset];
					sampleOffset++;
				}
				currentIndex += currentContent.Samples.Count;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	public class SamplesInRangeContent
	{
		private int firstIndex;
		private List<double> samples;

		public SamplesInRangeContent(int startIndex)
		{
			this.firstIndex = startIndex;
			this.samples = new List<double>(100);
		}

		/// <summary>
		/// Keeps the given list itself as the segment's storage.
		/// </summary>
		public SamplesInRangeContent(int startIndex, List<double> samples)
		{
			this.firstIndex = startIndex;
			this.samples = samples;
		}

		public int FirstIndex
		{
			get { return this.firstIndex; }
		}
		public IList<double> Samples
		{
			get { return this.samples; }
		}

		public double HighestValue
		{
			get
			{
				double highest = double.MinValue;
				double d;
				foreach (double sample in samples)
				{
					d = (double)sample;
					if (d > highest)
					{
						highest = d;
					}
				}
				return highest;
			}
		}
		public double LowestValue
		{
			get
			{
				double lowest = double.MaxValue;
				double d;
				foreach (double sample in samples)
				{
					d = (double)sample;
					if (d < lowest)
					{
						lowest = d;
					}
				}
				return lowest;
			}
		}

		internal void ApplyConversion(SamplesInRange.SampleConversionDelegate converter)
		{
			for (int i = 0; i < this.samples.Count; i++)
			{
				this.samples[i] = converter(this.samples[i]);
			}
		}
		internal void TrimToThreshold(double absolute)
		{
			this.TrimByPredicate(delegate(double sample) { return Math.Abs(sample) >= absolute; });
		}
		internal void TrimByPredicate(SamplesInRange.SampleThresholdDelegate isValueWithinThreshold)
		{
			// first ends at the last index of the leading run that fails the test, and last at the
			// start of the trailing failing run. When every sample fails, last stays 0, so only
			// the leading removal runs and it clears the whole list.
			int first = -1;
			int last = this.samples.Count;

			for (int i = 0; i < this.samples.Count; i++)
			{
				if (isValueWithinThreshold(this.samples[i]))
					break;
				first = i;
			}
			for (int i = this.samples.Count - 1; i >= 0; i--)
			{
				if (isValueWithinThreshold(this.samples[i]))
					break;
				last = i;
			}
			if (last > 0)
			{
				this.samples.RemoveRange(last, this.samples.Count - last);
			}
			if (first >= 0)
			{
				int temp1 = first + 1;
				this.samples.RemoveRange(0, temp1);
				this.firstIndex += temp1;
			}
		}
	}

}
