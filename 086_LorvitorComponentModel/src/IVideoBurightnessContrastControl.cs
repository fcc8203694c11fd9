/*
 * Brightness and contrast of a video source, both held as doubles.
 */
namespace Lorvitor.ComponentModel
{
	public interface IVideoBurightnessContrastControl
	{
		double Brightness { get; set; }
		double Contrast { get; set; }
	}
}
