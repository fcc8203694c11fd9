/*
 * Runs a video grabber on a VideoGrabberThread worker thread that starts at highest priority as
 * soon as it is constructed. After a five-second pause, the worker configures the grabber, lets
 * the renderer initialize its recording, and points the output file at the recording's directory.
 * Recording starts held and is resumed from the ready event, which also marks the renderer
 * initialized. A failed start is reported to the renderer as error -1.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using VidGrab;
using BraneRix.ComponentModel;

namespace BraneRix.VideoPlayer
{
    internal class OnlineVideoThread : VideoGrabberThread
    {
        private VideoRenderer _videoRenderer;
        private IMediaChannel _channel;

        public OnlineVideoThread(Control parentControl, VideoRenderer renderer, IMediaChannel channel)
            : base(parentControl)
        {
            // The fields are assigned before Thread.Start because the worker reads them.
            _channel = channel;
            _videoRenderer = renderer;
            Thread.Priority = ThreadPriority.Highest;
            Thread.Start();
        }

        protected override void VideoGrabberThreadFunc()
        {
            Thread.Sleep(5000);
            VideoGrabber.LicenseString = "<VIDEOGRABBER_APP_LICENSE>"; // This is the license code for the application
            VideoGrabber.LicenseString = "<VIDEOGRABBER_SDK_LICENSE>"; // The SDK license string. This allow the use of RTSP.
            VideoGrabber.Display_AspectRatio = TAspectRatio.ar_Box; // Keep the aspect ratio

            if (_videoRenderer != null)
            {
                _videoRenderer.InitializeVideoRecording(_channel);
                // Without a renderer, no recording file name is set on the grabber.
                VideoGrabber.RecordingFileName = DEBUG.VideoUtilities.GetVideoFileName(_videoRenderer.Recording.Location.Directory, _channel);
            }
            VideoGrabber.HoldRecording = true;    //Wait until ResumeRecording is called
            VideoGrabber.RecordingCanPause = true;
            VideoGrabber.OnRecordingReadyToStart += VideoGrabber_OnRecordingReadyToStart;
            if (!VideoGrabber.StartRecording())
            {
                _videoRenderer?.SetError(-1, "Failed to start video.");
            }
        }

        private void VideoGrabber_OnRecordingReadyToStart(object sender, EventArgs e)
        {
            // The held recording resumes as soon as the grabber is ready; there is no preview
            // check here.
            VideoGrabber.ResumeRecording();
            if (_videoRenderer != null)
                _videoRenderer.IsInitialized = true;
        }
    }
}
