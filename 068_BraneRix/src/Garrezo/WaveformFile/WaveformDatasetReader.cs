using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;

namespace Garrezo.WaveformFile
{
    //
    // This reader presents a view of the waveform files in a specific folder.
    //
    public class WaveformDatasetReader : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(WaveformDatasetReader));

        private readonly List<WaveformFileReader> _files = new List<WaveformFileReader>();
        private readonly RingBuffer<WaveformFileReader> _cache = new RingBuffer<WaveformFileReader>(100);

        public string CurrentDirectory { get; private set; }
        public DateTime TimeZero { get; private set; }

        //
        // this is meant for outside clients to use to find all files
        //
        public string WaveformFileExtension
        {
            get { return "_WF.dat"; }
        }

        public void OpenDataset(
            string path
            )
        {
            if (!Directory.Exists(path))
            {
                throw new Exception("Opendataset: Directory " + path + " does not exist.");
            }

            CurrentDirectory = path;
            OpenFilesInDirectory(null);

            // our zero time is the first file's timestamp, minus, if necessary, the number
            // of milliseconds.
            if (_files.Count > 0)
            {
                // TimeZero is truncated to a whole second. For example, 12:00:05.250 becomes
                // 12:00:05.000.
                TimeZero = _files.Min(f => f.EarliestFileTime);
                if (TimeZero.Millisecond != 0)
                {
                    TimeZero = TimeZero.AddMilliseconds(-1 * TimeZero.Millisecond);
                }
            }
        }

        public void OpenDataset(
            string path,
            List<long> channelIDs
            )
        {
            if (!Directory.Exists(path))
            {
                throw new Exception("Opendataset: Directory " + path + " does not exist.");
            }

            CurrentDirectory = path;
            OpenFilesInDirectory(channelIDs);

            // our zero time is the first file's timestamp, minus, if necessary, the number
            // of milliseconds.
            if (_files.Count > 0)
            {
                TimeZero = _files.Min(f => f.EarliestFileTime);
                if (TimeZero.Millisecond != 0)
                {
                    TimeZero = TimeZero.AddMilliseconds(-1 * TimeZero.Millisecond);
                }
            }
        }

        //
        // Add a file reader to our list
        //
        private void OpenFilesInDirectory(
            List<long> channelIDs
            )
        {
            foreach (var file in Directory.GetFiles(CurrentDirectory, "*" + WaveformFileExtension))
            {
                // A file that fails to open is logged and skipped, so one bad file does not stop
                // the rest of the dataset from loading.
                try
                {
                    var newReader = new WaveformFileReader();
                    newReader.OpenWaveformFile(file);

                    // If the caller didnt supply a list of channel IDs
                    if (channelIDs == null)
                    {
                        _files.Add(newReader);
                    }
                    else // The caller is providing a list of channel IDs that they want
                    {
                        //If this file contains any of those channel IDs, then open it
                        if (channelIDs.Any(cid => newReader.GetChannelIds().Contains(cid)))
                        {
                            _files.Add(newReader);
                        }
                        else
                        {
                            newReader.Dispose();
                        }                        
                    }                                          
                }
                catch (Exception e)
                {
                    Logger.ErrorFormat("AddFileReader {0} failed: {1}.", file, e);
                }
            }

            // Only filtered opens log an error when no file matches. An unfiltered open of an
            // empty folder leaves TimeZero unchanged.
            if (channelIDs != null && _files.Count <= 0)
            {
                Logger.ErrorFormat("Could not open \"waveform files\" adequate for currently viewed channels",new object[]{});
            }
        }

        public void ScanForAvailableData()
        {
            // Get available data from each file reader and our time zero based
            // on earliest file we find with valid data
            if (_files.Count > 0)
            {
                foreach (var file in _files)
                {
                    file.CalculateAvailableSegments();
                }
            }

            if (_files.Count > 0)
            {
                // This recomputes TimeZero without truncating milliseconds, unlike OpenDataset.
                TimeZero = _files.Min(f => f.EarliestFileTime);
            }
        }
        /// <summary>
        /// This method gets the subject IDs from all of the files.
        /// </summary>
        /// <returns>The list of subject IDs in all of the successfully opened files of the dataset directory.</returns>
        public IEnumerable<long> GetSubjectIds()
        {
            // There is one entry per file, so a subject is repeated once for each of its files.
            return _files.Select(f => f.SubjectId).ToList();
        }

        public IEnumerable<long> GetChannelIds()
        {
            return _files.SelectMany(f => f.GetChannelIds()).Distinct().OrderBy(cid => cid).ToList();
        }

        public IEnumerable<long> GetChannelIds(long subjectId)
        {
            return _files.Where(f => f.SubjectId == subjectId).SelectMany(f => f.GetChannelIds()).Distinct().OrderBy(cid => cid).ToList();
        }

        // Get a list of intervals ours files have data for a given channel.  Note that for most users, this will return
        // a single time segment that spans the entire dataset.  Channels that are sampled irregularly will
        // have multiple time segments.  At this point, we don't know whether StopTime is inclusive or exclusive, but
        // we do know that we don't allow for channel recordings to end, restart, and end again (i.e. segments for a channel cannot
        // overlap within a dataset)
        public IEnumerable<TimeSegment> GetChannelTimeSegments(long channelId)
        {
            // Segments are joined across files. This relies on a channel's segments not
            // overlapping between files.
            var segments = _files.SelectMany(f => f.DetermineChannelTimeSegments(channelId));
            return TimeSegment.SortAndJoinSegments(segments);
        }


        //        For each file in our collection:
        //            Get channel def
        //            If over the time range:
        //                get the value
        public TimeSpan GetTicksPerSample(
            long channelId,
            DateTime atTime
            )
        {
            // Files are tried in list order. TimeSpan.MinValue means no file had a definition at
            // that time.
            var filesWithData = _files.Where(file => file.GetChannelIds().Contains(channelId)).Where(file => file.IsTimeWithinData(atTime));
            foreach (var file in filesWithData)
            {
                var val = file.GetTicksPerSample(channelId, atTime);
                if (val != TimeSpan.MinValue)
                {
                    return val;
                }
            }

            return TimeSpan.MinValue;
        }

        public Tuple<short, short> GetChannelAdRange(long channelId, DateTime time)
        {
            var filesWithData = _files.Where(file => file.GetChannelIds().Contains(channelId)).Where(file => file.IsTimeWithinData(time));
            foreach (var file in filesWithData)
            {
                var val = file.GetChannelAdRange(channelId, time);
                if (val != null)
                {
                    return val;
                }
            }

            return null;
        }


        public Tuple<float, float> GetChannelScalingInfo(long channelId, DateTime time)
        {
            var filesWithData = _files.Where(file => file.GetChannelIds().Contains(channelId)).Where(file => file.IsTimeWithinData(time));
            foreach (var file in filesWithData)
            {
                var val = file.GetChannelScalingInfo(channelId, time);
                if (val != null)
                {
                    return val;
                }
            }

            return null;
        }

        /// <summary>
        /// This method will get a series of waveform values.
        /// </summary>
        /// <param name="chan">The channel to get data from.</param>
        /// <param name="start">The starting time of the requested data.</param>
        /// <param name="buffer">The pre-allocated buffer to put the values into.</param>
        /// <param name="sampleCount">The number of samples to get.</param>
        /// <returns>Returns the number of samples written to the buffer. If this value is less than
        /// sampleCount, then no file was able to satisfy the rest of the request.
        /// </returns>
        public unsafe int GetSamples(long chan, DateTime start, float[] buffer, int sampleCount)
        {
            // The array is pinned so the pointer overload can write into it directly. The caller
            // must make sure sampleCount does not exceed the buffer length.
            fixed (float* p = buffer)
            {
                return GetSamples(chan, start, (IntPtr)p, sampleCount);
            }
        }

        private IEnumerable<WaveformFileReader> FilesWithChannel(long channelId)
        {
            return _files.Where(file => file.GetChannelIds().Contains(channelId));
        }
        private IEnumerable<WaveformFileReader> FilesWithDataAtTime(long channelId, DateTime start)
        {
            return FilesWithChannel(channelId).Where(file => file.IsTimeWithinData(start)).ToList();
        }

        public int GetSamples(long channelId, DateTime start, IntPtr data, int sampleCount)
        {
            int samplesGotten = 0;
            int samples;
            var time = start;
            var ptr = data;
            // Each pass continues from the time just after the last sample read, which may be in
            // another file. This lets one request span file boundaries.
            while (samplesGotten < sampleCount)
            {
                var filesWithData = FilesWithDataAtTime(channelId, time);
                samples = 0;
                // Try to find a file with data for this time, use it, exit loop
                // if found.
                foreach (var file in filesWithData)
                {
                    PersistInCache(file);
                    samples = file.GetSamples(channelId, time, ptr, sampleCount - samplesGotten);
                    if (samples != 0)
                    {
                        // The time advances by the returned count times the sample interval, and
                        // the pointer advances by 4 bytes per float. For example, 250 samples at 4
                        // ms move the time forward by 1 second.
                        var ticksPerSample = file.GetTicksPerSample(channelId, time);
                        samplesGotten += samples;
                        time += new TimeSpan(ticksPerSample.Ticks * samples);
                        ptr = IntPtr.Add(ptr, 4 * samples);
                        break;
                    }
                }
                // If no file with data for this time, return however many
                // samples we have.
                if (samples == 0)
                {
                    return samplesGotten;
                }
            }

            return samplesGotten;
        }

        /// <summary>
        /// At most 100 files keep their internal caches. When a new file is added to a full ring,
        /// the file seen last during the scan has its cache cleared first.
        /// </summary>
        private void PersistInCache(WaveformFileReader file)
        {
            WaveformFileReader lastFile = null;
            // if file is already in cache, do nothing
            foreach (var cachedFile in _cache)
            {
                if (cachedFile == file)
                {
                    return;
                }
                lastFile = cachedFile;
            }
            //if cache is full, dump the last cached file's cache
            if (_cache.IsFull() && lastFile != null)
            {
                lastFile.ClearCache();
            }
            _cache.Add(file);
        }

        public float GetScaledNanAlternative(long channelId)
        {
            // With no file holding the channel, this returns float.MaxValue, and
            // GetGlobalMaxPossibleValue returns float.MinValue.
            float result = float.MaxValue;
            foreach (var file in FilesWithChannel(channelId))
            {
                result = Math.Min(result, file.GetScaledNanAlternative(channelId));
            }

            return result;
        }

        public float GetGlobalMaxPossibleValue(long channelId)
        {
            float result = float.MinValue;
            foreach (var file in FilesWithChannel(channelId))
            {
                result = Math.Max(result, file.GetGlobalMaxPossibleValue(channelId));
            }
            return result;
        }

        #region Dispose

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // Every opened file is disposed, including the ones in the cache ring. The cache is
            // then only emptied, because it holds the same readers.
            foreach (var file in _files)
            {
                file.Dispose();
            }
            _files.Clear();
            _cache.Clear();
        }

        #endregion
    }
}
