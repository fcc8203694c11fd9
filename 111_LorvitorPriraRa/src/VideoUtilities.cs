using Lorvitor.ComponentModel;

namespace Lorvitor.VideoUtilitiesFW
{
    /// <summary>
    /// Stand-in for the video helpers of Lorvitor.VideoUtilitiesFW, a library that is in no part
    /// (035's BraneRix.DEBUG.VideoUtilities is its old-API form). Its LoadVideoIndexFile reads
    /// Video.idx and adds a video part only when a video library (VidGrab, not to be had) reads the
    /// file's duration; without one no part can be read, so no video channel is added.
    /// </summary>
    public static partial class VideoUtilities
    {
        public static void LoadVideoIndexFile(string path, IMediaChannels channels)
        {
        }
    }
}
