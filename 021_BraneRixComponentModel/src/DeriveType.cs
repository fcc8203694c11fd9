namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Values start at 1, so a default of zero matches no member.
    /// </summary>
    public enum DeriveType
    {
        Raw = 1,
        Epoch = 2,
        Epoch3D = 3,
        Event = 4,
        Custom = 5,
        ScoringSubset, StatisticalCalculation, ConsensusScoring, ManualScoring, // names 156's DerivedSignalBridge uses (its default derive types)
        Grid // name 156's SignalGridWizard uses (the signal grid derivation)
    }
}
