using System.Drawing;

namespace NPlot
{
	/// <summary>
	/// Transforms world coordinates to physical coordinates.
	/// </summary>
	public interface ITransform2D
	{
		/// <summary>
		/// Transforms the given world point to a physical point.
		/// </summary>
		PointF Transform( double x, double y );

		/// <summary>
		/// Transforms the given world point to a physical point.
		/// </summary>
		PointF Transform( PointD worldPoint );
	}
}
