/*
 * Grows a RectangleF in place so it covers a given point, one axis at a time; a value already
 * inside the rectangle leaves it unchanged.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.TrendViews
{
	/// <summary>
	/// Helpers that grow a rectangle to include points.
	/// </summary>
	public struct GraphicsUtil
	{
		public static void IncludePoint( ref RectangleF rect, PointF pointToInclude )
		{
			IncludePointX( ref rect, pointToInclude.X );
			IncludePointY( ref rect, pointToInclude.Y );
		}
		public static void IncludePointX( ref RectangleF rect, float xToInclude )
		{
			if( xToInclude < rect.X )
			{
				// Width is taken from the old Right before X moves: X=10, Width=5 and x=4 give
				// Width 11 and X 4, so Right stays 15.
				rect.Width = rect.Right - xToInclude;
				rect.X = xToInclude;
			}
			else if( xToInclude > rect.Right )
			{
				rect.Width = xToInclude - rect.X;
			}
		}
		public static void IncludePointY( ref RectangleF rect, float yToInclude )
		{
			if( yToInclude < rect.Y )
			{
				rect.Height = rect.Bottom - yToInclude;
				rect.Y = yToInclude;
			}
			else if( yToInclude > rect.Bottom )
			{
				rect.Height = yToInclude - rect.Y;
			}
		}
	}
}
