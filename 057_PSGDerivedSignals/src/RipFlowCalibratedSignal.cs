/*
 * Derives a calibrated flow signal as the time derivative of the RIPSumCal input after it passes
 * through a display filter. OnSetSignals wraps and registers that input, and Initialize builds
 * sessions once at least one source exists. CreateSession turns the single session into a
 * DerivativeSession.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;
using System;

internal sealed class RipFlowCalibratedSignal : MultipleInputSignal
{
	private SignalType signalType;

	private string label;

	public RipFlowCalibratedSignal()
	{
		signalType = SignalTypes.RIPFlowCal;
		label = BraneRix.CommonStrings.Strings.CalibratedRIPFlow;
		base.SetSourceType(SourceType.Signal);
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

	public override string GetSignalID()
	{
		return new RipFlowCalibratedSignalPlugin().ID;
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
			ISignal sumSignal = signals[SignalTypes.RIPSumCal];
			if (sumSignal != null)
			{
				// The filter wrapper, not the raw sum, is registered, so the derivative is taken
				// of filtered samples.
				base.Add(new SignalDisplayFilter(sumSignal, double.NaN, 2, false, false, false, false));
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

		return new DerivativeSession(sessions[0]);
	}
}
