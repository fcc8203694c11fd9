/*
 * Carries what GetVideoInfo reads from a media file: duration, frame count, picture size, frame
 * rate, bit rate, audio format and codec names. StartTime stays DateTime.MinValue when the header
 * has no creation time or that time cannot be parsed.
 */
using System;

namespace BraneRix.DEBUG
{
    public class VideoInfo
    {
        public TimeSpan Duration { get; set; }
        public long FrameCount { get; set; }
        public int VideoWidth { get; set; }
        public int VideoHeight { get; set; }
        public double VideoFramesPerSecond { get; set; }
        public int VideoAverageBitRate { get; set; }
        public int AudioChannels { get; set; }
        public int AudioSamplesPerSecond { get; set; }
        public int AudioBitPerSample { get; set; }
        public string VideoCodec { get; set; }
        public string AudioCodec { get; set; }
        public DateTime StartTime { get; set; }
    }
}
