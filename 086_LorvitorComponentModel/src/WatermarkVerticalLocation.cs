/*
 * Vertical placement of a watermark: top, center or bottom.
 */
namespace Lorvitor.ComponentModel
{
 	public enum WatermarkVerticalLocation
	{
		Top,
		Center,
		Bottom
	}
}
