/*
 * Builds a derived position signal labelled as elevation from the accelerometer X, Y and Z
 * channels. Each axis tries three naming schemes in turn, and all three axes must resolve. They
 * are added in X, Y, Z order, so CreateSession receives their sessions in that order and passes
 * them to ThirdSourceSession. The constructor sets the type, label and a scale of 5 divided by
 * PhysicalMaximum.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;

/// <summary>
/// Signal plugin for extracting the average body gravity
/// </summary>
internal sealed class GravityElevationSignal : CachedFileMultipleInputSignal
{
	ISignal _x;

	ISignal _y;

	ISignal _z;

	public GravityElevationSignal() => OnInitialize();

	public override string GetSignalID()
	{			
		return (new GravityElevationSignalPlugin() as DerivedSignalPlugin).ID;
	}

    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.OnlineSingleSource);

		Info.Type = SignalType.Parse("Derived", "Position");
		Info.Label = Strings.ElevationLabel;

		Info.Scale = 1.0;
		// Example: a PhysicalMaximum of 2.5 gives a scale of 2.
		Info.Scale = 5.0 / Info.PhysicalMaximum;

		return true;
    }

    protected override bool OnSetSignals(ISignals signals)
	{
		if (signals != null)
		{
			_x = signals[SignalType.Parse("Accel", "X")];
			if (_x == null)
			{
				_x = signals[SignalType.Parse("Accelerometer", "X")];
				if (_x == null)
				{
					_x = signals[SignalType.Parse("MotionSensor.X")];
				}
			}

			_y = signals[SignalType.Parse("Accel", "Y")];
			if (_y == null)
			{
				_y = signals[SignalType.Parse("Accelerometer", "Y")];
				if (_y == null)
				{
					_y = signals[SignalType.Parse("MotionSensor.Y")];
				}
			}


			_z = signals[SignalType.Parse("Accel", "Z")];
			if (_z == null)
			{
				_z = signals[SignalType.Parse("Accelerometer", "Z")];
				if (_z == null)
				{
					_z = signals[SignalType.Parse("MotionSensor.Z")];
				}
			}

			// A missing axis rejects the signal before any source is added.
			if (_x == null || _y == null || _z == null)
			{
				return false;
			}

			Add(_x);
			Add(_y);
			Add(_z);

			return true;
		}

		return false;
	}

	protected override ISession CreateSession(ISession[] sources)
	{
		// Any count other than exactly three sessions gives no session.
		if (sources.Length != 3)
		{
			return null;
		}
		return new ThirdSourceSession(sources[0], sources[1], sources[2]);
	}
}
