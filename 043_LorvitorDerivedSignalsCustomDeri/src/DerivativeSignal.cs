/*
 * Produces the first derivative of a single source signal as a finite difference. The session
 * reads one extra source sample and scales each difference between neighbouring samples by the
 * sampling rate. It also shifts its start and stop times by half a sample, so each value sits
 * between the two samples it came from. The signal checks the source count, builds the label and
 * unit, and hands out that session.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;

using System;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	internal class DerivativeSession : CustomDerivedSession
	{
		private readonly double _samplinInterval;

		public DerivativeSession(ISession sourceSession)
			: base(sourceSession)
		{
			// Half of one sampling period; at 10 Hz this is 0.05 s.
			_samplinInterval = 0.5 / SourceSession.SamplingRate;
		}

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			// Reading one extra sample yields length differences; a source read of [1, 3] at 10 Hz
			// gives (3 - 1) * 10 = 20. An empty read is returned unchanged.
			var sourceSamples = SourceSession.ReadSamples(index, length + 1, options);
			if(sourceSamples.Length > 0)
			{
				var dest = new double[sourceSamples.Length - 1];
				for(var i = 0; i < sourceSamples.Length - 1; i++)
					dest[i] = (sourceSamples[i + 1] - sourceSamples[i]) * SourceSession.SamplingRate;

				return dest;
			}
			return sourceSamples;
		}

		public override DateTime StartTime => base.StartTime.AddSeconds(_samplinInterval);

		public override DateTime StopTime => base.StopTime.AddSeconds(_samplinInterval);
	}

	public class DerivativeSignal : CustomDerivedSignal
	{
		public const string SignalType = "BraneRix.DerivativeSignal";
		protected override void OnInitialize()
		{
			// Zero sources throw here as well as two or more.
			if(Sources.Length != 1)
				throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);

			Info.Label = string.Format("{0} ({1})", Sources[0].Info.Label, Strings.Derivative);
			Info.Unit = Info.Unit + Strings.PerSecond;
			SetSourceType(SourceType.Normal);
		}

		protected override ISession OnCreateSession(ISession session)
		{
			return new DerivativeSession(session);
		}

		protected override void PopulateProperties(PropertyBag properties)
		{
		}

		protected override void ApplyProperties(PropertyBag properties)
		{
		}

		public override string GetSignalID()
		{
			return new DerivativeSignalPlugin().ID;
		}
	}
}
