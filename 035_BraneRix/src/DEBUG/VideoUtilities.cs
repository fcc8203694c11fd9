/*
 * Uses the VideoGrabber component to read media file properties, reindex a file and re-encode a
 * file to WMV, and keeps a text index of video parts for each recording. UpdateVideoIndexFile
 * writes one "file;start" line for each part of every channel into Video.idx in the recording's
 * directory. LoadVideoIndexFile reads those lines back, probes each listed file with GetVideoInfo
 * and groups the parts into video channels by the number in the file name.
 * CreateAndAddNewOnlineMediaPart names a part from the channel's part count, adds it and rewrites
 * the index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using VidGrabNoForm;
using BraneRix.ComponentModel;

namespace BraneRix.DEBUG
{
    public static class VideoUtilities
    {
        /// <summary>
        /// One static lock shared by every UpdateVideoIndexFile call in the process, so only one of
        /// them builds and writes Video.idx at a time.
        /// </summary>
        private static readonly object VideoIndexSyncObject = new object();

	    /// <summary>
	    /// Starts a re-encode of the file with "ASFINDEX" as the new clip name, waits a fixed two
	    /// seconds and then disposes the grabber. LoadVideoIndexFile calls it for files that report
	    /// less than two seconds and then reads their info again.
	    /// </summary>
	    public static void ReIndexVideoFile(string fileName)
	    {
            VidGrabNoForm.VideoGrabber videoGrab = new VidGrabNoForm.VideoGrabber();
            videoGrab.LicenseString = "YOUR-VIDEOGRABBER-LICENSE";
            videoGrab.Reencoding_SourceVideoClip = fileName;
            videoGrab.Reencoding_NewVideoClip = "ASFINDEX";
            videoGrab.StartReencoding();
            System.Threading.Thread.Sleep(2000);
            videoGrab.Dispose();
	    }

        /// <summary>
        /// AVIInfo fills every value through out parameters. When it reports failure the method
        /// returns null rather than a partly filled VideoInfo, and the grabber is disposed on every
        /// path.
        /// </summary>
        public static VideoInfo GetVideoInfo(string filename)
        {
            using (VidGrabNoForm.VideoGrabber videoGrab = new VidGrabNoForm.VideoGrabber())
            {
            videoGrab.LicenseString = "YOUR-VIDEOGRABBER-LICENSE";
            long lDuration;
            long lFrameCount;
            int videoVideoWidth;
            int videoVideoHeight;
            int videoBitRate;
            double videoFramesPerSecond;
            int videoAudioChannels;
            int videoAudioSamplesPerSecond;
            int videoAudioBitPerSample;
            string videoVideoCodec;
            string videoAudioCodec;
            DateTime videoStartTime = DateTime.MinValue;
            bool status = videoGrab.AVIInfo(filename, out lDuration, out lFrameCount, out videoVideoWidth, out videoVideoHeight, out videoFramesPerSecond, out videoBitRate, out videoAudioChannels, out videoAudioSamplesPerSecond, out videoAudioBitPerSample, out videoVideoCodec, out videoAudioCodec);
            if (status)
            {
                string HeaderInfo = videoGrab.AVIHeaderInfo(filename, VidGrabNoForm.THeaderAttribute.hdrCreateTime);
                if (!string.IsNullOrEmpty(HeaderInfo))
                {
                    // A parse exception is swallowed, which leaves StartTime at MinValue while the
                    // rest of the info is still returned.
                    try
                    {
                        videoStartTime = HeaderInfo.CompactISOAsDateTime();
                    }
                    catch
                    {
                    }
                }
                // FromTicks treats the grabber's duration as 100-nanosecond ticks, so 50,000,000
                // becomes 5 seconds.
                return new VideoInfo()
                {
                    Duration = TimeSpan.FromTicks(lDuration),
                    FrameCount = lFrameCount,
                    VideoWidth = videoVideoWidth,
                    VideoHeight = videoVideoHeight,
                    VideoFramesPerSecond = videoFramesPerSecond,
                    VideoAverageBitRate = videoBitRate,
                    AudioChannels = videoAudioChannels,
                    AudioSamplesPerSecond = videoAudioSamplesPerSecond,
                    AudioBitPerSample = videoAudioBitPerSample,
                    VideoCodec = videoVideoCodec,
                    AudioCodec = videoAudioCodec,
                    StartTime = videoStartTime,
                };
            }
            return null;
            }
        }

        /// <summary>
        /// Rebuilds Video.idx from scratch, walking channels in order and each channel's parts in
        /// order. Each line holds the bare file name and the start time from
        /// ToCompactISOString(true), so C:\rec\Video_01_000.wmv is written as "Video_01_000.wmv;"
        /// followed by its time. Returns false for a null recording or a failed write.
        /// </summary>
        public static bool UpdateVideoIndexFile(IRecording recording)
        {
            if (recording == null)
                return false;
            lock (VideoIndexSyncObject)
            {
                StringBuilder text = new StringBuilder();
                foreach (IMediaChannel channel in recording.MediaChannels)
                {
                    foreach (IMediaPart part in channel.Parts)
                    {
                        // Parts of every channel type are written here. A file name containing ';'
                        // splits into more than two fields, and LoadVideoIndexFile skips such a
                        // line.
                        text.AppendLine(string.Format("{0};{1}", Path.GetFileName(part.Path), part.StartTime.ToCompactISOString(true)));
                    }
                }

                try
                {
                    // Any exception here, including one from a missing location, returns false
                    // instead of propagating.
                    string indexFileName = Path.Combine(recording.Location.Directory, "Video.idx");
                    File.WriteAllText(indexFileName, text.ToString());
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// The part number is the channel's current part count, so the part about to be added gets
        /// the next index: channel 1 with 3 parts gives Video_01_003.wmv. Numbers wider than the
        /// padding are written in full.
        /// </summary>
        public static string GetVideoFileName(string path, IMediaChannel channel)
        {
            return Path.Combine(path, string.Format(@"Video_{0:D2}_{1:D3}.wmv", channel.ChannelNumber, channel.Parts.Count));
        }

        /// <summary>
        /// The name must be built before Add, because GetVideoFileName reads the part count. The
        /// new part starts at DeviceClock.Now, and it is returned whether or not the index rewrite
        /// succeeds.
        /// </summary>
        public static IMediaPart CreateAndAddNewOnlineMediaPart(IRecording recording, IMediaChannel channel)
        {
            var fullPath = GetVideoFileName(recording.Location.Directory, channel);
            var part = new MediaRealtimePart(fullPath, DeviceClock.Now, new PropertyBag());
            channel.Parts.Add(part);
            UpdateVideoIndexFile(recording);
            return part;
        }

        /// <summary>
        /// Does nothing if Video.idx is missing. A line is skipped when it does not have exactly
        /// two fields, names a file that does not exist, has a MinValue start time or fails the
        /// info probe. An exception skips only its own line.
        /// </summary>
        public static void LoadVideoIndexFile(string path, IMediaChannels channels)
        {
            string indexFileName = Path.Combine(path, "Video.idx");
            if (!File.Exists(indexFileName))
                return;
            
            string[] lines = File.ReadAllLines(indexFileName);
            // Keyed by channel number, so parts with the same number gather in one MediaChannel.
            // The channels are then added in ascending number order, whatever order the lines come
            // in.
            SortedList<int, IMediaChannel> videoChannelsList = new SortedList<int, IMediaChannel>();

            foreach (string line in lines)
            {
                try
                {
                    string[] lineParts = line.Split(';');
                    if (lineParts.Length != 2) 
                        continue;

                    string sourceMediaFileName = Path.Combine(path, lineParts[0]);
                    DateTime sourceMediaStartTime = lineParts[1].CompactISOAsDateTime();
                    if (!File.Exists(sourceMediaFileName)|| sourceMediaStartTime == DateTime.MinValue)
                        continue;

                    // get video info
                    VideoInfo vi = GetVideoInfo(sourceMediaFileName);
                    if (vi == null)
                        continue;
                    TimeSpan duration = vi.Duration;
                    // Files that report under two seconds are reindexed and probed again. If that
                    // throws, the first info is kept. If the second probe returns null, reading
                    // vi.Duration throws and the outer catch skips the line.
                    if (duration < TimeSpan.FromSeconds(2))
                    {
                        try
                        {
                            VideoUtilities.ReIndexVideoFile(sourceMediaFileName);
                            vi = GetVideoInfo(sourceMediaFileName);
                        }
                        catch { }
                    }

                    // get channel number
                    int channelNumber = -1;
                    // The match is case-insensitive and not anchored, so "Video_02_005" gives
                    // channel 2 and part 5. Names without this pattern go into channel 0.
                    var match = System.Text.RegularExpressions.Regex.Match(Path.GetFileNameWithoutExtension(sourceMediaFileName), @"video_((?<channel>\d{2})_(?<part>\d{3}))", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    var channelGroup = match.Groups["channel"];
                    var partGroup = match.Groups["part"];
                    if (channelGroup.Success && partGroup.Success)
                    {
                        int.TryParse(match.Groups["channel"].Value, out channelNumber);
                        
                        int partNumber;
                        if (!int.TryParse(match.Groups["part"].Value, out partNumber))
                            partNumber = -1;
                    }
                    else
                    {
                        channelNumber = 0;
                    }

                    if (channelNumber < 0)
                        continue;

                    if (!videoChannelsList.ContainsKey(channelNumber))
                        videoChannelsList.Add(channelNumber, new MediaChannel(MediaType.Video, channelNumber));
                        
                    // The start time comes from the index line, not from the header, and the
                    // duration comes from the latest probe.
                    videoChannelsList[channelNumber].Parts.Add(new MediaPart(sourceMediaFileName,
                                                                             sourceMediaStartTime,
                                                                             vi.Duration,
                                                                             null));

                }
                catch { }
            }
            foreach (IMediaChannel videoChannel in videoChannelsList.Values)
             {
                channels.Add(videoChannel);
             }
        }

        /// <summary>
        /// Re-encodes to WMV using the reindex method, with both streams kept, no compressors and
        /// -1 in all four start and stop settings. It blocks the calling thread, checking once a
        /// second, until the completed handler clears run. If StartReencoding returns false, run is
        /// cleared at once and the loop is skipped.
        /// </summary>
        public static void ReEncodeToWMV(string sourceFileName, string destinationFilename, IntPtr uihandle)
        {
            bool run = true;
            VidGrabNoForm.VideoGrabber videoGrab = new VidGrabNoForm.VideoGrabber();
            videoGrab.SetParentWindow(uihandle);
            videoGrab.LicenseString = "YOUR-VIDEOGRABBER-LICENSE";
            videoGrab.Reencoding_SourceVideoClip = sourceFileName;
            videoGrab.Reencoding_NewVideoClip = destinationFilename;
            videoGrab.Reencoding_WMVOutput = true;
            videoGrab.Reencoding_Method = VidGrabNoForm.TRecordingMethod.rmReindex;
            videoGrab.Reencoding_StartFrame = -1;
            videoGrab.Reencoding_StopFrame = -1;
            videoGrab.Reencoding_StartTime = -1;
            videoGrab.Reencoding_StopTime = -1;
            videoGrab.Reencoding_IncludeAudioStream = true;
            videoGrab.Reencoding_IncludeVideoStream = true;
            videoGrab.Reencoding_UseAudioCompressor = false;
            videoGrab.Reencoding_UseVideoCompressor = false;
            videoGrab.Reencoding_UseFrameGrabber = true;

            videoGrab.OnReencodingStarted += (object sender, TOnSourceFileToDestFileStartedEventArgs e) =>
            {
            };

            videoGrab.OnReencodingProgress += (object sender, TOnProgressEventArgs e) =>
            {
            };

            videoGrab.OnReencodingCompleted += (object sender, TOnSourceFileToDestFileCompletedEventArgs e) =>
            {
                run = false;
            };

            if (!videoGrab.StartReencoding())
                run = false;

            while (run)
            {
                System.Threading.Thread.Sleep(1000);
            }
            videoGrab.Dispose();
        }

        /// <summary>
        /// Maps 0, 1, 2, 6 and 8 to fixed labels. Any other count, negatives included, falls back
        /// to the format string, so 4 gives "4 channels".
        /// </summary>
        public static string GetAudioString(int channelCount)
        {
            string result = string.Format("{0} channels", channelCount);
            switch (channelCount)
            {
                case 0:
                    result = "None";
                    break;
                case 1:
                    result = "Mono";
                    break;
                case 2:
                    result = "Stereo";
                    break;
                case 6:
                    result = "Dolby 5.1";
                    break;
                case 8:
                    result = "Dolby 7.1";
                    break;
            }
            return result;
        }
    }
}
