using System.Drawing;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
	/// <summary>
	/// Draws a time axis's grid and tick labels for callers that hold it as ITimeAxis (written here:
	/// it stood in no part; the drawing itself is the axis's own DrawGrid/DrawTicks).
	/// </summary>
	public static class TimeAxisRenderer
	{
		/// <summary>Vertical light-gray lines at the majors of the visible window.</summary>
		public static void DrawGrid(ITimeAxis axis, Graphics canvas, Rectangle bounds)
		{
			axis.DrawGrid(canvas, bounds, Color.LightGray);
		}

		/// <summary>Tick marks and time labels under bounds.</summary>
		public static void DrawTicks(ITimeAxis axis, Graphics canvas, Rectangle bounds, Font font, Color backColor, bool slant, bool isPrinting)
		{
			axis.DrawTicks(canvas, bounds, font, backColor, slant, isPrinting);
		}
	}
}
