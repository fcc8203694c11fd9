/*
 * Derives a calibrated abdomen signal by multiplying a calibration factor input by an abdomen
 * input through a ProductSession. OnSetSignals picks and registers both inputs, and CreateSession
 * receives their sessions in registration order.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;
using System;

internal sealed class RipAbdomenCalibratedSignal : MultipleInputSignal
{
	private ISignal abdomenSignal;
	private ISignal factorSignal;
	private SignalType signalType;
	private string label;

	public RipAbdomenCalibratedSignal()
	{
		signalType = SignalType.Parse(StringResolver.ResolveString(-848571452), StringResolver.ResolveString(-848571475));
		label = BraneRix.CommonStrings.Strings.AbdomenCal;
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

	public override string GetSignalID()
	{
		return new RipAbdomenCalibratedSignalPlugin().ID;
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
			factorSignal = signals[SignalTypes.K];

			// The two-part abdomen type is preferred, with a one-part type as fallback.
			abdomenSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848571499), StringResolver.ResolveString(-848571475))] ?? signals[SignalType.Parse(StringResolver.ResolveString(-848571519))];

			// Both inputs are required; if either is missing, nothing is registered.
			if (abdomenSignal == null || factorSignal == null)
			{
				return false;
			}

			if (factorSignal != null)
			{
				// The factor is added first, so it becomes sessions[0] and the abdomen becomes
				// sessions[1].
				base.Add(factorSignal);
			}

			if (abdomenSignal != null)
			{
				base.Add(abdomenSignal);
			}

			return true;
		}
		return false;
	}

	protected override ISession CreateSession(ISession[] sessions)
	{
		if (sessions.Length != 2)
		{
			return null;
		}

		return new ProductSession(sessions[0], sessions[1]);
	}
}
