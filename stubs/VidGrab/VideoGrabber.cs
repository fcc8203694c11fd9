// Stand-in for VidGrab's windowless VideoGrabber (namespace VidGrabNoForm): no video device or
// codec here, so AVIInfo reads only what needs no codec, the main header ('avih') of a RIFF AVI file
// (frame time, frame count, size; no audio, no codec names), and gives false for any other file;
// AVIHeaderInfo gives "" and StartReencoding fails (false, with a trace line saying why).
// Only the members VideoUtilities and MediaInfoLoader call.
using System;
using System.Diagnostics;
using System.IO;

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
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    // RIFF 'AVI ' LIST 'hdrl' 'avih' <size>: the main AVI header comes first in the file
                    var head = reader.ReadBytes(32);
                    if (head.Length < 32 || Tag(head, 0) != "RIFF" || Tag(head, 8) != "AVI " || Tag(head, 12) != "LIST"
                        || Tag(head, 20) != "hdrl" || Tag(head, 24) != "avih" || BitConverter.ToInt32(head, 28) < 40)
                    {
                        return false;
                    }

                    var microSecondsPerFrame = reader.ReadUInt32();
                    reader.ReadBytes(12);
                    frameCount = reader.ReadUInt32();
                    reader.ReadBytes(12);
                    videoWidth = reader.ReadInt32();
                    videoHeight = reader.ReadInt32();
                    if (microSecondsPerFrame == 0)
                    {
                        return false;
                    }

                    duration = frameCount * microSecondsPerFrame * 10L;
                    framesPerSecond = 1000000.0 / microSecondsPerFrame;
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
        }

        // the Garrezo media loader: the duration and frame count of the main header.
        public void AVIDuration(string fileName, ref long duration, ref long frameCount)
        {
            AVIInfo(fileName, out duration, out frameCount, out _, out _, out _, out _, out _, out _, out _, out _, out _);
        }

        private static string Tag(byte[] bytes, int offset) => System.Text.Encoding.ASCII.GetString(bytes, offset, 4);

        public string AVIHeaderInfo(string fileName, THeaderAttribute attribute) => "";

        public void Dispose() { }
    }
}
