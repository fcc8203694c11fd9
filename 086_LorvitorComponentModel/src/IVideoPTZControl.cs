/*
 * Pan-tilt-zoom camera control. SupportsPTZ reports whether the device offers it, and pan/tilt
 * directions are PanTiltOptions flags, so Up | Left moves diagonally.
 */
namespace Lorvitor.ComponentModel
{
	public interface IVideoPTZControl
	{
		bool SupportsPTZ { get; }

		void StartPanTilt(PanTiltOptions options);
		void StopPanTilt(PanTiltOptions options);
		void Zoom(double zoomFactor);
	}
}
