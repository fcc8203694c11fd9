namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Three gender values numbered 0 to 2, so the default value is Male.
    /// </summary>
    public enum GenderType
    {
        Male,
        Female,
        Unknown
    }
}
