using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using System;
using System.Linq;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	/// <summary>
	/// Converts the first source session to calibrated values, averaging each group of
	/// downsamplingFactor samples first.
	/// </summary>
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

		/// <summary>
		/// Constant divisor applied to the raw value before squaring in ComputeCalibratedValue.
		/// </summary>
		private static double inverseSquareRoot()
		{
			return 1E-09;
		}

		public override double SamplingRate => inputSession.SamplingRate / downsamplingFactor;

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			double[] array = inputSession.ReadSamples(downsamplingFactor * index, downsamplingFactor * length, options);
			// A trailing partial group is dropped. For example, 20 input samples with factor 8
			// give 2 outputs.
			double[] array2 = new double[array.Length / downsamplingFactor];
			for (int i = 0; i < array2.Length; i++)
			{
				if (downsamplingFactor == 1)
				{
					array2[i] = ComputeCalibratedValue(array[i], scalingFactorA, scalingFactorB);
					continue;
				}
				double[] array3 = new double[downsamplingFactor];
				Array.Copy(array, downsamplingFactor * i, array3, 0, downsamplingFactor);
				double num = array3.Sum() / (double) downsamplingFactor;
				array2[i] = ComputeCalibratedValue(num, scalingFactorA, scalingFactorB);
			}
			return array2;
		}

		/// <summary>
		/// With x = (raw / 1e-9)², the result is A·x / (A·B − x). For example, raw 2e-9, A 2 and B
		/// 3 give x 4 and a result of 8 / 2 = 4. The result is unbounded as x approaches A·B.
		/// </summary>
		internal static double ComputeCalibratedValue(double originalRip, double scalingFactorA, double scalingFactorB)
		{
			double num = Math.Pow(originalRip / inverseSquareRoot(), 2.0);
			return scalingFactorA * num / (scalingFactorA * scalingFactorB - num);
		}
	}
}
