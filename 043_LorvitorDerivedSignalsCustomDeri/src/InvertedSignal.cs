/*
 * Presents a single source with every sample negated. The signal checks that there is exactly one
 * source, labels itself after that source, and creates the session that negates each read.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;

using System;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	public class InvertedSession : CustomDerivedSession
	{
		public InvertedSession(ISession sourceSession)
			: base(sourceSession)
		{
		}

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			// The array returned by the source is negated in place and returned as is; an empty
			// read stays empty.
			var dest = SourceSession.ReadSamples(index, length, options);
			for(var i = 0; i < dest.Length; i++)
				dest[i] = -dest[i];

			return dest;
		}
	}

	public class InvertedSignal : CustomDerivedSignal
	{
		protected override void OnInitialize()
		{
			// Zero sources throw here as well as two or more.
			if(Sources.Length != 1)
				throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);

			Info.Label = string.Format("{0} ({1})", Sources[0].Info.Label, Strings.InvertedLabel);
			SetSourceType(SourceType.Inverted);
		}

		protected override ISession OnCreateSession(ISession session)
		{
			return new InvertedSession(session);
		}

		protected override void PopulateProperties(PropertyBag properties)
		{
		}

		protected override void ApplyProperties(PropertyBag properties)
		{
		}

		public override string GetSignalID()
		{
			return "BraneRix.InvertedSignal";
		}
	}
}
