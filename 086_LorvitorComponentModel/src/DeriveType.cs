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
        PointByPoint, Integration, Filter, Analysis,
        PlugIn, DerivedSignal, DeriveYTime, MultipleInputSignal,
        // names the custom derived signals use, each one of the four kinds the derived-signal dialog lists (chosen)
        Standard = Filter, IntervalBased = PointByPoint, Frequency = Integration, Slow = Integration, PerEpoch = Integration,
        Energy = Analysis, EpochBased = Analysis, Power = Analysis, Spectrum = Analysis,
        DataAcquisition = Integration, Preprocessing = Filter,
        Band = 16, Ratio
    }
}
