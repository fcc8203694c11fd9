namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Two failure rules, numbered 0 and 1 in the order declared.
    /// </summary>
    public enum FailCondition
    {
        SinglePhaseFails,
        AllPhasesFail
    }
}
