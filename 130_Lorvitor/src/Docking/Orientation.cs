/*
 * Two-valued direction; Vertical, declared first, is the default value.
 */
namespace Docking
{
	public enum Orientation
	{
		Vertical,
		Horizontal
	}
}
