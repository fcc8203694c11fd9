/*
 * Turns the first source session into a calibrated stream. Each ReadSamples call reads the
 * matching input span and averages each group of downsamplingFactor samples. It then maps every
 * value through ComputeCalibratedValue using the two scaling factors. The output rate is the input
 * rate divided by the factor.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using System;
using System.Linq;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipDcSession : MultipleInputSession
	{
		private readonly ISession inputSession;

		private readonly double scalingFactorA;

		private readonly double scalingFactorB;

		private readonly int downsamplingFactor;

		public RipDcSession(ISession[] sourceSessions, double scalingFactorA, double scalingFactorB, int downsamplingFactor = 1)
			: base(sourceSessions)
		{
			inputSession = sourceSessions.First();
			this.scalingFactorA = scalingFactorA;
			this.scalingFactorB = scalingFactorB;
			this.downsamplingFactor = downsamplingFactor;
		}

		private static double inverseSquareRoot()
		{
			return 1E-09;
		}

		public override double SamplingRate => inputSession.SamplingRate / downsamplingFactor;

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			double[] inputSamples = inputSession.ReadSamples(downsamplingFactor * index, downsamplingFactor * length, options);
			// Integer division drops a trailing partial group, so 20 input samples with factor 8
			// give 2 outputs.
			double[] outputSamples = new double[inputSamples.Length / downsamplingFactor];
			for (int i = 0; i < outputSamples.Length; i++)
			{
				if (downsamplingFactor == 1)
				{
					outputSamples[i] = ComputeCalibratedValue(inputSamples[i], scalingFactorA, scalingFactorB);
					continue;
				}
				double[] groupSamples = new double[downsamplingFactor];
				Array.Copy(inputSamples, downsamplingFactor * i, groupSamples, 0, downsamplingFactor);
				double groupAverage = groupSamples.Sum() / (double) downsamplingFactor;
				outputSamples[i] = ComputeCalibratedValue(groupAverage, scalingFactorA, scalingFactorB);
			}
			return outputSamples;
		}

		internal static double ComputeCalibratedValue(double originalRip, double scalingFactorA, double scalingFactorB)
		{
			// The sample is divided by the value of inverseSquareRoot and squared, then mapped
			// through A·x / (A·B − x). With A = 2, B = 3 and x = 2, this gives 4 / 4 = 1.
			double x = Math.Pow(originalRip / inverseSquareRoot(), 2.0);
			return scalingFactorA * x / (scalingFactorA * scalingFactorB - x);
		}
	}
}
