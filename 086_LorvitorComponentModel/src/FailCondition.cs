namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Determins the condition the finalizing stage must adhere to in order for the epoch to finalize as failed
    /// </summary>
    public enum FailCondition
    {
        /// <summary>
        /// Just a single phase must fail for the epoch to finalize as failed
        /// </summary>
        SinglePhaseFails,

        /// <summary>
        /// All phases must fail for the epoch to finalize as failed
        /// </summary>
        AllPhasesFail,
        FailOnEmptyScoringResults
    }
}
