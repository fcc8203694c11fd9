using System.Drawing;

namespace NPlot
{
	/// <summary>
	/// Defines a gradient that maps a proportion to a color.
	/// </summary>
	public interface IGradient
	{
		/// <summary>
		/// Gets the color corresponding to the given proportion.
		/// </summary>
		/// <param name="prop">The proportion.</param>
		Color GetColor( double prop );
	}
}
