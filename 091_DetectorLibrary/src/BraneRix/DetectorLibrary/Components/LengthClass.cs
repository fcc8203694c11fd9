namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// How BreathLocator classes a range by its peak-to-peak length: within the shortest and
    /// longest allowed counts, below the shortest, or above the longest.
    /// </summary>
    internal enum LengthClass
    {
        Valid,
        TooShort,
        TooLong
    }
}
