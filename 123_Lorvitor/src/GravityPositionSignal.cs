/*
 * Derives a position signal, in degrees, from two acceleration channels. OnSetSignals resolves an
 * X and a Y accelerometer signal, each through three type lookups tried in turn, and adds both as
 * sources, X first. CreateSession passes the two source sessions to a PhaseAngleSession. Setup
 * fails unless both axes resolve, and the constructor runs OnInitialize to set the metadata.
 */
using System;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.CommonStrings;

internal sealed class GravityPositionSignal : CachedFileMultipleInputSignal
{
    #region Fields

    // NOTE: these signals are only temporary, they are set only at SetSignals!
    private ISignal _accXSignal;
    private ISignal _accYSignal;

    #endregion

    #region Constructor

    public GravityPositionSignal()
    {
        OnInitialize();
    }

    #endregion

    #region Methods

    public override string GetSignalID()
    {
        return new GravityPositionSignalPlugin().ID;
    }

    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.DerivedSignal);

        Info.Type = SignalTypes.Position;
        Info.Label = Strings.PositionLabel;

        Info.Unit = Strings.AngleDegrees;
        Info.Scale = 1.0;

        // Scale ends as 1000 divided by PhysicalMaximum, read after Scale was reset to 1.0.
        Info.Scale = 1000.0 / Info.PhysicalMaximum;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals != null)
        {
            // Lookup order for each axis: the Acceleration_3 type with the axis label, then the
            // Acceleration type with the axis label, then the unlabeled Acceleration_2 type.
            _accXSignal = signals[SignalType.Parse(StandardTypes.Acceleration_3, StandardChannelLabels.AccelerationX)];

            if (_accXSignal == null)
            {
                _accXSignal = signals[SignalType.Parse(StandardTypes.Acceleration, StandardChannelLabels.AccelerationX)];

                if (_accXSignal == null)
                {
                    // The final lookup is identical for both axes, so when only Acceleration_2
                    // exists, X and Y resolve to the same signal and it is added twice.
                    _accXSignal = signals[SignalType.Parse(StandardTypes.Acceleration_2)];
                }

            }

            _accYSignal = signals[SignalType.Parse(StandardTypes.Acceleration_3, StandardChannelLabels.AccelerationY)];

            if (_accYSignal == null)
            {
                _accYSignal = signals[SignalType.Parse(StandardTypes.Acceleration, StandardChannelLabels.AccelerationY)];

                if (_accYSignal == null)
                {
                    _accYSignal = signals[SignalType.Parse(StandardTypes.Acceleration_2)];
                }
            }

            // Both axes must be found; returning false here leaves no source added.
            if (_accXSignal == null || _accYSignal == null)
            {
                return false;
            }

            if (_accXSignal != null)
            {
                Add(_accXSignal);
            }

            if (_accYSignal != null)
            {
                Add(_accYSignal);
            }

            return true;
        }

        return false;
    }

    protected override ISession CreateSession(ISession[] sources)
    {
        // Exactly two sources are required; any other count yields null and no session.
        if (sources.Length != 2)
        {
            return null;
        }

        return new PhaseAngleSession(sources[0], sources[1]);
    }

    #endregion
}
