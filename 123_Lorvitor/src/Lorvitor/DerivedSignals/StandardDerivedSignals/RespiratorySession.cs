/*
 * Presents the first source session as a high-pass filtered, optionally downsampled and scaled
 * respiratory stream. Each ReadSamples call first clamps the requested range to the input. Then,
 * under a lock, it resets the two-state filter, retrains it on up to 40 seconds of input that
 * precede the read, and filters the downsampled block. As a result, every read is computed
 * independently of earlier reads. The lock guards the single filter instance, whose state each
 * read rewrites.
 */
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using System;
using System.Linq;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RespiratorySession : MultipleInputSession
	{
		private readonly ISession inputSession;

		private readonly TwoStateHighPassFilter highpassFilter;

		private readonly double scalingFactor;

		private readonly int downsamplingFactor;

		private readonly object mutex = new object();

		public RespiratorySession(ISession[] sourceSessions, double fastToSlowSwitchValue, double slowToFastSwitchValue, int slowForgettingFactor, int fastForgettingFactor, double scalingFactor, int downsamplingFactor) : base(sourceSessions)
		{
			inputSession = sourceSessions.First();
			this.scalingFactor = scalingFactor;
			this.downsamplingFactor = downsamplingFactor;			
			highpassFilter = new TwoStateHighPassFilter(slowForgettingFactor, fastForgettingFactor, fastToSlowSwitchValue, slowToFastSwitchValue);
		}

		public RespiratorySession(ISession[] sourceSessions, double fastToSlowSwitchValue, double slowToFastSwitchValue, int slowForgettingFactor, int fastForgettingFactor, double scalingFactor)
			: this(sourceSessions, fastToSlowSwitchValue, slowToFastSwitchValue, slowForgettingFactor, fastForgettingFactor, scalingFactor, 1)
		{
		}

		public RespiratorySession(ISession[] sourceSessions, double fastToSlowSwitchValue, double slowToFastSwitchValue, int slowForgettingFactor, int fastForgettingFactor)
			: this(sourceSessions, fastToSlowSwitchValue, slowToFastSwitchValue, slowForgettingFactor, fastForgettingFactor, 1.0, 1)
		{
		}

		/// <summary>
		/// The output rate is the input rate divided by the downsampling factor, so 256 Hz with a
		/// factor of 8 gives 32 Hz.
		/// </summary>
		public override double SamplingRate => inputSession.SamplingRate / (double) downsamplingFactor;

		/// <summary>
		/// Index and length are given in output samples and are converted to input samples. With
		/// factor 8 and an input of 1000 samples, index 120 and length 10 give inputIndex 960 and
		/// inputLength min(40, 80) = 40. A negative start shortens the length by the overshoot and
		/// reads from 0.
		/// </summary>
		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			long inputIndex = index * downsamplingFactor;
			long inputLength = Math.Max(0L, Math.Min(inputSession.NumberOfSamples - inputIndex, downsamplingFactor * length));
			if (inputIndex < 0)
			{
				inputLength += inputIndex;
				inputIndex = 0L;
			}
			if (inputLength <= 0 || inputIndex >= inputSession.NumberOfSamples)
			{
				return new double[0];
			}
			double[] samples;
			lock (mutex)
			{
				alignFilter(inputIndex);
				samples = highpassFilter.Process(Downsample(inputSession.ReadSamples(inputIndex, inputLength, options), downsamplingFactor));
			}
			for (int i = 0; i < samples.Length; i++)
			{
				samples[i] = scalingFactor * samples[i];
			}
			return samples;
		}

		private static double[] Downsample(double[] data, int downsamplingFactor)
		{
			if (downsamplingFactor != 1)
			{
				return averageDownsample(data, downsamplingFactor);
			}
			return data;
		}

		private static double[] averageDownsample(double[] data, int downsamplingFactor)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			int groupCount = 0;
			double groupSum = 0.0;
			int outputIndex = 0;
			// Integer division sizes the result, so trailing input that does not fill a whole
			// group produces no averaged value in the loop.
			int outputLength = data.Length / downsamplingFactor;
			double[] averages = new double[outputLength];
			for (int i = 0; i < data.Length; i++)
			{
				groupSum += data[i];
				groupCount++;
				if (groupCount == downsamplingFactor)
				{
					averages[outputIndex++] = groupSum / (double)downsamplingFactor;
					groupCount = 0;
					groupSum = 0.0;
				}
			}
			if (groupSum != 0.0 && outputIndex < outputLength - 1)
			{
				averages[outputLength - 1] = groupSum;
			}
			return averages;
		}

		private void alignFilter(long index)
		{
			highpassFilter.Reset();
			// Training covers 40 seconds of input. When the read starts closer to the beginning
			// than that, the missing part is taken from the start of the recording in reversed
			// order, and the samples before index follow it.
			int trainingLength = (int)(40.0 * inputSession.SamplingRate);
			if (trainingLength > index)
			{
				long paddingLength = trainingLength - index;
				double[] samples = inputSession.ReadSamples(0L, paddingLength);
				highpassFilter.Train(Downsample(Enumerable.Reverse(samples).ToArray(), downsamplingFactor));
				trainingLength = (int)index;
			}
			double[] data = inputSession.ReadSamples(index - trainingLength, trainingLength);
			highpassFilter.Train(Downsample(data, downsamplingFactor));
		}
	}
}
