using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A video source with its renderer and its delay against recording time.
    /// </summary>
    public interface IVideoDevice
    {
        IVideoRenderer Renderer { get; set; }

        /// <summary>
        /// The video delay. Used whereever a media device is used. It is virtual, 
        /// the responsibility to add this is the implementer.
        /// If no clock is available, it will not be possible to determined the video delay of a video feed
        /// because there is no reference value.
        /// </summary>
        TimeSpan VideoDelay { get; }
    }
}
