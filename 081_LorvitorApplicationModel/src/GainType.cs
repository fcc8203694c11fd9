/*
 * Units a display gain can be expressed in, physical or pixels.
 */
namespace Lorvitor.ApplicationModel
{
	public enum GainType
	{
		cm,
		mm,
		inch,
		pixels
	}
}
