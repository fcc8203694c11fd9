/*
 * Builds a derived "Activity" signal from the accelerometer X and Y channels. Each channel is
 * looked up under three naming schemes. OnSetSignals adds X, then Y, as sources, and CreateSession
 * then feeds their sessions to a VectorMagnitudeSession in that order. The constructor runs
 * OnInitialize to set the type, label, unit and display scale.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;
using System;

/// <summary>
/// Signal plugin for extracting the average body gravity
/// </summary>
internal sealed class GravityActivitySignal : CachedFileMultipleInputSignal
{
	ISignal _x;

	ISignal _y;

	public GravityActivitySignal() => OnInitialize();

	public override string GetSignalID() {
        return (new GravityActivitySignalPlugin() as DerivedSignalPlugin).ID;
	}

	protected override bool OnSetSignals(ISignals signals) {
        if (signals != null) {
            _x = signals[SignalType.Parse("Accel", "X")] ??
                  signals[SignalType.Parse("Accelerometer", "X")] ??
                  signals[SignalType.Parse("MotionSensor.X")];

            _y = signals[SignalType.Parse("Accel", "Y")] ??
                 signals[SignalType.Parse("Accelerometer", "Y")] ??
                 signals[SignalType.Parse("MotionSensor.Y")];
            
            // Both axes are required, and a missing one rejects the signal before anything is
            // added.
            if (_x == null || _y == null) {
                return false;
            }
            
            if (_x != null) {
                Add(_x);
            }

            if (_y != null) {
                Add(_y);
            }

            return true;
        }
        
		return false;
	}

	protected override bool OnInitialize()
	{
		SetSourceType(SourceType.OnlineSingleSource);
        
		Info.Type = SignalType.Parse("Derived", "Activity");
		Info.Label = Strings.ActivityLabel;
		// Appends the per-second suffix to whatever unit Info already holds.
		Info.Unit = Info.Unit + Strings.PerSecond;

		Info.Scale = 1.0;
		// Scale becomes 10 divided by PhysicalMaximum after being reset to 1.0, e.g. a maximum of
		// 2 gives a scale of 5.
		Info.Scale = 10.0 / Info.PhysicalMaximum; // Scale to 0 - 10

        return true;
	}

    protected override ISession CreateSession(ISession[] sources) {
        // Zero sources, or more than two, give no session.
        if (sources.Length == 0 || sources.Length > 2) {
            return null;
        }
        if (sources.Length == 2) {
            return new VectorMagnitudeSession(sources[0], sources[1]);
        }
        // With a single source, the same session is passed as both inputs.
        return new VectorMagnitudeSession(sources[0], sources[0]);
    }
}
