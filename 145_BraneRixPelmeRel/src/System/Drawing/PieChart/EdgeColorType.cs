namespace System.Drawing.PieChart
{
	/// <summary>
	/// Describes the kind of edge colors that can be used.
	/// </summary>
	public enum EdgeColorType
	{
		/// <summary>
		/// The element will be drawn without any edge
		/// </summary>
		NoEdge,
		
		/// <summary>
		/// Element edges will be drawn using the system color
		/// (a color from the current color scheme defined as user preference)
		/// </summary>
		SystemColor,

		/// <summary>
		/// The edge color will be the same as the surface color
		/// </summary>
		SurfaceColor,
		
		/// <summary>
		/// The edge color will be slightly darker than the surface color
		/// </summary>
		DarkerThanSurface,
		
		/// <summary>
		/// The edge color will be significantly darker than the surface color
		/// </summary>
		DarkerDarkerThanSurface,
		
		/// <summary>
		/// The edge color will be slightly lighter than the surface color
		/// </summary>
		LighterThanSurface,
		
		/// <summary>
		/// The edge color will be significantly lighter than the surface color
		/// </summary>
		LighterLighterThanSurface,
		
		/// <summary>
		/// The edge color will be the opposite of the surface color
		/// </summary>
		Contrast,
		
		/// <summary>
		/// The edge color will be the opposite of the surface color. Hue and saturation
		/// remain unchanged, while lightness is either increased or decreased, depending 
		/// on the surface color.
		/// </summary>
		EnhancedContrast,
		
		/// <summary>
		/// Both the hue and the the lightness are opposite of the surface color.
		/// Saturation is either increased or decreased, depending on the surface color.
		/// </summary>
		FullContrast
	}
}
