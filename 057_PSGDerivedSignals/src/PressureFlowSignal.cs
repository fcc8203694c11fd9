/*
 * Derives a signal by high-pass filtering one raw input and passing it through a SoftClipSession.
 * OnSetSignals picks and wraps the input, and Initialize builds sessions from it. Units mirror the
 * filtered input, so they are only available after a successful OnSetSignals.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;

internal sealed class PressureFlowSignal : MultipleInputSignal
{
	private ISignal filteredSignal;

	private SignalType signalType;

	private string label;

	public PressureFlowSignal()
	{
		signalType = SignalType.Parse(StringResolver.ResolveString(-848570692), StringResolver.ResolveString(-848570708));
		label = LocalizedStrings.LocalizedText08();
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
			return filteredSignal.Units;
		}
	}

	public override string GetSignalID()
	{
		return new PressureFlowSignalPlugin().ID;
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
			// If the signals already hold one of this signal's own type, nothing is derived and
			// false is returned.
			ISignal existing = signals[SignalType.Parse(StringResolver.ResolveString(-848570692), StringResolver.ResolveString(-848570708))];

			if (existing == null)
			{
				ISignal rawSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848571249), StringResolver.ResolveString(-848570708))];

				// The raw input must share the second type part and carry a specific name; any
				// other signal is ignored.
				if (rawSignal != null && rawSignal.Name == StringResolver.ResolveString(-848571269))
				{
					// The Bessel high-pass filter (parameter 3) is what gets registered, so the
					// session later receives filtered samples rather than raw ones.
					filteredSignal = new WritableSignalFilter(rawSignal, WritableSignalFilter.FilterType.HighPassBESSEL, 3);
					base.Add(filteredSignal);

					return filteredSignal != null;
				}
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

		return new SoftClipSession(sessions[0]);
	}
}
