namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines phase duration, used in filters.
    /// </summary>
    public enum PhaseDuration : int
    {
        /// <summary>Uses the current settings found on the filter tab for tiny phase duration.</summary>
        Tiny,
        /// <summary>Uses the current settings found on the filter tab for short phase duration.</summary>
        Short,
        /// <summary>Uses the current settings found on the filter tab for normal phase duration.</summary>
        Normal,
        /// <summary>Uses the current settings found on the filter tab for long phase duration.</summary>
        Long
    }
}
