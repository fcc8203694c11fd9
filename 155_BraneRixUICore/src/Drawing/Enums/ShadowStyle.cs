#region Using


#endregion

namespace BraneRix.UI.Core.Drawing.Enums
{
    /// <summary>
    /// Shows available shadow types
    /// </summary>
    public enum ShadowStyle
    {
        /// <summary>
        /// No shadow style
        /// </summary>
		NoShadow,
        /// <summary>
        /// Uniform shadow style
        /// </summary>
		UniformShadow,
        /// <summary>
        /// Gradual shadow style
        /// </summary>
		GradualShadow
    }
}
