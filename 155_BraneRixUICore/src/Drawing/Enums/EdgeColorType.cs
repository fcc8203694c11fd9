namespace BraneRix.UI.Core.Drawing.Enums
{
    /// <summary>
    /// Used to show types of edge style colors
    /// </summary>
    public enum EdgeColorType
    {
        /// <summary>
        /// No edge color 
        /// </summary>
		NoEdge,

        /// <summary>
        /// System color edge type.
        /// </summary>
		SystemColor,

        /// <summary>
        /// Surface color edge type.
        /// </summary>
		SurfaceColor,

        /// <summary>
        /// Darker than surface color edge type.
        /// </summary>
		DarkerThanSurface,

        /// <summary>
        /// Darker darker than surface color edge type.
        /// </summary>
		DarkerDarkerThanSurface,

        /// <summary>
        /// Lighter than surface color edge type.
        /// </summary>
        LighterThanSurface,

        /// <summary>
        /// Lighter lighter than surface color edge type.
        /// </summary>
        LighterLighterThanSurface,

        /// <summary>
        /// Contrast color
        /// </summary>
        Contrast,

        /// <summary>
        /// Enhanced contrast type
        /// </summary>
        EnhancedContrast,

        /// <summary>
        /// Full contrast type
        /// </summary>
        FullContrast
    }
}
