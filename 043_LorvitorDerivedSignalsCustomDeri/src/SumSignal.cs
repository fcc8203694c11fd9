using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Produces one output sample per epoch: the sum of all source samples in that epoch.
	/// </summary>
	internal class SumSession : DerivedEpochSession
	{
		public SumSession(ISession session, System.TimeSpan epochSize, bool hasInvalidValues)
			: base(session, epochSize, hasInvalidValues)
		{ }

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			var samples = new System.Collections.Generic.List<double>();

			// Index and length count epochs, not source samples.
			for(var i = index; i < index + length; ++i)
			{
				var singleEpochSamples = ReadEpochSamples(i, options);
				// An empty epoch before the session's end is emitted as zero, so each value keeps
				// its epoch index; a read past the last epoch stays short.
				if(singleEpochSamples.Length == 0)
				{
					if(i < NumberOfSamples)
						samples.Add(0.0);
					continue;
				}

				samples.Add(BraneRix.SignalProcessing.Maths.Sum(new DoubleVector(singleEpochSamples)));
			}

			var dest = new double[samples.Count];
			samples.CopyTo(dest);
			return dest;
		}
	}

	/// <summary>
	/// The sum signal.
	/// </summary>
	public class SumSignal : DerivedEpochSignal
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

			CreateSignalType("Sum");
			CreateLabel(Strings.SumLabel);
			Info.Name = "Sum - Derived Signal";
			SetSourceType(SourceType.Derived);

			return base.Initialize();
		}

		/// <summary>
		/// Each session is built with the epoch duration and invalid-sample flag that are current
		/// when it is created.
		/// </summary>
		protected override ISession InitializeSession(ISession session)
		{
			return new SumSession(session, EpochDuration, HasInvalidSamples);
		}

		#region ISignal Members

		public override string GetSignalID()
		{
			return "BraneRix.SumSignal";
		}

		#endregion
	}
}
