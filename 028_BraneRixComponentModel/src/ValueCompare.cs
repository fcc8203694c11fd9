namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Enumerator used to decide which statistics shall be included in the value comparing tests.
    /// </summary>
    public enum ValueCompare
    {
        /// <summary>
        /// Which statistic a value comparison uses; the values follow declaration order.
        /// </summary>
        Min,
        Max,
        Average,
        PeakToPeak
    }
}
