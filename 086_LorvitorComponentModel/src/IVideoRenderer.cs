using System;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// IVideoRenderers.Clear disposes a cached renderer only when nothing outside the cache
	/// references it, so any other holder must dispose its own renderer. Playback renderers come
	/// from CreatePlaybackRenderer, and IRecording.InitializeMedia configures their channels
	/// afterwards. Channel is nullable because it applies only to online streaming.
	/// </summary>
	public interface IVideoRenderer : IDisposable
	{
		/// <summary>
		/// Denotes the source of the video rendering.  Either an <see cref="ILorvitorDevice"/> or and <see cref="IRecording"/>.
		/// </summary>
		public object? Source { get; }
		/// <summary>
		/// The channel the video is streaming on (online only)
		/// </summary>
		public IMediaChannel? Channel { get; }
		/// <summary>
		/// Status is settable, unlike Mode. Mode changes only through SetRenderingModeAsync, and it
		/// can also switch by itself as playback crosses video block boundaries. Zoom 1 means no
		/// zoom. Flip and Mirror are independent booleans, so both can be true at once.
		/// </summary>
		VideoStatus Status { get; set; }

		/// <summary>
		/// The default offset of the camera as it compares to the PSG time.
		/// </summary>
		public TimeSpan CameraOffset { get; set; }
		/// <summary>
		/// Represents the original selection state of the video renderer.  This indicates to the video in the list in addition to the video in the UI Tile.
		/// </summary>
		public bool Selected { get; set; }
		/// <summary>
		/// Represents the volume of the audio feed.
		/// </summary>
		public double AudioVolume { get; set; }
		/// <summary>
		/// Represents whether the video is muted or not.
		/// </summary>
		public bool MuteAudio { get; set; }
		/// <summary>
		/// Represents the video rendering mode. 
		/// <para>
		/// <remarks>If the file blocks are split, and one of those files has non-contiguous video, the rendering mode will alternate between None, RealTime and Online as you cross the video boundaries. 
		/// If the file does not have any video blocks, the mode will be None.</remarks>
		/// </para>
		/// </summary>
		public RenderingMode Mode { get; }

		/// <summary>
		/// Changes the mode of rendering
		/// </summary>
		Task SetRenderingModeAsync(RenderingMode mode);
		
		/// <summary>
		/// Represents the video flipping state.  True = Flipped.
		/// </summary>
		bool Flip { get; set; }
		/// <summary>
		/// Represents the video mirroring state.  True =- Mirrored.
		/// </summary>
		bool Mirror { get; set; }
		/// <summary>
		/// Represents the amount the video is zoomed in or out.  1 = no zoom.
		/// </summary>
		double Zoom { get; set; }
		/// <summary>
		/// Represents the X center of the video as described by the width of the video = 1.
		/// </summary>
		int ZoomXCenter { get; set; }
		/// <summary>
		/// Represents the Y center of the video as described by the height of the video = 1.
		/// </summary>
		int ZoomYCenter { get; set; }
		/// <summary>
		/// Represents whether the video is visible.  Visually means whether the tile window for the video is visible.
		/// </summary>
		bool Visible { get; set; }

		/// <summary>
		/// Start a recording
		/// </summary>
		void StartRecording();

		/// <summary>
		/// Stop a recording
		/// </summary>
		void StopRecording();

		/// <summary>
		/// Asynchronously sets a the device's sync time to trigger a source change on the device web sockets
		/// </summary>
		/// <param name="syncTime"></param>
		Task SetSyncTimeAsync(DateTime syncTime);

		/// <summary>
		/// Refreghes the rectangular region in the video to which this color video portion belongs.
		/// </summary>
		void Refresh();

		/// <summary>
		///  Used when video is initiated on video context.  Should return the UI element that hosts the video.  Final solution should be a new IRenderer.Render() system for all media types (not just video).
		/// </summary>
		event EventHandler<VideoRendererEventArgs>? InitializeVideo;

		/// <summary>
		///  Used when video occurs on the context of a video renderer.  Allows for a graceful error exit instead of an exception throw.
		/// </summary>
		event EventHandler<VideoErrorEventArgs>? VideoError;

		/// <summary>
		/// A wrapper event that allows the renderer constructor to map a new event from an event args item.  Used when you cannot consume a derived event itself.
		/// </summary>
		event EventHandler? OnVideoMouseDown;
	}

	/// <summary>
	/// An interface that can be used to create video renderers for configuration of UIs
	/// </summary>
	public interface IVideoRenderers
	{
		/// <summary>
		/// Create a new renderer for the device and channel specified
		/// </summary>
		IVideoRenderer CreateOnlineRenderer(IDevice device, int channelNumber);

		/// <summary>
		/// Create a new renderer for playback of the recording
		/// After calling this you'll want to call <see cref="IRecording.InitializeMedia"/>
		/// to configure the video channels in the recording
		/// </summary>
		IVideoRenderer CreatePlaybackRenderer();

		/// <summary>
		/// Clears any cached renderers, disposing the renderers if there are no references
		/// to the renderers outside of the cache
		/// </summary>
		void Clear();
	}
}
