// Stand-in for the player, preview and recording side of VidGrab's form control VideoGrabber (namespace VidGrab),
// as far as the renderers call it. No camera, codec or video device is here: the player "opens" an existing
// file at the asked position (PlayerTimePosition holds it, OnPlayerOpened is raised) and shows no frames;
// preview and recording find no video device (they answer false and raise OnNoVideoDevices).
using System;
using System.IO;
using System.Windows.Forms;

namespace VidGrab
{
    public enum TPlayerState { psStopped, psPaused, psPlaying }
    public enum TCurrentState { cs_Down, cs_Preview, cs_Recording }
    public enum TLogType { ltInfo, ltPlayerReachingEOF }
    public enum THeaderAttribute { ha_Author }
    public enum TVideoAlignment { oa_Center }

    public class TOnLogEventArgs : EventArgs
    {
        public TLogType logType;
        public string severity = "";
        public string infoMsg = "";
    }

    public class TOnPlayerStateChangedEventArgs : EventArgs
    {
        public TPlayerState oldPlayerState;
        public TPlayerState newPlayerState;
    }

    public class TOnVideoMouseMoveEventArgs : EventArgs { public int x, y; }
    public class TOnVideoMouseUpDownEventArgs : EventArgs { public int x, y; }
    public class TOnMultipurposeEncoderNotificationEventArgs : EventArgs { public int multipurposeEncoderInstance; }
    public class TOnAuthenticationNeededEventArgs : EventArgs { }
    public class TOnClientConnectionEventArgs : EventArgs { }
    public class TOnRecordingCompletedEventArgs : EventArgs { }
    public class TOnFileNotificationEventArgs : EventArgs { }

    public partial class VideoGrabber
    {
        public event EventHandler<TOnLogEventArgs> OnLog;
        public event EventHandler OnPlayerOpened;
        public event EventHandler<TOnPlayerStateChangedEventArgs> OnPlayerStateChanged;
        public event EventHandler OnPlayerEndOfStream;
        public event EventHandler<TOnVideoMouseMoveEventArgs> OnMouseMove;
        public event EventHandler<TOnVideoMouseUpDownEventArgs> OnMouseDown;
        public event EventHandler<TOnVideoMouseUpDownEventArgs> OnMouseUp;
        public event EventHandler<TOnAuthenticationNeededEventArgs> OnAuthenticationNeeded;
        public event EventHandler<TOnClientConnectionEventArgs> OnClientConnection;
        public event EventHandler<TOnMultipurposeEncoderNotificationEventArgs> OnMultipurposeEncoderError;
        public event EventHandler<TOnRecordingCompletedEventArgs> OnRecordingCompleted;
        public event EventHandler<TOnFileNotificationEventArgs> OnRecordingStarted;
        public event EventHandler OnDeviceLost, OnDeviceReconnected, OnDeviceReconnecting, OnInactive, OnLastCommandCompleted,
            OnNoVideoDevices, OnPreviewStarted, OnRecordingPaused, OnRecordingReadyToStart, OnReinitializing, OnVideoDeviceSelected;

        public TPlayerState PlayerState { get; private set; }
        /// <summary>
        /// CurrentState is fixed at cs_Down in this stub, whereas VideoGrabber reports cs_Preview
        /// or cs_Recording while a preview or recording runs.
        /// </summary>
        public TCurrentState CurrentState => TCurrentState.cs_Down;
        public bool OpenURLAsync { get; set; }
        public int TextOverlay_FontSize { get; set; }
        public TVideoAlignment TextOverlay_VideoAlignment { get; set; }
        public new BorderStyle BorderStyle { get; set; }
        /// <summary>
        /// VideoWidth and VideoHeight are fixed at 0 here because no frames are decoded, whereas
        /// VideoGrabber gives the dimensions of the open video.
        /// </summary>
        public int VideoWidth => 0;
        public int VideoHeight => 0;

        /// <summary>
        /// Opens PlayerFileName at the start position (paused or playing); false, with an error log, when the file is missing.
        /// </summary>
        public bool OpenPlayerAtTimePositions(long startPosition, long stopPosition, bool async, bool pausedAfterOpening)
        {
            if (string.IsNullOrEmpty(PlayerFileName) || !File.Exists(PlayerFileName))
            {
                OnLog?.Invoke(this, new TOnLogEventArgs { severity = "ERROR", infoMsg = "file not found: " + PlayerFileName });
                return false;
            }
            PlayerTimePosition = startPosition;
            SetPlayerState(pausedAfterOpening ? TPlayerState.psPaused : TPlayerState.psPlaying);
            OnPlayerOpened?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public bool RunPlayer() => SetPlayerState(TPlayerState.psPlaying);
        public bool PausePlayer() => SetPlayerState(TPlayerState.psPaused);
        /// <summary>
        /// PlayerFrameStep always answers false and leaves the position unchanged, whereas
        /// VideoGrabber steps a paused player by the given number of frames.
        /// </summary>
        public bool PlayerFrameStep(int frames) => false;

        private bool SetPlayerState(TPlayerState state)
        {
            if (string.IsNullOrEmpty(PlayerFileName))
                return false;
            var old = PlayerState;
            PlayerState = state;
            if (old != state)
                OnPlayerStateChanged?.Invoke(this, new TOnPlayerStateChangedEventArgs { oldPlayerState = old, newPlayerState = state });
            return true;
        }

        public bool StartPreview() => NoVideoDevice();
        public bool StartRecording() => NoVideoDevice();
        public bool StopRecording() => false;
        public bool StopPreview() => false;
        public bool PauseRecording() => false;
        public bool ResumeRecording() => false;
        public void Stop() { }

        private bool NoVideoDevice()
        {
            OnNoVideoDevices?.Invoke(this, EventArgs.Empty);
            return false;
        }

        public void SetLocation(int left, int top, int width, int height) => SetBounds(left, top, width, height);
        /// <summary>
        /// SetBackgroundColor does nothing in this stub, whereas VideoGrabber paints the video
        /// area's background in the given colour.
        /// </summary>
        public void SetBackgroundColor(int color) { }
        public void SetHeaderAttribute(THeaderAttribute attribute, string value) { }
    }
}
