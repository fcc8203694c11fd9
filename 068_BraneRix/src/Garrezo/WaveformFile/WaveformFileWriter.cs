using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Garrezo.WaveformFile
{
    /// <summary>
    /// Represents a WaveformFile Writer class.
    /// </summary>
    public class WaveformFileWriter : IDisposable
    {
        //offsets used to set values in the header
        private long fileHdrChannelListPtrLoc;
        private long fileHdrBlockListPtrLoc;
        private long fileHdrSuperIndexPtrLoc;
        private long fileHdrEarliestTimeLoc;
        private long fileHdrLatestTimeLoc;
        private long fileHdrChannelListPtr;
        private long fileHdrBlockListPtr;
        private long fileHdrSuperIndexPtr;
        private long fileHdrAcqCompletedLoc;
        private BinaryWriter writer; //file writer object
        private bool fileHdrWritten;
        private bool chanHdrWritten;
        private int blockEntriesInSuperBlock;
        private ICustomFileAccess customFileAccessObject;
        readonly DateTime totalTimeMinValue = DateTime.MinValue;
        DateTime totalTimeStarted = DateTime.MinValue;
        private string fileName = string.Empty;
        readonly private Dictionary<long, ChannelSampleBuffer> saveInfoDict = new Dictionary<long, ChannelSampleBuffer>();//Used to store the associated saveinfo for each channel in this file..KEY=channelId
        private List<BlockEntryInfo> blockEntries = new List<BlockEntryInfo>();
        readonly FileAccessProvider fileAccessServices = new FileAccessProvider();

        private readonly object writerLock = new object();

        private readonly List<ChannelSegment> superBlockEntries = new List<ChannelSegment>();
        private readonly List<BlockEntryAccessor> blockRootEntries = new List<BlockEntryAccessor>();
        private DateTime realTime = DateTime.MinValue;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="curTimezoneId">Current computer's TimeZoneId (the one that GarrezoAD uses when recording FILE data)</param>
        public WaveformFileWriter(string curTimezoneId)
        {
            EarliestFileTime = DateTime.MaxValue;
            LatestFileTime = DateTime.MinValue;
            TimeZoneId = curTimezoneId;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public WaveformFileWriter()
        {
            EarliestFileTime = DateTime.MaxValue;
            LatestFileTime = DateTime.MinValue;
            TimeZoneId = TimeZoneInfo.Local.Id;
        }

        static readonly TimeSpan SuperBlockEntry = new TimeSpan(0, 0, 10, 0);//10 minutes


        /// <summary>
        /// Custom file access object; when not set the default file access is used.
        /// </summary>
        public ICustomFileAccess CustomFileAccess
        {
            get { return customFileAccessObject; }
            set { customFileAccessObject = value; }
        }

        /// <summary>
        /// Returns default file access if custom object not set, else returns custom object.
        /// </summary>
        /// <returns></returns>
        private ICustomFileAccess FileAccess()
        {
            // The default file access is used whenever no custom object is set, including after it
            // is reset to null.
            return CustomFileAccess ?? fileAccessServices;
        }

        /// <summary>
        /// EarliestFileTime in the header of the file
        /// </summary>
        private DateTime EarliestFileTime { get; set; }

        /// <summary>
        /// Returns the EarliestFileTime in the header of the file
        /// </summary>
        internal DateTime GetEarliestFileTime()
        {
            return EarliestFileTime;
        }

        /// <summary>
        /// LatestFileTime in the header of the file
        /// </summary>
        private DateTime LatestFileTime { get; set; }

        /// <summary>
        /// Returns the LatestFileTime in the header of the file
        /// </summary>
        internal DateTime GetLatestFileTime()
        {
            return LatestFileTime;
        }

        /// <summary>
        /// Acquisition completion state read from the header of an opened file
        /// </summary>
        private int CompletionState { get; set; }

        /// <summary>
        /// Returns the acquisition completion state read from the header of an opened file
        /// </summary>
        internal int GetCompletionState()
        {
            return CompletionState;
        }

        /// <summary>
        /// Timezone id set to file.
        /// </summary>
        public string TimeZoneId { get; private set; }

        /// <summary>
        /// Create a new waveform file for writing.
        /// </summary>
        /// <param name="filePath">The path of the file to create.</param>
        public void CreateWaveformFile(string filePath)
        {
            CreateWaveformFile(filePath, -1, string.Empty);
        }

        /// <summary>
        /// Create a new waveform file for writing.
        /// </summary>
        /// <param name="filePath">The path of the file to create.</param>
        /// <param name="subjectId">Id for subject to be set in the header of the file. -1 indicates subject not set</param>
        /// <param name="subjectName">Name for subject to be set in the header of the file. Empty indicates subject not set</param>
        public void CreateWaveformFile(string filePath, long subjectId, string subjectName)
        {
            // FileShare.Read lets readers open the file while it is being written.
            var fs = FileAccess().CustomCreateFile(filePath, System.IO.FileAccess.ReadWrite, FileShare.Read);
            writer = new BinaryWriter(fs);
            SubjectId = subjectId;
            SubjectName = subjectName;
            fileName = filePath;
        }

        /// <summary>
        /// Open an existing waveform file for writing.
        /// </summary>
        /// <param name="filePath">The path of the file to open.</param>
        /// <param name="doAppend">Allow the writer to append data into the file. Can be set to 'false' when preparing to Fix() an existing file.</param>
        public void OpenWaveformFile(string filePath, bool doAppend = true)
        {
            // The reader only collects header positions and pointers. It is disposed before the
            // file is reopened for writing.
            using (var waveformFileReader = new WaveformFileReader
            {
                CustomFileAccess = FileAccess()
            })
            {
                if (!waveformFileReader.OpenWaveformFile(filePath))
                {
                    throw new FileNotFoundException("Waveform file does not exist");
                }

                // Only version 2 files are accepted, because the header offsets below assume that
                // layout.
                if (waveformFileReader.FileVersion != 2)
                {
                    var err = string.Format("Waveform file version {0} does not match reader version {1}", waveformFileReader.FileVersion, 2);
                    throw new Exception(err);
                }

                // get the header positions and pointers of the existing file
                fileName = filePath;
                fileHdrChannelListPtrLoc = waveformFileReader.GetChannelListPosition();
                fileHdrBlockListPtrLoc = waveformFileReader.GetBlockListPosition();
                fileHdrSuperIndexPtrLoc = waveformFileReader.GetSuperIndexPosition();
                fileHdrChannelListPtr = waveformFileReader.GetChannelListOffset();
                fileHdrBlockListPtr = waveformFileReader.GetBlockListOffset();
                fileHdrSuperIndexPtr = waveformFileReader.GetSuperIndexOffset();
                fileHdrAcqCompletedLoc = waveformFileReader.GetAcquisitionCompletedPosition();
                CompletionState = waveformFileReader.GetAcquisitionCount();
                fileHdrEarliestTimeLoc = waveformFileReader.GetEarliestFileTimePosition();
                fileHdrLatestTimeLoc = waveformFileReader.GetLatestFileTimePosition();
                // A zero-tick time in the header means no data has been flushed. EarliestFileTime
                // then stays at MaxValue, so the first block's start still wins the minimum
                // comparison.
                EarliestFileTime = waveformFileReader.EarliestFileTime.Ticks == 0 ? EarliestFileTime : waveformFileReader.EarliestFileTime;
                LatestFileTime = waveformFileReader.LatestFileTime;
                SubjectId = waveformFileReader.SubjectId;
                SubjectName = waveformFileReader.SubjectName;
            }

            // open file again to write
            var src = FileAccess().CustomOpenFile(filePath, System.IO.FileAccess.ReadWrite, FileShare.Read);

            writer = new BinaryWriter(src);    //open stream to write

            // With doAppend false the position stays at the start of the file. Fix() relies on
            // this to read the marker there.
            if (doAppend)
                writer.Seek(0, SeekOrigin.End);    //Move writer to end of file so we don't overwrite data.

            // The header already exists in the reopened file. Marking it written prevents a second
            // header and lets the flag update below take effect.
            fileHdrWritten = true;
            // Clears the completed flag while the file is open for writing. A run that ends
            // without CloseFile() then shows as incomplete to Fix().
            SetHeaderAcquistionCompletedFlag(0);
        }

        /// <summary>
        /// Opens the file if it exists, otherwise creates it.
        /// </summary>
        /// <param name="filePath"></param>
        public void CreateOrOpenWaveformFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                OpenWaveformFile(filePath);
            }
            else
            {
                CreateWaveformFile(filePath);
            }
        }

        /// <summary>
        /// True if the file is open.
        /// </summary>
        public bool IsOpen
        {
            get { return (writer != null); }
        }

        /// <summary>
        /// Create a new channel in the waveform file. See the documentation for PonAPI_WFOpenWrite().
        /// </summary>
        /// <param name="channelId">The id to use for the new channel</param>
        public void CreateChannel(long channelId)
        {
            // Adding a channel id twice throws instead of replacing its buffer.
            if (saveInfoDict.ContainsKey(channelId))
                throw new Exception("There is already an inputchannel associated with the specified id, use SetChannelDefinition() instead of CreateChannel() to modify");

            // put the new channel info in the dictionary
            saveInfoDict[channelId] = new ChannelSampleBuffer();  // empty InputChannelEntry
        }

        /// <summary>
        /// Set the sample rate for a channel. See the documentation for PonAPI_WFSetSamplingIntevral().
        /// Ticks have a resolution of 100 nanoseconds.
        /// </summary>
        /// <param name="channelId">The channelId for which to set the sample rate</param>
        /// <param name="ticksPerSample">The number of ticks per sample</param>
        public void SetChannelTicksPerSample(long channelId, TimeSpan ticksPerSample)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("The specified channel id doesn't exist");

            saveInfoDict[channelId].Definition.InterSampleSpan = ticksPerSample;
        }

        /// <summary>
        /// Set the raw A/D low and high range for a channel. See the documentation for PonAPI_WFSetValueRange().
        /// </summary>
        /// <param name="channelId">The id of the input channel for which to set the A/D range.</param>
        /// <param name="adLow">The low A/D value.</param>
        /// <param name="adHigh">The high A/D value.</param>
        public void SetChannelAdRange(long channelId, short adLow, short adHigh)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("The specified channel id doesn't exist");

            var entryDescrip = (saveInfoDict[channelId].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("The channel's storage method description does not support setting low and high AD values");

            entryDescrip.AdLow = adLow;
            entryDescrip.AdHigh = adHigh;
        }

        /// <summary>
        /// Specify the scaling information to convert low and high raw A/D values to low and high scaled values. See the
        /// documentation for PonAPI_WFSetScalingInfo().
        /// </summary>
        /// <param name="channelId">The id of the input channel for which to set the scaling information.</param>
        /// <param name="lowScale">Our value corresponding to low A/D value. After scaling, values at or below this are 0.</param>
        /// <param name="highScale">Our value corresponding to high A/D value. After scaling, values at or below this are 1.</param>
        public void SetChannelScalingInfo(long channelId, float lowScale, float highScale)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("The specified channel id doesn't exist");

            var entryDescrip = (saveInfoDict[channelId].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("The channel's storage method description does not support setting low and high AD values");

            entryDescrip.LowScale = lowScale;
            entryDescrip.HighScale = highScale;
        }

        /// <summary>
        /// Apply channel definition changes to the the stored file information.
        /// Use a call to this after changing any low AD, high AD, low scale, high scale,
        /// or sampling interval, to be able to continue storing waveform file data.
        /// </summary>
        public void ApplyChannelDefinitionChanges()
        {
            Flush();
            // Buffered samples are written under the old definition first. Clearing the flag then
            // makes the next flush write a new channel list before any new data.
            chanHdrWritten = false;
        }

        /// <summary>
        /// The possible channel ids in this file.
        /// </summary>
        public IEnumerable<long> ChannelIds
        {
            get
            {
                return saveInfoDict.Keys;
            }
        }

        /// <summary>
        /// Returns the sample span (time in ticks interval between samples) for a channel. See the documentation for PonAPI_WFGetSamplingIntevral().
        /// </summary>
        /// <param name="channelId">The id of the input channel for which to return the sample rate.</param>
        /// <returns>The sample span (time in ticks between samples) of the specified input channel.</returns>
        public TimeSpan GetChannelTicksPerSample(long channelId)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("The specified channel id doesn't exist");

            return saveInfoDict[channelId].Definition.InterSampleSpan;
        }

        /// <summary>
        /// Returns the raw low and high A/D values of a channel.  See the documentation for PonAPI_WFGetValueRange().
        /// </summary>
        /// <param name="channelId">The id of the input channel for which to return the raw A/D values.</param>
        /// <returns>Raw A/D value range of the specified input channel expressed as a tuple. Item1 is adLow and item2 is adHigh</returns>
        public Tuple<short, short> GetChannelAdRange(long channelId)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("The specified channel id doesn't exist");

            var entryDescrip = (saveInfoDict[channelId].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("The channel's storage method description does not support setting low and high AD values");

            return new Tuple<short, short>(entryDescrip.AdLow, entryDescrip.AdHigh);
        }

        /// <summary>
        /// Returns the low and high scaling values of a channel. See the documentation for PonAPI_WFGetScalingInfo().
        /// </summary>
        /// <param name="channelId">The id of the input channel for which to return the scaling values.</param>
        /// <returns>Current scaling range of the specified input channel expressed as a tuple. Item1 is lowScale and item2 is highScale</returns>
        public Tuple<float, float> GetChannelScalingInfo(long channelId)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("The specified channel id doesn't exist");

            var entryDescrip = (saveInfoDict[channelId].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("The channel's storage method description does not support setting low and high AD values");

            return new Tuple<float, float>(entryDescrip.LowScale, entryDescrip.HighScale);
        }

        /// <summary>
        /// Indictates if a channel with a given index exists.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>True if it exists, false otherwise.</returns>
        public bool IsChannelCreated(long index)
        {
            return saveInfoDict.ContainsKey(index);
        }

        /// <summary>
        /// Returns SubjectId from the header of the file.
        /// </summary>
        public long SubjectId { get; private set; }

        /// <summary>
        /// Returns SubjectName from the header of the file.
        /// </summary>
        public string SubjectName { get; private set; }

        /// <summary>
        /// Gets the file 'computer' time to which data being written to each channel is related, see CurrentTime.
        /// </summary>
        public DateTime CurrentTime
        {
            get
            {
                return realTime;
            }
            set
            {
                // Setting the same time again does nothing, so no channel is flushed needlessly.
                if (realTime == value) return;

                if (value < totalTimeMinValue)
                    throw new Exception("CurrentTime must be greater than tMIN_TIME");

                //update all channels current time to match what is set here..
                foreach (var pair in saveInfoDict)
                {
                    // correct base time to reflect file start time
                    var newStartTime = value;
                    var ticks = pair.Value.Definition.InterSampleSpan;
                    // Skips rounding for channels with no sample interval, which also avoids a
                    // modulo by zero.
                    if (ticks.Ticks > 0)
                    {
                        // Rounds the new time up to the next multiple of the channel's sample
                        // interval. Example: an interval of 10 ticks and a value of 1003 ticks
                        // gives a remainder of 3, so 1003 - 3 + 10 = 1010. A value already on a
                        // multiple stays unchanged.
                        long rem = value.Ticks % pair.Value.Definition.InterSampleSpan.Ticks;

                        if (rem > 0)
                        {
                            newStartTime = value - (new TimeSpan(rem)) + pair.Value.Definition.InterSampleSpan;
                        }
                    }
                    var timeRecord = newStartTime;

                    // The rounded time only decides whether the channel's buffer must restart. A
                    // restart first writes out the samples buffered under the old start time, so
                    // they keep their own timestamps.
                    if (timeRecord != pair.Value.StartTime)
                    {
                        // write out data recorded prior to change
                        lock (writerLock)
                            FlushChannelDataAtIndex(pair.Key);

                        // The buffer restarts at the unrounded value that was set.
                        pair.Value.BeginAt(value);
                    }
                }
                realTime = value;
            }
        }

        /// <summary>
        /// Gets the real acquisition time to which data being written to the specified channel is related.
        /// </summary>
        internal DateTime GetChannelBufferTime(long channelId)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("GetCurrentTimeForChannel() error, save info does not exist for this channelId");

            return saveInfoDict[channelId].StartTime;
        }

        /// <summary>
        /// Sets the real acquisition time for the specified channel to which data being written to the specified channel is related, see CurrentTime.
        /// </summary>
        internal void SetChannelBufferTime(long channelId, DateTime currentTime)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("SetCurrentTimeForChannel() error, save info does not exist for this channelId");

            saveInfoDict[channelId].BeginAt(currentTime);
        }

        /// <summary>
        /// Puts a short sample for a channel into the waveform file.  See the documentation for PonAPI_WFPutRaw().
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="sample">The short sample value to put into the waveform file.</param>
        public void PutShort(long channelId, short sample)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("The specified channel id doesn't exist in PutShort()");

            saveInfoDict[channelId].WriteSample(sample);
            FlushIfAutopacket(channelId);
        }

        /// <summary>
        /// Puts shorts sampes for a channel into the waveform file. See the documentation for PonAPI_WFPutRawArray().
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="samples">The array of short sample values to put into the waveform file.</param>
        public void PutShorts(long channelId, short[] samples)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("The specified channel id doesn't exist");

            var doneCount = 0;
            // WriteSamples may accept fewer samples than remain when the buffer fills. The loop
            // flushes between calls and continues from the returned count.
            while (doneCount < samples.Length)
            {
                // doneCount is the offset of the first sample not yet accepted.
                doneCount += saveInfoDict[channelId].WriteSamples(samples, doneCount);
                FlushIfAutopacket(channelId);
            }
        }

        private void FlushIfAutopacket(long channelId)
        {
            // Automatically flush data for this channel to file if it is the worst case
            // number of samples (automatic pre-allocation).
            if (saveInfoDict[channelId].ShouldFlush())
            {
                // Samples and Flush() may run on different threads, so block writes are serialized
                // with Flush(), PartialAcqFlush() and ForceClose().
                lock (writerLock)
                    FlushChannelDataAtIndex(channelId);
            }
        }

        /// <summary>
        /// Puts a floating point sample for a channel into the waveform file. Uses the channel's low and high AD values and
        /// low and high scale values to make the conversion. See the documentation for PonAPI_WFPutScaled().
        /// </summary>
        /// <param name="chanIndex">The id of the input channel to which the floating point sample value belongs.</param>
        /// <param name="sample">The floating point sample value to put into the waveform file.</param>
        public void PutFloat(long chanIndex, float sample)
        {
            if (!saveInfoDict.ContainsKey(chanIndex))
                throw new Exception("The specified channel id doesn't exist");

            var entryDescrip = (saveInfoDict[chanIndex].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("The channel's storage method description does not support adding floating point values");

            // Conversion uses the channel's AD range and scale, so both should be set before
            // samples are added.
            PutShort(chanIndex, entryDescrip.UnscaleValue(sample));
        }

        /// <summary>
        /// Puts floating point samples for a channel into the waveform file.  Uses the channel's low and
        /// high AD values and scale values to make the conversion. See the documentation for PonAPI_WFPutScaledArray().
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="samples">The array of floating point samples to put into the waveform file.</param>
        public void PutFloats(long channelId, float[] samples)
        {
            var shorts = UnscaleFloats(channelId, samples);
            PutShorts(channelId, shorts);
        }

        /// <summary>
        /// Puts floating point samples for a channel into the waveform file.  Uses the channel's low and
        /// high AD values and scale values to make the conversion.
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="samples">Pointer to floating point samples to put into the waveform file.</param>
        /// <param name="count">Number of samples</param>
        public void PutFloats(long channelId, IntPtr samples, int count)
        {
            var shorts = UnscaleFloats(channelId, samples, count);
            PutShorts(channelId, shorts);
        }

        /// <summary>
        /// This is a convenience method that puts the samples into the waveform file and then returns the
        /// scaled array as it is stored in the file.
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="samples">The array of floating point samples to put into the waveform file.</param>
        /// <returns>The scaled floating point samples that were stored in the waveform file.</returns>
        public float[] PutFloatsAndRescale(long channelId, float[] samples)
        {
            //lower precision..makes more sense
            var shorts = UnscaleFloats(channelId, samples);

            PutShorts(channelId, shorts);

            return ScaleShorts(channelId, shorts);
        }

        /// <summary>
        /// Take a float[] sample array and unscale the raw samples using the scaling configuration for that
        /// channel and return them. See the documentation for PonAPI_WFGetMaximumSamples().
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="data">The floats to be returned as shorts.</param>
        /// <returns>The unscaled shorts samples.</returns>
        public short[] UnscaleFloats(long channelId, float[] data)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("Error in UnscaleFloats, invalid channeId: " + channelId);

            var entryDescrip = (saveInfoDict[channelId].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("Error in UnscaleFloats: storage method description does not support scaling." + channelId);

            var shortSamples = new short[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                shortSamples[i] = entryDescrip.UnscaleValue(data[i]);
            }

            return shortSamples;
        }

        /// <summary>
        /// Take a float[] sample array and unscale the raw samples using the scaling configuration for that
        /// channel and return them. See the documentation for PonAPI_WFGetMaximumSamples().
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="samples">Pointer to the floats to be returned as shorts.</param>
        /// <param name="count">Number of samples</param>
        /// <returns>The unscaled shorts samples.</returns>
        public short[] UnscaleFloats(long channelId, IntPtr samples, int count)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("Error in UnscaleFloats, invalid channeId: " + channelId);

            var entryDescrip = (saveInfoDict[channelId].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("Error in UnscaleFloats: storage method description does not support scaling." + channelId);

            unsafe {
                var shortSamples = new short[count];
                // The pointer must reference at least count floats. The loop reads exactly count
                // values from it.
                float* samples_ = (float*)samples.ToPointer();

                for (var i = 0; i < count; i++)
                {
                    shortSamples[i] = entryDescrip.UnscaleValue(samples_[i]);
                }

                return shortSamples;
            }
        }

        /// <summary>
        /// Take a short sample and return a scaled value using the scaling configuration for that
        /// channel. Not available to external API.
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="sample">The sample to be returned scaled.</param>
        /// <returns>The resulting sample.</returns>
        public float ScaleShort(long channelId, short sample)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("Error in ScaleShort, invalid channeId");

            var entryDescrip = (saveInfoDict[channelId].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("Error in ScaleShorts: storage method description does not support scaling.");

            return entryDescrip.ScaleValue(sample);
        }

        /// <summary>
        /// Take a short[] sample array and scale the raw samples using the scaling configuration for that
        /// channel and return them. Not available to external API.
        /// </summary>
        /// <param name="channelId">The id of the input channel to which the sample belongs.</param>
        /// <param name="data">The shorts to be returned as floats.</param>
        /// <returns>The scaled float samples.</returns>
        public float[] ScaleShorts(long channelId, short[] data)
        {
            if (!saveInfoDict.ContainsKey(channelId))
                throw new Exception("Error in ScaleShorts, invalid channeId");

            var entryDescrip = (saveInfoDict[channelId].Definition.DataStorageInfo as ScaledShortStorageInfo);

            if (entryDescrip == null)
                throw new Exception("Error in ScaleShorts: storage method description does not support scaling.");

            var floatSamples = new float[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                floatSamples[i] = entryDescrip.ScaleValue(data[i]);
            }

            return floatSamples;
        }

        /// <summary>
        /// Writes a tagged buffer of sample data to the waveform file.
        /// </summary>
        /// <param name="buf">The buffer containing the data</param>
        /// <param name="length">The number of bytes to write from the buffer</param>
        private void PutMetadata(byte[] buf, int length)
        {
            writer.Write((short)WaveformFileTag.DataChunk);    // the tag
            writer.Write(length);                             // the length
            writer.Write(buf, 0, length);                     // the buf
        }

        /// <summary>
        /// Call PartialAcqFlush periodically if you are doing a long acquisition, to flush the contents of the files' buffers to disk.
        /// Call at periodic interval when doing long acquisition to safely flush data that has been cached by the file writer's memory
        /// to hard drive. Return true is actually data has been flushed.
        /// </summary>
        public bool PartialAcqFlush()
        {
            var isFlushingOccured = false;

            lock (writerLock)
            {
                foreach (var pair in saveInfoDict)
                {
                    if (FlushChannelDataAtIndex(pair.Key)) isFlushingOccured = true;
                }
            }

            return isFlushingOccured;
        }


        /// <summary>
        /// Flush the file. Any data that has been written to open channels is now available when the file is read with PonAPI_DumpWaveformFile()/PonAPI_WFOpenRead().
        /// </summary>
        public void Flush()
        {
            var lockTaken = false;

            try
            {
                // lockTaken tells the finally block whether Enter succeeded, so Exit runs only
                // when the lock is held.
                System.Threading.Monitor.Enter(writerLock, ref lockTaken);

                foreach (var pair in saveInfoDict)
                {
                    FlushChannelDataAtIndex(pair.Key);
                }

                //most importantly, write out any structure data still cached in memory..
                WriteFileHeaderIfNotDoneAlready();
                WriteChannelListIfModified();
                WriteBlockListIfModified();
                FlushBlockEntryInfoIntoSuperBlock();
                UpdateFileStartAndEndTimeInFileHeaderImmediately();
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(writerLock);
                }
            }
        }

        /// <summary>
        /// Closes the waveform file.
        /// </summary>
        public void CloseFile(bool doFlush = true)
        {
            if (doFlush)
            {
                Flush();
            }

            // The completed flag is set only after the flush has written all index structures.
            // Setting it earlier could mark a file complete whose indexes are missing.
            SetHeaderAcquistionCompletedFlag(1);

            writer.Close();
            writer.Dispose();
            writer = null;

            //cleanup case when the file was created and no data was written..
            if (DateTime.MaxValue == EarliestFileTime && DateTime.MinValue == LatestFileTime)
                File.Delete(fileName);
        }

        /// <summary>
        /// Write out a block of data to a file.
        /// </summary>
        /// <param name="channelId"></param>
        private bool FlushChannelDataAtIndex(long channelId)
        {
            var fileSaveInfoEntry = saveInfoDict[channelId];

            //without this there is overhead writing data to chanel if not enough data has been listed
            if (fileSaveInfoEntry.SampleCount == 0)
                return false;

            //all needed members are out of date, rewrite them and update where they are in the file..
            WriteFileHeaderIfNotDoneAlready();
            WriteChannelListIfModified();


            // The block list records the position of the begin tag, while blockStart below is its
            // 8-byte end-offset slot.
            var packetStart = writer.BaseStream.Position;     //function returns the starting position of the stream

            //open a new datablock..
            WriteFormatedDataTag(WaveformFileTag.DataBlockBegin, 0L);

            //save where block starts for later use
            var blockStart = writer.BaseStream.Position - 8;

            //the channel id..
            WriteFormatedDataTag(WaveformFileTag.ChannelId, channelId);

            //write out data packet
            WriteFormatedDataTag(WaveformFileTag.StartTime, fileSaveInfoEntry.LastTime.Ticks);
            WriteFormatedDataTag(WaveformFileTag.EndTime, fileSaveInfoEntry.EstimateEndTime().Ticks);

            // Two bytes per short sample. Example: 1000 samples give a 2000-byte payload.
            PutMetadata(fileSaveInfoEntry.Buffer, fileSaveInfoEntry.SampleCount * 2);

            //close the data block..
            WriteFormatedDataTag(WaveformFileTag.DataBlockEnd);

            UpdatePreviousPosContainingInformation(blockStart);

            var saveInfoEntry = saveInfoDict[channelId];

            // The block is listed only after its end offset is filled in, so the list never points
            // to an open block.
            AddToBlockList(channelId, saveInfoEntry.Definition.InterSampleSpan, saveInfoEntry.LastTime, saveInfoEntry.EstimateEndTime(), packetStart);

            if (saveInfoEntry.LastTime < EarliestFileTime)
                EarliestFileTime = saveInfoEntry.LastTime;

            //tell file save info entry that its ok to keep writing out the data..
            saveInfoEntry.Reset();
            return true;
        }

        /// <summary>
        /// Records a flushed block for the next block list and extends the channel's segment for
        /// the super index.
        /// </summary>
        private void AddToBlockList(long chanId, TimeSpan temp_tick, DateTime temp_timespan, DateTime end_position, long temp_position)
        {
            var entry = new BlockEntryInfo
            {
                ChannelId = chanId,
                BufferStartTime = temp_timespan,
                BufferEndTime = end_position,
                FileLocation = temp_position
            };

            blockEntries.Add(entry);

            //when not yet set, this is the first entry...
            if (totalTimeStarted == DateTime.MinValue)
            {
                totalTimeStarted = temp_timespan;
            }

            //now add to superindex the segment info..
            var sup_entry_segm = superBlockEntries.FirstOrDefault(temp => temp.ChannelId() == chanId);
            if (sup_entry_segm != null)
            {
                sup_entry_segm.End = end_position;
            }
            else
            {
                var new_segm = new ChannelSegment();
                new_segm.ChannelId(chanId);
                // The channel's sample interval in ticks is stored in the segment and written as
                // TicksPerSample in the super index.
                new_segm.DataOffset(temp_tick.Ticks);
                new_segm.Start = temp_timespan;
                new_segm.End = end_position;
                superBlockEntries.Add(new_segm);
            }

            //interval between the start of the current interval and this entry..
            var now = end_position - totalTimeStarted;

            //if file interval or number of entries is large enough write out the block list
            if (now > SuperBlockEntry || blockEntries.Count > 500)
            {
                WriteBlockListIfModified();
            }
        }

        /// <summary>
        /// Write file header
        /// </summary>
        private void WriteFileHeaderIfNotDoneAlready()
        {
            //this is really only to intall an extablish that data is being written to the file..
            if (fileHdrWritten)
            {
                return;
            }

            fileHdrWritten = true;

            // This marker must be the first 4 bytes of the file. Fix() checks it when there is no
            // super index to start from.
            writer.Write((uint)0xAA5555AF);
            WriteFormatedDataTag(WaveformFileTag.HeaderBegin, 0L);       //Header begin tag
            // Position of the 8-byte placeholder that will receive the header's end offset once
            // the header is complete.
            var startHeader = writer.BaseStream.Position-8;             //save position to later update length

            WriteFormatedDataTag(WaveformFileTag.FileVersion, 2);
            //Add local timezoneID to the info tag ...
            if (TimeZoneId != null)
                WriteFormatedDataTag(WaveformFileTag.LocalTimeZoneID, TimeZoneId);
            else
                WriteFormatedDataTag(WaveformFileTag.LocalTimeZoneID);

            WriteFormatedDataTag(WaveformFileTag.SubjectId, SubjectId);
            WriteFormatedDataTag(WaveformFileTag.SubjectName, SubjectName);

            // The pointer written here is the current value, which is 0 for a new file. Its slot
            // location is kept so later channel lists can be pointed to in place.
            WriteFormatedDataTag(WaveformFileTag.ChannelListPtr, fileHdrChannelListPtr);        //write where it will be later
            fileHdrChannelListPtrLoc = writer.BaseStream.Position - 8;              // save location for later update
            WriteFormatedDataTag(WaveformFileTag.BlockListPtr, fileHdrBlockListPtr);
            fileHdrBlockListPtrLoc = writer.BaseStream.Position - 8;                // save location for later update
            WriteFormatedDataTag(WaveformFileTag.SuperIndexPtr, fileHdrSuperIndexPtr);
            fileHdrSuperIndexPtrLoc = writer.BaseStream.Position - 8;               // save location for later update

            // These are MinValue placeholders. The real times are written in place by
            // UpdateFileStartAndEndTimeInFileHeaderImmediately().
            var dt = DateTime.MinValue;
            WriteFormatedDataTag(WaveformFileTag.EarliestFileTime, dt.Ticks);
            fileHdrEarliestTimeLoc = writer.BaseStream.Position - 8;  // save location for later update
            dt = DateTime.MinValue;
            WriteFormatedDataTag(WaveformFileTag.LatestFileTime, dt.Ticks);
            fileHdrLatestTimeLoc = writer.BaseStream.Position - 8;      // save location for later update

            WriteFormatedDataTag(WaveformFileTag.AcqSuccessfullyCompleted, 0);
            // The completed flag is an int, so its value starts 4 bytes back. The long-valued tags
            // above back up 8 bytes instead.
            fileHdrAcqCompletedLoc = writer.BaseStream.Position - 4; //acquisition successfully completed value starts at fileHdrAcqCompletedLoc

            WriteFormatedDataTag(WaveformFileTag.HeaderEnd);

            UpdatePreviousPosContainingInformation(startHeader);
        }

        /// <summary>
        /// Update the value of the channel list pointer in the file header.
        /// </summary>
        private void UpdateFileHdrChannelListPtr(long location)
        {
            if (!fileHdrWritten) return;   // channel list shouldn't be written if the header isn't

            var lastPosition = writer.BaseStream.Position;
            writer.BaseStream.Position = fileHdrChannelListPtrLoc;

            writer.Write(location);
            writer.BaseStream.Position = lastPosition;
        }

        /// <summary>
        /// Update the value of the super index pointer in the file header.
        /// </summary>
        private void UpdateFileHdrSuperIndexPtr()
        {
            if (!fileHdrWritten)
            {
                return;   // super index shouldn't be written if the header isn't
            }

            var lastPosition = writer.BaseStream.Position;

            //go to starting header point...
            writer.BaseStream.Position = fileHdrSuperIndexPtrLoc;

            writer.Write(fileHdrSuperIndexPtr);

            //return back to previous spot
            writer.BaseStream.Position = lastPosition;
        }

        /// <summary>
        /// Update the value of the block list pointer in the file header.
        /// </summary>
        private void UpdateFileHdrBlockListRootPtr()
        {
            if (!fileHdrWritten) return;   // block list shouldn't be written if the header isn't

            long lastPosition = writer.BaseStream.Position;
            writer.BaseStream.Position = fileHdrBlockListPtrLoc;
            writer.Write(fileHdrBlockListPtr);
            writer.BaseStream.Position = lastPosition;
        }

        /// <summary>
        /// Sets the boolean flag in the file header that indicates that the waveform acquisition completed sucessfully.
        /// </summary>
        /// <param name="flagval"></param>
        public void SetHeaderAcquistionCompletedFlag(int flagval)
        {
            if (!fileHdrWritten)
                return;

            long lastPosition = writer.BaseStream.Position;
            writer.BaseStream.Position = fileHdrAcqCompletedLoc;

            writer.Write(flagval);

            writer.BaseStream.Position = lastPosition;
        }

        /// <summary>
        /// Writes EarliestFileTime and LatestFileTime into the file header.
        /// </summary>
        private void UpdateFileStartAndEndTimeInFileHeaderImmediately()
        {
            if (!fileHdrWritten) return;

            long lastPosition = writer.BaseStream.Position;
            writer.BaseStream.Position = fileHdrEarliestTimeLoc;
            writer.Write(EarliestFileTime.Ticks);

            writer.BaseStream.Position = fileHdrLatestTimeLoc;
            writer.Write(LatestFileTime.Ticks);

            writer.BaseStream.Position = lastPosition;
        }

        /// <summary>
        /// Write the channels..
        /// </summary>
        private void WriteChannelListIfModified()
        {
            // With no channels there is nothing to describe, and the flag stays unset so the list
            // is written once a channel exists.
            if (saveInfoDict.Count < 1)
                return;

            // Check if channel header needs to be written or updated.
            if (chanHdrWritten)
            {
                return;
            }

            // Set before writing so the list is written once until ApplyChannelDefinitionChanges()
            // clears the flag.
            chanHdrWritten = true;

            // The position of the begin tag itself, not of its length slot. The header pointer
            // uses this position.
            var newFileHdrChannelListPtr = writer.BaseStream.Position;            // position of this channel header

            //tag with length..
            WriteFormatedDataTag(WaveformFileTag.ChanListBegin, 0L);

            var listStarts = writer.BaseStream.Position - 8;        //length of this section, saved for later

            //add the channel pointer...
            WriteFormatedDataTag(WaveformFileTag.ChannelListPtr, fileHdrChannelListPtr);

            //now save the channel information..

            foreach (var pair in saveInfoDict)
            {
                //current position in file, save this so we can plug in length later
                WriteFormatedDataTag(WaveformFileTag.ChannelBegin, 0L);

                var currentFilePosition = writer.BaseStream.Position - 8;    //saved for plugging in entry length

                WriteFormatedDataTag(WaveformFileTag.ChannelId, pair.Key);

                WriteFormatedDataTag(WaveformFileTag.TicksPerSample, pair.Value.Definition.InterSampleSpan.Ticks);

                //Now write out the data for the channel..
                WriteStorageInfo(pair.Value.Definition.DataStorageInfo);

                //write out the close save info entry
                WriteFormatedDataTag(WaveformFileTag.ChannelEnd);

                UpdatePreviousPosContainingInformation(currentFilePosition);
            }

            // just insert the last end tag, no need for length or class id here.
            // we already wrote the length with this block.

            WriteFormatedDataTag(WaveformFileTag.ChanListEnd);

            // finished writing class, now back up and write length.
            UpdatePreviousPosContainingInformation(listStarts);

            // The previous pointer has already been written into this list, so it is safe to
            // replace it now.
            fileHdrChannelListPtr = newFileHdrChannelListPtr;
            UpdateFileHdrChannelListPtr(fileHdrChannelListPtr);
        }

        /// <summary>
        /// Fix a file that wasn't closed properly. Call this on the WaveformFileWriter after calling OpenWaveformFile() with doAppend=false.
        /// </summary>
        /// <returns>The calculated latest time found within the file, which can be passed to WaveformFileWriter::CurrentTime property</returns>
        public DateTime Fix()
        {
            // A zero-length file has no header to repair.
            if (writer.BaseStream.Length == 0)
                throw new Exception("Bad WriteWaveformFile File");

            //nothing to fix
            if (CompletionState == 1 || fileHdrSuperIndexPtr == writer.BaseStream.Length)
                return LatestFileTime;

            if (fileHdrSuperIndexPtr != 0)
            {
                // Starts at the last super index the header points to.
                writer.BaseStream.Position = fileHdrSuperIndexPtr;

                //move past the last written super index
                writer.BaseStream.Position = SegmentTagParser.ReadTagHeader(writer.BaseStream).AsInt64();
            }
            else
            {
                // Without a super index there is nothing to resume from, so the file must at least
                // start with the marker. This read assumes the stream is at offset 0, as
                // OpenWaveformFile(filePath, false) leaves it.
                var readerObject = new BinaryReader(writer.BaseStream);
                var tmp = readerObject.ReadUInt32();
                if (tmp != 0xAA5555AF)
                    throw new Exception("Invalid file error");
            }

            var tempReader = new WaveformFileReader();
            try
            {
                // Marked as written so the repair does not emit a channel list from this writer's
                // own channel dictionary.
                chanHdrWritten = true;

                tempReader.OpenWaveformFile(fileName);

                // create the super block list, since we're about to reconstruct all this info.
                tempReader.BuildHelperSuperBlockList();

                // Block entries recovered from the file become the pending list, so they are
                // written out as a new block list below.
                blockEntries = tempReader.GetBlockEntries();

                var tempSuperBlockVecCorrect = tempReader.GetLatestSuperBlockSegments();
                var tempBlockListRootVecCorrect = tempReader.GetLatestSuperBlockEntries();

                if (tempSuperBlockVecCorrect != null && tempBlockListRootVecCorrect != null)
                {
                    // Forces FlushBlockEntryInfoIntoSuperBlock() to write, because it returns
                    // early while the count is below 1.
                    blockEntriesInSuperBlock = 1;

                    superBlockEntries.AddRange(tempSuperBlockVecCorrect);
                    blockRootEntries.AddRange(tempBlockListRootVecCorrect);

                    LatestFileTime = tempReader.LatestFileTime;
                    EarliestFileTime = tempReader.EarliestFileTime;
                }

                // Now, we want to append the file. Seek to the end of the file before redoing the tables.
                writer.BaseStream.Position = writer.BaseStream.Length;

                //write the unsaved block entries to the end of the file
                if (blockEntries.Count != 0)
                    WriteBlockListIfModified();

                // Writes the super index from the recovered segments and block roots, then points
                // the header at it.
                FlushBlockEntryInfoIntoSuperBlock();
                // The recovered times are written only after the super index flush, which may
                // raise LatestFileTime further.
                UpdateFileStartAndEndTimeInFileHeaderImmediately();

                blockRootEntries.Clear();
                blockEntries.Clear();
                blockRootEntries.Clear();

                // Resets the count so a later Flush() does not write another super index without
                // new data.
                blockEntriesInSuperBlock = 0;
            }
            finally
            {
                if (tempReader != null)
                {
                    tempReader.Dispose();
                }
            }

            return LatestFileTime;
        }


        /// <summary>
        /// Writes a nested storage section into the current channel entry, with its own end offset.
        /// </summary>
        private void WriteStorageInfo(IDataStorageInfo dataStorageInfo)
        {
            WriteFormatedDataTag(WaveformFileTag.StorageInfoBegin, 0L);
            var currentFilePosition = writer.BaseStream.Position - 8;

            if (dataStorageInfo.Method == DataStorageMethod.ScaledShorts)
            {
                var scaledShortsDataStorageInfo = dataStorageInfo as ScaledShortStorageInfo;

                if (scaledShortsDataStorageInfo == null)
                    throw new Exception("Failed to cast storage info to scaled shorts");

                // Storage type 1 marks scaled shorts with the four scaling tags. Type 0 marks
                // plain shorts with none.
                WriteFormatedDataTag(WaveformFileTag.StorageInfoType, 1);     //scaled shorts
                WriteFormatedDataTag(WaveformFileTag.AdLow, scaledShortsDataStorageInfo.AdLow);
                WriteFormatedDataTag(WaveformFileTag.AdHigh, scaledShortsDataStorageInfo.AdHigh);
                WriteFormatedDataTag(WaveformFileTag.LowScale, scaledShortsDataStorageInfo.LowScale);
                WriteFormatedDataTag(WaveformFileTag.HighScale, scaledShortsDataStorageInfo.HighScale);
            }
            else
            {
                WriteFormatedDataTag(WaveformFileTag.StorageInfoType, 0);     // shorts
            }

            WriteFormatedDataTag(WaveformFileTag.StorageInfoEnd);
            UpdatePreviousPosContainingInformation(currentFilePosition);
        }

        /// <summary>
        /// Each call writes a fresh block list after existing data. Earlier lists stay in the file,
        /// linked through their BlockListPtr tags.
        /// </summary>
        private void WriteBlockListIfModified()
        {
            if (blockEntries.Count < 1) return;

            var newFileHdrBlockRoot = writer.BaseStream.Position;
            WriteFormatedDataTag(WaveformFileTag.BlockListBegin, 0L);

            var blockRootStarts = writer.BaseStream.Position - 8;           //fileHdr->blockRootSize
            // Chains to the previous block list and records the channel list in force when this
            // list was written.
            WriteFormatedDataTag(WaveformFileTag.BlockListPtr, fileHdrBlockListPtr);
            WriteFormatedDataTag(WaveformFileTag.ChannelListPtr, fileHdrChannelListPtr);                         // fileHdr->chanHdrPtr

            // New block list max and min time
            var newBlockMinMaxTime = new Dictionary<long, BlockEntryAccessor>();    // stores the minimum and maximum time for each channel

            // insert each 'entry' into the file buffer..
            foreach (var blockEntryInfo in blockEntries)
            {
                WriteFormatedDataTag(WaveformFileTag.BlockEntryBegin, 0L);
                var blockEntryBloc = writer.BaseStream.Position - 8;

                WriteFormatedDataTag(WaveformFileTag.ChannelId, blockEntryInfo.ChannelId);
                WriteFormatedDataTag(WaveformFileTag.BlockPtr, blockEntryInfo.FileLocation);

                WriteFormatedDataTag(WaveformFileTag.StartTime, blockEntryInfo.BufferStartTime.Ticks);
                WriteFormatedDataTag(WaveformFileTag.EndTime, blockEntryInfo.BufferEndTime.Ticks);
                WriteFormatedDataTag(WaveformFileTag.BlockEntryEnd);

                UpdatePreviousPosContainingInformation(blockEntryBloc);     //fileBlk->blkList.segLen

                // Check to see if this is the first for this id.
                if (!newBlockMinMaxTime.ContainsKey(blockEntryInfo.ChannelId))
                {
                    var blockRoot = new BlockEntryAccessor();
                    blockRoot.SetChannelId(blockEntryInfo.ChannelId);
                    // Every root for this list points at the start of this block list section.
                    blockRoot.SetFileLocation(newFileHdrBlockRoot);
                    // Sentinels chosen so the first entry's times always replace them in the min
                    // and max tests below.
                    blockRoot.SetBufferStartTime(DateTime.MaxValue);
                    blockRoot.SetBufferEndTime(DateTime.MinValue);
                    newBlockMinMaxTime[blockEntryInfo.ChannelId] = blockRoot;
                }

                // Set the minimum time this block contains (start of earliest packet in block).
                if (newBlockMinMaxTime[blockEntryInfo.ChannelId].GetBufferStartTime() > blockEntryInfo.BufferStartTime)
                    newBlockMinMaxTime[blockEntryInfo.ChannelId].SetBufferStartTime(blockEntryInfo.BufferStartTime);

                // Set the maximum time this block contains (end of latest packet in block).
                if (newBlockMinMaxTime[blockEntryInfo.ChannelId].GetBufferEndTime() < blockEntryInfo.BufferEndTime)
                    newBlockMinMaxTime[blockEntryInfo.ChannelId].SetBufferEndTime(blockEntryInfo.BufferEndTime);

            }

            WriteFormatedDataTag(WaveformFileTag.BlockListEnd);
            UpdatePreviousPosContainingInformation(blockRootStarts);

            // The header is updated only after the list is complete, so it never points to a
            // partly written section.
            fileHdrBlockListPtr = newFileHdrBlockRoot;
            UpdateFileHdrBlockListRootPtr();

            // The next interval starts at the latest end time of the entries just written.
            totalTimeStarted = blockEntries.Max(val => val.BufferEndTime);
            // Entries are cleared only after the interval start has been taken from them, because
            // Max() throws on an empty list.
            blockEntries.Clear();

            // keep the per channel block list info for the super index..
            foreach (var blockRootEntryInfo in newBlockMinMaxTime.Values)
            {
                blockRootEntries.Add(blockRootEntryInfo);
            }

            var superBlockCount = superBlockEntries.Count();

            // The post-increment counts block lists written since the last super index. The super
            // index is written once more than 500 block lists or more than 500 segments have built
            // up, which keeps those lists bounded in memory.
            if (blockEntriesInSuperBlock++ <= 500 && (superBlockCount <= 500))
            {
                return;
            }

            FlushBlockEntryInfoIntoSuperBlock();       // so we never get too big..
        }

        /// <summary>
        /// Write out any new supersection or block root sections not yet written
        /// </summary>
        private void FlushBlockEntryInfoIntoSuperBlock()
        {
            // No block list has been written since the last super index, so there is nothing new
            // to index.
            if (blockEntriesInSuperBlock < 1)
                return;

            var newFileHdrSuperIndex = writer.BaseStream.Position;
            WriteFormatedDataTag(WaveformFileTag.SuperIndexBegin, 0L);

            // tag part
            var tagPart = writer.BaseStream.Position - 8;                                   //sgi.segLen
            // Each super index points back to the previous one, so older indexes stay reachable
            // after the header moves on.
            WriteFormatedDataTag(WaveformFileTag.SuperIndexPtr, fileHdrSuperIndexPtr);

            //supersection part
            foreach (var superBlockEntryInfo in superBlockEntries)
            {
                // LatestFileTime is raised only here, from segment end times. A file that never
                // reaches a super index keeps MinValue as its latest time.
                if (superBlockEntryInfo.End > LatestFileTime)
                {
                    LatestFileTime = superBlockEntryInfo.End;
                }

                WriteFormatedDataTag(WaveformFileTag.SuperSegmentBegin, 0L);
                var superSegmentBegin = writer.BaseStream.Position - 8;                      //sgi.segLen

                WriteFormatedDataTag(WaveformFileTag.ChannelId, superBlockEntryInfo.ChannelId());
                WriteFormatedDataTag(WaveformFileTag.TicksPerSample, superBlockEntryInfo.DataOffset());
                WriteFormatedDataTag(WaveformFileTag.StartTime, superBlockEntryInfo.Start.Ticks);
                WriteFormatedDataTag(WaveformFileTag.EndTime, superBlockEntryInfo.End.Ticks);
                WriteFormatedDataTag(WaveformFileTag.SuperSegmentEnd);

                UpdatePreviousPosContainingInformation(superSegmentBegin);
            }

            //supersection ptr info..
            foreach (var blockRoot in blockRootEntries)
            {
                WriteFormatedDataTag(WaveformFileTag.SuperEntryBegin, 0L);
                var superEntryBegin = writer.BaseStream.Position - 8;

                WriteFormatedDataTag(WaveformFileTag.ChannelId, blockRoot.GetChannelId());

                WriteFormatedDataTag(WaveformFileTag.StartTime, blockRoot.GetBufferStartTime().Ticks);
                WriteFormatedDataTag(WaveformFileTag.EndTime, blockRoot.GetBufferEndTime().Ticks);

                // use the current block list when no location is set
                if (blockRoot.GetFileLocation() == 0)
                    blockRoot.SetFileLocation(fileHdrBlockListPtr);

                WriteFormatedDataTag(WaveformFileTag.BlockListPtr, blockRoot.GetFileLocation());
                WriteFormatedDataTag(WaveformFileTag.SuperEntryEnd);

                UpdatePreviousPosContainingInformation(superEntryBegin);
            }

            WriteFormatedDataTag(WaveformFileTag.SuperIndexEnd);
            UpdatePreviousPosContainingInformation(tagPart);

            // The header pointer moves only after the section is complete and its end offset is
            // filled in.
            fileHdrSuperIndexPtr = newFileHdrSuperIndex;
            UpdateFileHdrSuperIndexPtr();

            // Segments and roots are now stored in the file. Clearing them makes the next super
            // index hold only what follows.
            blockEntriesInSuperBlock = 0;
            superBlockEntries.Clear();
            blockRootEntries.Clear();
        }
        #region utilities

        /// <summary>
        /// Estimates the current file size including data not yet written to the file.
        /// </summary>
        public long EstimateCurrentFileSize()
        {
            // Length already covers everything written, including sections rewritten in place.
            long currentFileSize = writer.BaseStream.Length;

            foreach (var pair in saveInfoDict)
            {
                // Two bytes per buffered sample plus an estimated tag overhead per channel.
                // Example: 3 channels of 1000 samples each add 3 × (2000 + 50) = 6150 bytes.
                currentFileSize += pair.Value.SampleCount * 2 + 50;    //50 is a guess for the tags of a data block
            }

            // Adds per-entry and fixed estimates for the index sections still to be written.
            currentFileSize += blockEntries.Count * 50 + 500;  // 50 is guess for 3 tags and 4 location

            return currentFileSize;
        }

        /// <summary>
        /// Output a waveform file tag (plus a zero length).
        /// </summary>
        /// <param name="tag">The tag id</param>
        private void WriteFormatedDataTag(WaveformFileTag tag)
        {
            // Every tag is a 2-byte id followed by a 4-byte data length and then the data. A
            // long-valued tag therefore takes 14 bytes.
            writer.Write((short)tag);           // The tag
            // Zero-length tags mark section ends and empty values.
            writer.Write(0);                    // The length of data portion that will follow, in bytes
        }

        /// <summary>
        /// Output a waveform file tag (plus a short).
        /// </summary>
        /// <param name="tag">The tag id</param>
        /// <param name="val">A short.</param>
        private void WriteFormatedDataTag(WaveformFileTag tag, short val)
        {
            writer.Write((short)tag);           // The tag
            writer.Write(2);                    // The length of data portion that will follow, in bytes
            writer.Write(val);                  // The data
        }

        /// <summary>
        /// Output a waveform file tag (plus an int).
        /// </summary>
        /// <param name="tag">The tag id</param>
        /// <param name="val">An integer.</param>
        private void WriteFormatedDataTag(WaveformFileTag tag, int val)
        {
            writer.Write((short)tag);           // The tag
            writer.Write(4);                    // The length of data portion that will follow, in bytes
            writer.Write(val);                  // The data
        }

        /// <summary>
        /// Output a waveform file tag (plus a long).
        /// </summary>
        /// <param name="tag">The tag id</param>
        /// <param name="val">A long.</param>
        private void WriteFormatedDataTag(WaveformFileTag tag, long val)
        {
            // Callers write 0L here and back up 8 bytes to fill in the section end offset later.
            writer.Write((short)tag);           // The tag
            writer.Write(8);                    // The length of data portion that will follow, in bytes
            writer.Write(val);                  // The data
        }

        /// <summary>
        /// Output a waveform file tag (plus a float)
        /// </summary>
        /// <param name="tag">The tag id</param>
        /// <param name="val">A float.</param>
        private void WriteFormatedDataTag(WaveformFileTag tag, float val)
        {
            writer.Write((short)tag);           // The tag
            writer.Write(4);                    // The length of data portion that will follow, in bytes
            writer.Write(val);                  // The data
        }

        /// <summary>
        /// Output a waveform file tag (plus a string).
        /// </summary>
        /// <param name="tag">The tag id</param>
        /// <param name="val">A string.</param>
        private void WriteFormatedDataTag(WaveformFileTag tag, string val)
        {
            writer.Write((short)tag);           // The tag
            // The length field is the UTF-8 byte count of the string.
            var bytes = System.Text.Encoding.UTF8.GetBytes(val);
            writer.Write(bytes.Length);         // The length of data portion that will follow, in bytes
            writer.Write(bytes);                // The data
        }

        /// <summary>
        /// Writes the current position into the long value at the start of a section and then moves the
        /// pointer back to where it was
        /// </summary>
        /// <param name="startOfSection">Position in file where entry begins</param>
        private void UpdatePreviousPosContainingInformation(long startOfSection)
        {
            // Writes the current position, which is the absolute end offset of the section, into
            // the 8-byte slot. It does not write a length. Example: a section tag at offset 100
            // takes 2 bytes of tag, 4 bytes of length and an 8-byte placeholder at 106–113, so
            // startOfSection is 106. If the section ends at 180, the value 180 goes into 106.
            var lastPosition = writer.BaseStream.Position;
            writer.BaseStream.Position = startOfSection;
            // The slot holds an end offset, so a reader or Fix() can jump straight past the
            // section.
            writer.Write(lastPosition);
            // Returns to the end of the section so the next write appends instead of overwriting.
            writer.BaseStream.Position = lastPosition;
        }

        /// <summary>
        /// Closes the file if it is still open.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method. This is the point where the waveform file is finally closed and disposed.
        /// </summary>
        /// <param name="disposing">True if explicitly being disposed, false if called by the finalizer.</param>
        private void Dispose(bool disposing)
        {
            // The finalizer path does nothing, since the stream may already have been finalized.
            if (!disposing) return;
            try
            {
                if (writer != null)
                {
                    // CloseFile() flushes and sets the completed flag, so disposing counts as a
                    // proper close.
                    CloseFile();
                }
            }
            catch (IOException)
            {
                // On an IO failure the stream is still released before rethrowing, so the file
                // handle is not held open.
                if (writer != null)
                {
                    writer.Close();
                    writer.Dispose();
                }
                writer = null;

                throw;
            }
        }

        /// <summary>
        /// Writes out the buffered channel data and closes the file without writing the final index.
        /// </summary>
        internal void ForceClose()
        {
            if (writer != null)
            {
                lock (writerLock)
                {
                    foreach (var pair in saveInfoDict)
                    {
                        FlushChannelDataAtIndex(pair.Key);
                    }
                }

                // Only data blocks are written. The header pointers, block list and super index
                // are left as they were, and the completed flag stays 0, so a later Fix() can
                // rebuild the indexes.
                writer.Dispose();
                writer = null;
            }

            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
