/*
 * Kinds of derived signal, as reported by IDerivedSignalPlugin.DerivedType.
 */
namespace BraneRix.ComponentModel
{
    public enum DeriveType
    {
        Raw = 1,
        Epoch = 2,
        Epoch3D = 3,
        Event = 4,
        Custom = 5,
        /// <summary>
        /// Unassigned members continue from Custom, so ScoringSubset is 6, ManualScoring 9 and Grid
        /// 10.
        /// </summary>
        ScoringSubset, StatisticalCalculation, ConsensusScoring, ManualScoring,
        Grid
    }
}
