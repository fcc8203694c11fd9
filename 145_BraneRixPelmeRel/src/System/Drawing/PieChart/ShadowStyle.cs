namespace System.Drawing.PieChart
{
	/// <summary>
	/// Describes a shadow style used for rendering elements.
	/// </summary>
	public enum ShadowStyle
	{
		/// <summary>
		/// First member, so it is the enum's default value.
		/// </summary>
		NoShadow,
		UniformShadow,
		GradualShadow
	}
}
