/*
 * Integrates a single source epoch by epoch. The session sums each epoch's samples and multiplies
 * the sum by the sampling period, giving one value per epoch. The signal sets type, label, name
 * and unit before base initialization and creates that session.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	internal class IntegralSession : DerivedEpochSession
	{
		private readonly double _samplingInterval;

		public IntegralSession(ISession session, System.TimeSpan epochSize, bool hasInvalidValues)
			: base(session, epochSize, hasInvalidValues)
		{
			// Sampling period in seconds, fixed from the source rate at construction.
			_samplingInterval = 1.0/session.SamplingRate;
		}

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			var samples = new System.Collections.Generic.List<double>();

			for(var i = index; i < index + length; ++i)
			{
				var singleEpochSamples = ReadEpochSamples(i, options);
				// Empty epochs add nothing, so the result can be shorter than length and later
				// values move to lower positions.
				if(singleEpochSamples.Length == 0)
					continue;

				// Rectangle rule: 200 samples of 2.0 at 100 Hz give 400 * 0.01 = 4.
				samples.Add(BraneRix.SignalProcessing.Maths.Sum(new DoubleVector(singleEpochSamples)) * _samplingInterval);
			}

			var dest = new double[samples.Count];
			samples.CopyTo(dest);
			return dest;
		}
	}

	/// <summary>
	/// The integral signal.
	/// </summary>
	public class IntegralSignal : DerivedEpochSignal
	{
		/// <summary>
		/// Will be called from the data engine.
		/// </summary>
		/// <returns>
		/// Returns true on success.
		/// </returns>
		public override bool Initialize()
		{
			ValidateInputSource();

			CreateSignalType("Integral");
			CreateLabel(Strings.IntegralLabel);
			Info.Name = "Integral - Derived Signal";
			Info.Unit += Strings.InSecond;
			SetSourceType(SourceType.Derived);

			return base.Initialize();
		}

		protected override ISession InitializeSession(ISession session)
		{
			return new IntegralSession(session, EpochDuration, HasInvalidSamples);
		}

		#region ISignal Members

		public override string GetSignalID()
		{
			// Same string as IntegralSignalPlugin.ID.
			return "BraneRix.IntegralSignal";
		}
		#endregion
	}
}
