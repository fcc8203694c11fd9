namespace BraneRix.UI.Core
{
    /// <summary>
    /// Defines the orientation of a slider
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Vertical (meaning up-and-down)
        /// </summary>
        Vertical,
        /// <summary>
        /// Horizontal (meaning left-to-right)
        /// </summary>
        Horizontal
    }
}
