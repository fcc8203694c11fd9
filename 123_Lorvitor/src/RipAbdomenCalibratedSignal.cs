/*
 * Derives a calibrated abdomen channel as the sample-wise product of a K signal and a calibrated
 * thorax signal. OnSetSignals adds K first and thorax second. CreateSession passes the two source
 * sessions in that order to a ProductSession.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.CommonStrings;

internal sealed class RipAbdomenCalibratedSignal : MultipleInputSignal
{
    #region Constructor

    public RipAbdomenCalibratedSignal()
    {
        OnInitialize();
    }

    #endregion

    #region Methods

    public override string GetSignalID()
    {
        return new RipAbdomenCalibratedSignalPlugin().ID;
    }

    protected override bool OnInitialize()
    {
        this.SetSourceType(SourceType.DerivedSignal);

        // The output is typed as a Thorax-family channel carrying the Abdomen_Cal label.
        Info.Type = SignalType.Parse(StandardTypes.Thorax, StandardChannelLabels.Abdomen_Cal);
        Info.Label = Strings.AbdomenCal;
        Info.HideByDefault = true;

        return true;
    }

    ISignal _thoraxCalSignal;
    ISignal _KSignal;

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals != null)
        {
            _KSignal = signals[SignalTypes.K];
            // Thorax is looked up first as a Thorax-type channel labelled "THORAX CAL", then as
            // the ThoraxCal type.
            _thoraxCalSignal = signals[SignalType.Parse(StandardTypes.Thorax, "THORAX CAL")] ?? signals[SignalType.Parse(StandardTypes.ThoraxCal)];

            // Both inputs are required; if either is missing, no source is added.
            if (_thoraxCalSignal == null || _KSignal == null)
            {
                return false;
            }

            if (_KSignal != null)
            {
                Add(_KSignal);
            }

            if (_thoraxCalSignal != null)
            {
                Add(_thoraxCalSignal);
            }

            return true;
        }

        return false;
    }

    protected override ISession CreateSession(ISession[] sources)
    {
        // Exactly two sources are required; any other count yields null.
        if (sources.Length != 2)
        {
            return null;
        }

        return new ProductSession(sources[0], sources[1]);
    }

    #endregion
}
