/*
 * Derives the thorax AC belt signal from the raw thorax belt. OnSetSignals binds the raw input,
 * and CreateSession wraps it in a RespiratorySession that downsamples by 8, high-pass filters, and
 * scales by 1080. The declared sampling rate is the source rate divided by 8, which matches that
 * session's output rate.
 */
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using System.Linq;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class ThoraxAcSignal : CachedFileMultipleInputSignal
	{
		public ThoraxAcSignal()
		{
			OnInitialize();
		}

		protected override bool OnInitialize()
		{
			SetSourceType(SourceType.Computed);
			base.Info.Type = SignalTypes.ThoraxBeltAC;
			base.Info.Label = Lorvitor.CommonStrings.Strings.Label_Thorax;
			base.Info.Format = DataFormat.Float32;
			base.Info.Unit = Lorvitor.CommonStrings.Strings.UnitVolt;
			if (base.Sources.Length != 1)
			{
				return false;
			}
			ISignal signal = base.Sources.First();
			base.Info.SamplingRate = signal.Info.SamplingRate / 8.0;
			return true;
		}

		protected override bool OnSetSignals(ISignals signals)
		{
			ISignal signal = (signals != null) ? signals[SignalTypes.ThoraxBeltRaw] : null;
			if (signal == null)
			{
				return false;
			}
			Add(signal);
			return true;
		}

		protected override ISession CreateSession(ISession[] sessions)
		{
			if (sessions.Length != 1)
			{
				return null;
			}
			double scalingFactor = 1080.0;
			// The positional arguments are a fast-to-slow switch value of 2E-07, a slow-to-fast
			// switch value of 0.002, a slow forgetting factor of 7 and a fast forgetting factor of
			// 3.
			return new RespiratorySession(sessions, 2E-07, 0.002, 7, 3, scalingFactor, 8);
		}

		public override string GetSignalID()
		{
			return new ThoraxAcSignalPlugin().ID;
		}
	}
}
