/*
 * Holds the state of a video import. Each VideoFileEntry pairs a file with its VideoInfo and
 * carries a start time, how that start time was chosen, a part number and a channel number.
 * VideoImportBridge shares one list of these entries, the workspace and a Hash string between
 * wizard pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BraneRix.ComponentModel;

namespace BraneRix.DEBUG.Controls
{
    public class VideoFileEntry
    {
        public VideoFileEntry(FileInfo fileInfo, VideoInfo videoInfo)
        {
            FileInfo = fileInfo;
            VideoInfo = videoInfo;
            // DateTime.MinValue marks a start time that has not been assigned yet. The timestamp
            // page replaces it whenever it finds this value on the first entry.
            StartTime = DateTime.MinValue;
            StartTimeOption = VideoFileEntry.VideoStartTimeOption.Automatic;
            PartNumber = 0;
            ChannelNumber = 0;
        }

        public FileInfo FileInfo { get; private set; }
        public VideoInfo VideoInfo { get; private set; }
        public DateTime StartTime { get; set; }
        public VideoStartTimeOption StartTimeOption { get; set; }
        public Int32 PartNumber { get; set; }
        public Int32 ChannelNumber { get; set; }

        public enum VideoStartTimeOption
        {
            Automatic,
            FixedTime,
            Offset,
        }
    }

    public class VideoImportBridge
    {
        public VideoImportBridge(IWorkspace workspace)
        {
            Workspace = workspace;
        }

        List<VideoFileEntry> _entries = new List<VideoFileEntry>();
        public List<VideoFileEntry> FileEntries { get { return _entries; } }

        public IWorkspace Workspace { get; private set; }
        /// <summary>
        /// The timestamp page compares this value with the one it last saw. When they differ, it
        /// clears every entry's start time.
        /// </summary>
        public String Hash { get; set; }
    }
}
