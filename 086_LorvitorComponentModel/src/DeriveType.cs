namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Values start at 1, so 0 is not a valid member.
    /// </summary>
    public enum DeriveType
    {
        Raw = 1,
        Epoch = 2,
        Epoch3D = 3,
        Event = 4,
        Custom = 5,
        PointByPoint, Integration, Filter, Analysis, // names 156's CustomDerivedSignalBridge uses (its default derive types)
        PlugIn, DerivedSignal, DeriveYTime, MultipleInputSignal, // names 123's standard derived signals use
        // names 043's custom derived signals use, each one of the four kinds 156's derived-signal dialog lists (chosen)
        Standard = Filter, IntervalBased = PointByPoint, Frequency = Integration, Slow = Integration, PerEpoch = Integration,
        Energy = Analysis, EpochBased = Analysis, Power = Analysis, Spectrum = Analysis,
        DataAcquisition = Integration, Preprocessing = Filter, // names 041's signals use (the same choice)
        Band = 16, Ratio // names 047's SignalGridWizard offers (band and ratio signals)
    }
}
