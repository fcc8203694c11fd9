/*
 * Contains a derivative session and a TcCO2 conversion pair. DerivativeSession turns one input
 * into its rate of change per second. TcCO2PascalSignal accepts a TcCO2 input with specific units
 * and wraps its session in KpaToMmHgSession. That session scales each sample by 133.322368, the
 * pascals in one mmHg, and the physical range is scaled by the same factor.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;
using System;

internal sealed class DerivativeSession : MultipleInputSession
{
	private readonly ISession sourceSession;

	public DerivativeSession(ISession source) : base(new ISession[] { source })
	{
		sourceSession = source;
	}

	public override double[] ReadSamples(long start, long count, ReadOptions options)
	{
		// One extra sample is read so that count differences can be formed; fewer than two samples
		// give an empty result.
		double[] samples = sourceSession.ReadSamples(start, count + 1, options);

		if (samples.Length < 2)
		{
			return new double[0];
		}

		double[] result = new double[samples.Length - 1];

		for (int index = 0; index < samples.Length - 1; index++)
		{
			// This is a forward difference times this session's rate: samples 1 and 3 at 10 Hz
			// give 20 per second.
			result[index] = (samples[index + 1] - samples[index]) * SamplingRate;
		}

		return result;
	}
}

internal sealed class TcCO2PascalSignal : MultipleInputSignal
{
	private ISignal sourceSignal;

	private SignalType signalType;

	private string label;

	public TcCO2PascalSignal()
	{
		// These values are assigned through the properties, which store them in the backing
		// fields.
		Label = BraneRix.CommonStrings.Strings.TcCO2 + StringResolver.ResolveString(-848571981);

		Type = SignalTypes.TcCO2_Pascal;
	}

	public override bool Initialize()
	{
		if (base.Sources.Length < 1)
		{
			return false;
		}

		base.UpdateSessions();

		return OnInitialize();
	}

	public override SignalType Type
	{
		get
		{
			return signalType;
		}
		set
		{
			signalType = value;
		}
	}

	public override string Label
	{
		get
		{
			return label;
		}
		set
		{
			label = value;
		}
	}

	public override string Units
	{
		get
		{
			return StringResolver.ResolveString(-848571993);
		}
	}

	public override double PhysicalMaximum
	{
		get
		{
			// The maximum is scaled by the same factor as the samples, so a base maximum of 100
			// becomes 13332.2368.
			return base.PhysicalMaximum * 133.322368;
		}
	}

	public override double PhysicalMinimum
	{
		get
		{
			return base.PhysicalMinimum * 133.322368;
		}
	}

	public override string GetSignalID()
	{
		return new TcCO2PascalSignalPlugin().ID;
	}

	protected override bool OnInitialize()
	{
		base.SetSourceType(SourceType.Signal);
		return true;
	}

	protected override bool OnSetSignals(ISignals signals)
	{
		if (signals != null)
		{
			ISignal tcCO2 = signals[SignalTypes.TcCO2];
			// Only a TcCO2 input whose units match a fixed string, ignoring case, is accepted.
			if (tcCO2 != null && string.Equals(tcCO2.Units, StringResolver.ResolveString(-848572002), StringComparison.OrdinalIgnoreCase))
			{
				sourceSignal = tcCO2;
				base.Add(tcCO2);

				return true;
			}
		}

		return false;
	}

	protected override ISession CreateSession(ISession[] sessions)
	{
		if (sessions.Length != 1)
		{
			return null;
		}

		return new KpaToMmHgSession(sessions[0]);
	}
}

internal sealed class KpaToMmHgSession : MultipleInputSession
{
	private readonly ISession sourceSession;

	public KpaToMmHgSession(ISession source) : base(new ISession[] { source })
	{
		sourceSession = source;
	}

	public override double[] ReadSamples(long start, long count, ReadOptions options)
	{
		double[] samples = sourceSession.ReadSamples(start, count, options);

		for (int index = 0; index < samples.Length; index++)
		{
			samples[index] = samples[index] * 133.322368;
		}

		return samples;
	}
}
