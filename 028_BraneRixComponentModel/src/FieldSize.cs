namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Three size levels, Small, Medium and Large, numbered 0 to 2.
    /// </summary>
    public enum FieldSize
    {
        Small,
        Medium,
        Large
    }
}
