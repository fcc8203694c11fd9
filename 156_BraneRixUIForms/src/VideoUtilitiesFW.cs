// Written from its callers: the members of Lorvitor.VideoUtilitiesFW.VideoUtilities that the video import and the
// online renderer call, as BraneRix.DEBUG.VideoUtilities over the Lorvitor types: reading a file's video info and
// re-indexing go through VidGrab (a stand-in here: no codec, so no info is read); the index file and the part file
// names are written as it writes them.
using System.IO;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using VideoInfo = BraneRix.DEBUG.VideoInfo;

namespace Lorvitor.VideoUtilitiesFW
{
    public static partial class VideoUtilities
    {
        private static readonly object VideoIndexSyncObject = new object();

        public static VideoInfo GetVideoInfo(string filename) => BraneRix.DEBUG.VideoUtilities.GetVideoInfo(filename);

        public static void ReIndexVideoFile(string fileName) => BraneRix.DEBUG.VideoUtilities.ReIndexVideoFile(fileName);

        /// <summary>The part number is the channel's current part count: channel 1 with 3 parts gives Video_01_003.wmv.</summary>
        public static string GetVideoFileName(string path, IMediaChannel channel)
        {
            return Path.Combine(path, string.Format(@"Video_{0:D2}_{1:D3}.wmv", channel.ChannelNumber, channel.Parts.Count));
        }

        /// <summary>
        /// the online renderer: the part being recorded into fileName from startTime (it grows with the clock) is added to
        /// the channel, and the index rewritten so that it lists the file being recorded.
        /// </summary>
        public static IMediaPart CreateAndAddNewOnlineMediaPart(string fileName, IRecording recording, IMediaChannel channel, System.DateTime startTime)
        {
            var part = new MediaRealtimePart(fileName, startTime);
            channel.Parts.Add(part);
            UpdateVideoIndexFile(recording);
            return part;
        }

        /// <summary>
        /// Rewrites Video.idx from scratch, one "file name;start time" line per part, channel by channel. A null recording or a
        /// write error gives false.
        /// </summary>
        public static bool UpdateVideoIndexFile(IRecording recording)
        {
            if (recording == null)
                return false;
            lock (VideoIndexSyncObject)
            {
                StringBuilder text = new StringBuilder();
                foreach (IMediaChannel channel in recording.MediaChannels)
                    foreach (IMediaPart part in channel.Parts)
                        text.AppendLine(string.Format("{0};{1}", Path.GetFileName(part.Path), part.StartTime.ToCompactISOString(true)));
                try
                {
                    File.WriteAllText(Path.Combine(recording.Storage.Directory, "Video.idx"), text.ToString());
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
