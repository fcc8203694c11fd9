using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Flags. AudioVideo is 3 (Audio 1 | Video 2), so test it with HasFlag or a mask rather than
	/// with equality.
	/// </summary>
	[Flags]
	public enum MediaType
	{
		/// <summary>
		/// The media source is an audio-only source, and can be resampled to a
		/// different sample rate as needed.
		/// </summary>
		Audio = 1,

		/// <summary>
		/// The media source is an video source, with a differing sample rate
		/// than audio.
		/// </summary>
		Video = 2,

		/// <summary>
		/// The media source is both audio and video in one file.
		/// </summary>
		AudioVideo = Audio | Video,

		/// <summary>
		/// The media source type is unknown to the system.
		/// </summary>
		Custom = 4
	}
}
