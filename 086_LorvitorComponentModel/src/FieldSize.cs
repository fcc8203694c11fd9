namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Field sizes
    /// </summary>
    public enum FieldSize
    {
        /// <summary>
        /// Field display sizes.
        /// </summary>
        Small,
        Medium,
        Large
    }
}
