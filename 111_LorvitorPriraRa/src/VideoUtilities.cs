using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.VideoUtilitiesFW
{
    /// <summary>
    /// Stand-in for the video helpers of Lorvitor.VideoUtilitiesFW. A
    /// part's duration is read through VidGrab (a stand-in that reads an AVI file's main header).
    /// </summary>
    public static partial class VideoUtilities
    {
        /// <summary>
        /// Rebuilds the video channels from the folder's Video.idx ("file name;start time" a line);
        /// nothing when it is missing. A line whose file, start time or video info is
        /// missing is skipped; a file named Video_CC_PPP goes to channel CC, any other to channel 0.
        /// </summary>
        public static void LoadVideoIndexFile(string path, IMediaChannels channels)
        {
            string indexFileName = Path.Combine(path, "Video.idx");
            if (!File.Exists(indexFileName))
                return;
            var videoChannels = new SortedList<int, IMediaChannel>();
            foreach (string line in File.ReadAllLines(indexFileName))
            {
                string[] lineParts = line.Split(';');
                string fileName = Path.Combine(path, lineParts[0]);
                if (lineParts.Length != 2 || !lineParts[1].IsCompactIso() || !File.Exists(fileName))
                    continue;
                var info = GetVideoInfo(fileName);
                // a part shorter than two seconds is re-indexed once and read again
                if (info != null && info.Duration < TimeSpan.FromSeconds(2))
                {
                    ReIndexVideoFile(fileName);
                    info = GetVideoInfo(fileName);
                }
                if (info == null)
                    continue;
                var match = Regex.Match(Path.GetFileNameWithoutExtension(fileName), @"video_(?<channel>\d{2})_\d{3}", RegexOptions.IgnoreCase);
                int channelNumber = match.Success ? int.Parse(match.Groups["channel"].Value) : 0;
                if (!videoChannels.ContainsKey(channelNumber))
                    videoChannels.Add(channelNumber, new MediaChannel(MediaType.Video, channelNumber));
                videoChannels[channelNumber].Parts.Add(new MediaPart(fileName, lineParts[1].CompactISOAsDateTime(), info.Duration, null));
            }
            foreach (IMediaChannel channel in videoChannels.Values)
                channels.Add(channel);
        }
    }
}
