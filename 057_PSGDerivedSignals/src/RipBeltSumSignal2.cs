/*
 * Derives a belt-sum signal by combining a thorax input and an abdomen input through a SumSession.
 * Each input has a preferred two-part type and a one-part fallback, and OnSetSignals registers the
 * thorax first. CreateSession then gets their sessions in that order and returns null unless
 * exactly two are present.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;
using System;

internal sealed class RipBeltSumSignal2 : MultipleInputSignal
{
	private ISignal abdomenSignal;

	private ISignal thoraxSignal;

	private SignalType signalType;

	private string label;

	public RipBeltSumSignal2()
	{
		signalType = SignalType.Parse(StringResolver.ResolveString(-848572240), StringResolver.ResolveString(-848571605));
		label = LocalizedStrings.LocalizedText24();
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
		return new RipBeltSumSignalPlugin().ID;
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
			thoraxSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848571499), StringResolver.ResolveString(-848571615))] ?? signals[SignalType.Parse(StringResolver.ResolveString(-848570391))];

			// The abdomen lookup uses the same types as RipAbdomenCalibratedSignal.
			abdomenSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848571499), StringResolver.ResolveString(-848571475))] ?? signals[SignalType.Parse(StringResolver.ResolveString(-848571519))];

			// If either input is missing, the signal stays unregistered and unavailable.
			if (abdomenSignal == null || thoraxSignal == null)
			{
				return false;
			}

			if (thoraxSignal != null)
			{
				base.Add(thoraxSignal);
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
		return new SumSession(sessions[0], sessions[1]);
	}
}
