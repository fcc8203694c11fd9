/*
 * Derives a position signal from two axis inputs picked from the available signals, and hands
 * their sessions in a fixed order to a PhaseAngleSession. OnSetSignals resolves and registers the
 * inputs. CreateSession later receives their sessions in the order they were added. Units come
 * from a localized string, and the physical range is fixed at ±1000.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;
using System;

internal sealed class GravityPositionSignal : MultipleInputSignal
{
	private ISignal firstAxisSignal;

	private ISignal secondAxisSignal;

	private SignalType signalType;

	private string label;

	public GravityPositionSignal()
	{
		signalType = SignalTypes.Position;
		label = LocalizedStrings.LocalizedText16();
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
			return LocalizedStrings.LocalizedText03();
		}
	}

	public override string GetSignalID()
	{
		return new GravityPositionSignalPlugin().ID;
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
			// Each axis is looked up by up to three signal types in order of preference, stopping
			// at the first match. The first two are two-part types and the last is a one-part
			// fallback.
			firstAxisSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848570861), StringResolver.ResolveString(-848570879))];

			if (firstAxisSignal == null)
			{
				firstAxisSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848570375), StringResolver.ResolveString(-848570391))];

				if (firstAxisSignal == null)
				{
					firstAxisSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848570404))];
				}
			}

			secondAxisSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848570861), StringResolver.ResolveString(-848570420))];

			if (secondAxisSignal == null)
			{
				secondAxisSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848570428), StringResolver.ResolveString(-848570391))];

				if (secondAxisSignal == null)
				{
					secondAxisSignal = signals[SignalType.Parse(StringResolver.ResolveString(-848570444))];
				}
			}

			// Both axes are required. If either is missing, nothing is added and the derived
			// signal is unavailable.
			if (firstAxisSignal == null || secondAxisSignal == null)
			{
				return false;
			}

			if (firstAxisSignal != null)
			{
				// The first axis is added before the second, so it becomes sessions[0] in
				// CreateSession.
				base.Add(firstAxisSignal);
			}

			if (secondAxisSignal != null)
			{
				base.Add(secondAxisSignal);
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

		return new PhaseAngleSession(sessions[0], sessions[1]);
	}

	public override double PhysicalMaximum
	{
		get
		{
			return 1000;
		}
	}

	public override double PhysicalMinimum
	{
		get
		{
			return -1000;
		}
	}
}
