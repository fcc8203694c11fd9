using System.Drawing;

namespace NPlot
{
	/// <summary>
	/// Provides a brush for filling a given rectangle.
	/// </summary>
	public interface IRectangleBrush
	{
		/// <summary>
		/// Gets a brush for the given rectangle.
		/// </summary>
		/// <param name="rectangle">The rectangle to fill.</param>
		Brush Get( Rectangle rectangle );
	}
}
