using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface implemented by IVideoRenderer plugins that can handle online video sessions.
    /// </summary>
    public interface IOnlineVideoRenderer : IVideoRenderer, IDisposable
    {
        /// <summary>
        /// Raised when the video stream actually starts playing.
        /// </summary>
        event EventHandler<VideoRendererEventArgs> VideoStarted;

        /// <summary>
        /// Raised all the time when a preview picture is available for recording preview.
        /// </summary>
        event EventHandler<VideoRendererEventArgs> VideoPreviewing;

    }
}
