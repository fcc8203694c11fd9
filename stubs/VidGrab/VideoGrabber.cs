// Stand-in for VidGrab's windowless VideoGrabber (namespace VidGrabNoForm): no video device or
// codec here, so AVIInfo reads nothing (false), AVIHeaderInfo gives "" and StartReencoding fails
// (false, with a trace line saying why). Only the members 035's VideoUtilities calls.
using System;
using System.Diagnostics;

namespace VidGrabNoForm
{
    public enum THeaderAttribute { hdrCreateTime }

    public enum TRecordingMethod { rmReindex }

    public class TOnSourceFileToDestFileStartedEventArgs : EventArgs { }

    public class TOnProgressEventArgs : EventArgs { }

    public class TOnSourceFileToDestFileCompletedEventArgs : EventArgs { }

    public class VideoGrabber : IDisposable
    {
        public string LicenseString { get; set; }
        public string Reencoding_SourceVideoClip { get; set; }
        public string Reencoding_NewVideoClip { get; set; }
        public bool Reencoding_WMVOutput { get; set; }
        public TRecordingMethod Reencoding_Method { get; set; }
        public long Reencoding_StartFrame { get; set; }
        public long Reencoding_StopFrame { get; set; }
        public long Reencoding_StartTime { get; set; }
        public long Reencoding_StopTime { get; set; }
        public bool Reencoding_IncludeAudioStream { get; set; }
        public bool Reencoding_IncludeVideoStream { get; set; }
        public bool Reencoding_UseAudioCompressor { get; set; }
        public bool Reencoding_UseVideoCompressor { get; set; }
        public bool Reencoding_UseFrameGrabber { get; set; }

        public event EventHandler<TOnSourceFileToDestFileStartedEventArgs> OnReencodingStarted;
        public event EventHandler<TOnProgressEventArgs> OnReencodingProgress;
        public event EventHandler<TOnSourceFileToDestFileCompletedEventArgs> OnReencodingCompleted;

        public void SetParentWindow(IntPtr handle) { }

        public bool StartReencoding()
        {
            Trace.TraceWarning("VidGrab stand-in: no video codec here, re-encoding of '{0}' not done", Reencoding_SourceVideoClip);
            return false;
        }

        public bool AVIInfo(string fileName, out long duration, out long frameCount, out int videoWidth, out int videoHeight,
            out double framesPerSecond, out int bitRate, out int audioChannels, out int audioSamplesPerSecond,
            out int audioBitsPerSample, out string videoCodec, out string audioCodec)
        {
            duration = frameCount = 0;
            videoWidth = videoHeight = bitRate = audioChannels = audioSamplesPerSecond = audioBitsPerSample = 0;
            framesPerSecond = 0;
            videoCodec = audioCodec = "";
            return false;
        }

        public string AVIHeaderInfo(string fileName, THeaderAttribute attribute) => "";

        public void Dispose() { }
    }
}
