using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// An interface that denotes a device as a video device (camera)
	/// </summary>
	public interface IVideoDevice
	{
		/// <summary>
		/// A renderer that can be used for displaying the device's video
		/// </summary>
		public IVideoRenderer Renderer { get; set; }

		/// <summary>
		/// The current video delay of the device
		/// </summary>
		public TimeSpan VideoDelay { get; }

		/// <summary>
		/// The profile that the video should be captured
		/// </summary>
		public MediaProfile VideoProfile { get; set; }
	}
}
