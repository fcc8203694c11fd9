namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Mode can be:
	/// <list type="bullet">
	/// <item>
	/// None 
	/// <description>Statis mode</description>
	/// </item>
	/// <item>
	/// RealTime 
	/// <description>
	/// Live flow of data. Constant sample rate. When video/audio render FPS doesn't match system frequency of periodic event firing 
	/// then BufferedMediaStream, VideoStream and AudioStream should be used to handle it
	/// </description>
	/// </item>
	/// <item>
	/// Online 
	/// <description>
	/// Network data with lost data flow options. Placeholders are generated for unavailable data based on time code.
	/// </description>.
	/// </item>
	/// </list>
	/// </summary>
	public enum RenderingMode
	{
		/// <summary>
		/// None is 0, the default. IVideoRenderer.Mode is None when a file has no video blocks.
		/// </summary>
		None,
		RealTime,
		Online,
		// the video pane and renderers name the modes so: Off (no rendering), a still frame sought to the time, playing,
		// the live camera
		Off,
		SeekFrames = None, Unknown = None,
		Realtime = RealTime, Recording = RealTime,
		Live = Online, Url = Online
	}
}
