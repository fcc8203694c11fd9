/*
 * Holds one video file's details: its parsed info, how its start time is chosen, its channel and
 * part numbers, and its audio samples. It has only settable properties and no behaviour of its
 * own.
 */
using System;
using System.IO;

namespace BraneRix.DEBUG
{
	public class VideoFileEntry
	{
        public enum VideoStartTimeOption
        {
            Automatic,
            FixedTime,
            Offset
        }

		public VideoInfo VideoInfo { get; set; }
		public FileInfo FileInfo { get; set; }
		public string Name { get; set; }
        public VideoStartTimeOption StartTimeOption { get; set; }
		public DateTime StartTime { get; set; }
		public int ChannelNumber { get; set; }
		public int PartNumber { get; set; }
		public double[] AudioSamples { get; set; }
	}
}
