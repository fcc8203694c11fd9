/*
 * A video display for one media channel, live or played back, with status, camera offset, audio,
 * flip, mirror and zoom settings, recording control, sync time, and events for initialisation,
 * errors, mouse clicks and visibility.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IVideoRenderer
    {
        object Source { get; }
        IMediaChannel Channel { get; }
        VideoStatus Status { get; set; }
        TimeSpan CameraOffset { get; set; }

        bool Selected { get; set; }
        double AudioVolume { get; set; }
        bool MuteAudio { get; set; }
        /// <summary>
        /// Mode is a RenderingMode: None while waiting for a file, RealTime for file playback,
        /// Online for live video.
        /// </summary>
        RenderingMode Mode { get; set; }
        bool Flip { get; set; }
        bool Mirror { get; set; }
        double Zoom { get; set; }
        int ZoomXCenter { get; set; }
        int ZoomYCenter { get; set; }
        bool Visible { get; set; }

        void StartRecording();
        void StopRecording();
        void SetSyncTime(DateTime syncTime);

        void Refresh();

        event EventHandler<VideoRendererEventArgs> InitializeVideo;
        event EventHandler<VideoErrorEventArgs> VideoError;
        event EventHandler OnVideoMouseDown;
        event EventHandler OnVideoVisibleChanged;
    }
}
