/*
 * Reads a tagged binary waveform file and serves its per-channel sample data by time.
 * OpenWaveformFile checks the signature, reads the header tags into pointer fields and metadata,
 * then follows the linked chain of channel lists into m_channelDefs, keyed by each list's file
 * position. CalculateAvailableSegments follows the super index chain and then scans the block list
 * and the data blocks written after it, collecting SegmentIndex summaries and widening the file's
 * time range. GetSamples resolves each time to a block entry through FindBlockEntry, decodes that
 * block through ReadDataBlock or takes it from the sample cache, and copies the values out. Every
 * read method moves the single m_inputFile position, so OpenWaveformFile must run first, and calls
 * on one instance must not interleave.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Garrezo.WaveformFile
{
    /// <summary>
    /// Owns one input stream and the index structures built from it; nothing is read until
    /// OpenWaveformFile succeeds, and CloseFile drops both the stream and the indexes.
    /// </summary>
    public class WaveformFileReader : IDisposable
    {
        /// <summary>
        /// The first four bytes of the file, read by BinaryReader as a little-endian uint, must
        /// equal this value or ReadHeaderInfo throws before any tag is parsed.
        /// </summary>
        private const uint WAVEFORMFILE_SIGNATURE = 2857719215u;
        /// <summary>
        /// These are the only FileVersion values for which OpenWaveformFile returns true.
        /// </summary>
        private const int FILE_VERSION_1 = 1;
        private const int FILE_VERSION_2 = 2;

        /// <summary>
        /// Opened through FileAccess and shared by every read method, each of which sets Position
        /// itself before reading; it is null after CloseFile.
        /// </summary>
        private System.IO.Stream m_inputFile;
        /// <summary>
        /// Keyed by the file position where each channel list starts, which is also the value block
        /// entries carry in ChannelListLocation; key 0 additionally maps to the last list in the
        /// chain.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<long, ChannelDefinitions> m_channelDefs = new System.Collections.Generic.Dictionary<long, ChannelDefinitions>();
        /// <summary>
        /// Per-channel entries loaded from block lists by ReadBlockListAt; FindBlockEntry consults
        /// these first and adds to them on demand.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<long, DataSegmentBuffer> m_blockList = new System.Collections.Generic.Dictionary<long, DataSegmentBuffer>();
        /// <summary>
        /// Used whenever CustomFileAccess is left null.
        /// </summary>
        private readonly FileAccessProvider m_defaultFileAccess = new FileAccessProvider();
        /// <summary>
        /// Gets one SegmentIndex from every ReadSuperIndexAt call, plus one from the end of
        /// BuildHelperSuperBlockList for data found past the indexed part.
        /// </summary>
        private readonly System.Collections.Generic.List<SegmentIndex> m_superBlockInfo = new System.Collections.Generic.List<SegmentIndex>();
        /// <summary>
        /// Decoded sample blocks: GetSamples looks here before reading a block, and ReadDataBlock
        /// passes every decoded block to it.
        /// </summary>
        private readonly SampleCache m_dataBlockList = new SampleCache();
        /// <summary>
        /// Entries for data blocks found by walking the blocks themselves rather than a block list;
        /// FindBlockEntry scans them as its last resort.
        /// </summary>
        private readonly System.Collections.Generic.List<BlockEntryInfo> m_blockInfoVector = new System.Collections.Generic.List<BlockEntryInfo>();
        /// <summary>
        /// Built on the first HasChannelID call and reused afterwards; CloseFile resets it to null
        /// so it is rebuilt.
        /// </summary>
        private System.Collections.Generic.List<long> m_channelIds;
        /// <summary>
        /// The "Location"/"Position" fields hold where a pointer tag sits in the header (its
        /// TagRecord.Offset), not where it points.
        /// </summary>
        private long m_channelListLocation;
        private long m_blockListLocation;
        private long m_superIndexLocation;
        private long m_earlyTimeLocation;
        private long m_lateTimeLocation;
        /// <summary>
        /// The "Offset" fields hold the pointer values themselves, i.e. where the channel list,
        /// block list and super index chains begin.
        /// </summary>
        private long m_channelListOffset;
        private long m_blockListOffset;
        private long m_superIndexOffset;
        private long m_acqCompletedLocation;
        private System.DateTime m_earliestFileTime;
        private System.DateTime m_latestFileTime;
        private long m_subjectId;
        private string m_subjectName;
        private string m_localTimeZoneID;
        private string m_filePath;
        private int m_acqSuccessfullyCompleted;

        /// <summary>
        /// Returns the header position of the channel list pointer tag; the target of that pointer
        /// is GetChannelListOffset.
        /// </summary>
        internal long GetChannelListPosition() => m_channelListLocation;

        private void SetChannelListPosition(long value)
        {
            m_channelListLocation = value;
        }

        internal long GetBlockListPosition() => m_blockListLocation;

        private void SetBlockListPosition(long value)
        {
            m_blockListLocation = value;
        }

        internal long GetSuperIndexPosition() => m_superIndexLocation;

        private void SetSuperIndexPosition(long value)
        {
            m_superIndexLocation = value;
        }

        internal long GetEarliestFileTimePosition() => m_earlyTimeLocation;

        private void SetEarliestFileTimePosition(long value)
        {
            m_earlyTimeLocation = value;
        }

        internal long GetLatestFileTimePosition() => m_lateTimeLocation;

        private void SetLatestFileTimePosition(long value)
        {
            m_lateTimeLocation = value;
        }

        internal long GetChannelListOffset() => m_channelListOffset;

        private void SetChannelListOffset(long value)
        {
            m_channelListOffset = value;
        }

        internal long GetBlockListOffset() => m_blockListOffset;

        private void SetBlockListOffset(long value)
        {
            m_blockListOffset = value;
        }

        internal long GetSuperIndexOffset() => m_superIndexOffset;

        private void SetSuperIndexOffset(long value)
        {
            m_superIndexOffset = value;
        }

        internal long GetAcquisitionCompletedPosition() => m_acqCompletedLocation;

        private void SetAcquisitionCompletedPosition(long value)
        {
            m_acqCompletedLocation = value;
        }

        internal int GetAcquisitionCount() => m_acqSuccessfullyCompleted;

        private void SetAcquisitionCount(int value)
        {
            m_acqSuccessfullyCompleted = value;
        }

        public ICustomFileAccess CustomFileAccess { get; set; } = null;

        private ICustomFileAccess FileAccess => CustomFileAccess ?? m_defaultFileAccess;

        public bool OpenWaveformFile(String filePath)
        {
            // Latest starts at MinValue and earliest at MaxValue, so the first real time compared
            // in BuildHelperSuperBlockList replaces each of them; header time tags overwrite these
            // if present.
            this.SetLatestFileTime(System.DateTime.MinValue);
            this.SetEarliestFileTime(System.DateTime.MaxValue);
            this.SetChannelListPosition(0);
            this.SetBlockListPosition(0);
            this.SetChannelListOffset(0);
            this.SetBlockListOffset(0);
            // Read-only access with FileShare.ReadWrite allows the file to stay open for writing
            // through other handles while it is read here.
            m_inputFile = FileAccess.CustomOpenFile(filePath, System.IO.FileAccess.Read, FileShare.ReadWrite);
            this.SetFilePath(filePath);
            // For an empty file the acquisition count is reset and the stream closed before any
            // header parsing, and the call returns false.
            if (0L == m_inputFile.Length)
            {
                this.SetAcquisitionCount(0);
                m_inputFile.Close();
                return false;
            }

            // The header has to be read first because ReadChannelListInfo starts from the channel
            // list offset it sets; a wrong signature or a missing channel list pointer throws out
            // of this method instead of returning false.
            ReadHeaderInfo();
            ReadChannelListInfo();
            // A version other than 1 or 2, including the initial 0 when the header has no version
            // tag, returns false after the channel lists have already been loaded and with the
            // stream still open.
            if (FileVersion == FILE_VERSION_2 || FileVersion == FILE_VERSION_1)
                return true;
            else
                return false;
        }

        public int FileVersion { get; set; } = 0;

        public DateTime EarliestFileTime => this.m_earliestFileTime;

        private void SetEarliestFileTime(DateTime value)
        {
            this.m_earliestFileTime = value;
        }

        public DateTime LatestFileTime => this.m_latestFileTime;

        private void SetLatestFileTime(DateTime value)
        {
            this.m_latestFileTime = value;
        }

        public long SubjectId => this.m_subjectId;

        private void SetSubjectId(long value)
        {
            this.m_subjectId = value;
        }

        public String SubjectName => this.m_subjectName;

        private void SetSubjectName(String value)
        {
            this.m_subjectName = value;
        }

        public String TimeZoneID => this.m_localTimeZoneID;

        private void SetTimeZoneID(String value)
        {
            this.m_localTimeZoneID = value;
        }

        public string FilePath => this.m_filePath;

        private void SetFilePath(String value)
        {
            this.m_filePath = value;
        }

        /// <summary>
        /// The time chooses the block entry, and that entry's ChannelListLocation chooses which
        /// channel list's definition applies, so the same channel can resolve to different
        /// definitions at different times.
        /// </summary>
        internal ChannelDefinition FindChannelDefinition(long channelId, DateTime time)
        {
            BlockEntryInfo blockInfo = this.FindBlockEntry(channelId, time);
            if (null == blockInfo)
            {
                return null;
            }
            ChannelDefinitions channelDefs = m_channelDefs[blockInfo.ChannelListLocation];
            return channelDefs.GetChannelDef(channelId);
        }

        /// <summary>
        /// Returns null when no block entry covers the time or when the channel's storage is not
        /// the scaled-short kind.
        /// </summary>
        public System.Tuple<Int16, Int16> GetChannelAdRange(long channelId, System.DateTime time)
        {
            ChannelDefinition chanDef = this.FindChannelDefinition(channelId, time);
            if (null == chanDef)
                return null;

            var storageInfo = chanDef.DataStorageInfo as ScaledShortStorageInfo;
            if (null == storageInfo)
                return null;

            return System.Tuple.Create(storageInfo.AdLow, storageInfo.AdHigh);
        }

        /// <summary>
        /// Same lookup as GetChannelAdRange, returning the low and high scale values instead of the
        /// raw limits.
        /// </summary>
        public System.Tuple<float, float> GetChannelScalingInfo(long channelId, System.DateTime time)
        {
            ChannelDefinition chanDef = this.FindChannelDefinition(channelId, time);
            if (null == chanDef)
                return null;

            var storageInfo = chanDef.DataStorageInfo as ScaledShortStorageInfo;
            if (null == storageInfo)
                return null;

            return System.Tuple.Create(storageInfo.LowScale, storageInfo.HighScale);
        }

        /// <summary>
        /// ReadSuperIndexAt stores each segment's TicksPerSample tag through DataOffset, and the
        /// first SegmentIndex whose range contains the channel and time supplies the value here;
        /// TimeSpan.MinValue means no index matched, which is always the case before
        /// CalculateAvailableSegments.
        /// </summary>
        public TimeSpan GetTicksPerSample(long chan, DateTime time)
        {
            foreach (SegmentIndex superBlock in this.m_superBlockInfo)
            {
                if (superBlock.IsWithinRange(chan, time))
                {
                    return new TimeSpan(superBlock.GetFirstSegmentOffset(chan));
                }
            }
            return TimeSpan.MinValue;
        }

        private void ReadHeaderInfo()
        {
            // This reader is left undisposed; disposing a BinaryReader also closes the stream it
            // wraps, which the rest of the class still reads.
            BinaryReader reader = new BinaryReader(m_inputFile);
            uint fileSignature = reader.ReadUInt32();
            if (WAVEFORMFILE_SIGNATURE != fileSignature)
                throw new Exception(ResourceStrings.go(535117738));
            // Each pointer tag yields two values: chunk.Offset, where the tag itself lies, and its
            // payload, the position it points to.
            foreach (TagRecord chunk in SegmentTagParser.ReadTagSequence(m_inputFile, WaveformFileTag.HeaderBegin))
            {
                if (chunk.Tag == WaveformFileTag.FileVersion)
                {
                    FileVersion = chunk.AsInt32();
                }

                if (chunk.Tag == WaveformFileTag.ChannelListPtr)
                {
                    SetChannelListPosition(chunk.Offset);
                    SetChannelListOffset(chunk.AsInt64());
                }

                if (chunk.Tag == WaveformFileTag.BlockListPtr)
                {
                    SetBlockListPosition(chunk.Offset);
                    SetBlockListOffset(chunk.AsInt64());
                }
                if (chunk.Tag == WaveformFileTag.SuperIndexPtr)
                {
                    SetSuperIndexPosition(chunk.Offset);
                    SetSuperIndexOffset(chunk.AsInt64());
                }

                if (chunk.Tag == WaveformFileTag.EarliestFileTime)
                {
                    SetEarliestFileTimePosition(chunk.Offset);
                    SetEarliestFileTime(chunk.AsDateTime());
                }

                if (chunk.Tag == WaveformFileTag.LatestFileTime)
                {
                    SetLatestFileTimePosition(chunk.Offset);
                    SetLatestFileTime(chunk.AsDateTime());
                }
                // SubjectIdInt and SubjectId both set the same field, so whichever of the two
                // comes later in the header wins.
                if (chunk.Tag == WaveformFileTag.SubjectIdInt)
                {
                    SetSubjectId(chunk.AsInt32());
                }

                if (chunk.Tag == WaveformFileTag.SubjectId)
                {
                    SetSubjectId(chunk.AsInt64());
                }

                if (chunk.Tag == WaveformFileTag.SubjectName)
                {
                    SetSubjectName(chunk.AsString());
                }

                if (chunk.Tag == WaveformFileTag.LocalTimeZoneID)
                {
                    SetTimeZoneID(chunk.AsString());
                }
                if (chunk.Tag == WaveformFileTag.AcqSuccessfullyCompleted)
                {
                    SetAcquisitionCompletedPosition(chunk.Offset);
                    SetAcquisitionCount(chunk.AsInt32());
                }
            }
        }

        /// <summary>
        /// A zero channel list offset means the header had no ChannelListPtr tag, which is treated
        /// as a broken file.
        /// </summary>
        private void ReadChannelListInfo()
        {
            if (GetChannelListOffset() == 0)
            {
                throw new Exception(ResourceStrings.go(535117712));
            }
            // Each ReadChannelList call returns the next list's position, and 0 ends the chain;
            // for example, a header pointing at 1000 whose list there links to 5000, with no link
            // at 5000, stores lists under 1000, 5000 and 0.
            for (long nextChannelList = GetChannelListOffset(); 0 != nextChannelList; nextChannelList = ReadChannelList(nextChannelList))
            {
            }
        }

        /// <summary>
        /// Reads one channel list: each ChannelBegin and StorageInfoBegin tag carries the offset
        /// where its section ends, and later tags count as part of that section only while their
        /// offset is at or below that end.
        /// </summary>
        private long ReadChannelList(long filePosition)
        {
            long nextChannelList = 0;
            m_inputFile.Position = filePosition;
            ChannelDefinitions channelDefs = new ChannelDefinitions();
            ChannelDefinition chanDef = null;
            ScaledShortStorageInfo scaledStorageInfo = null;
            // -1 marks "no channel open" and "no storage section open"; a channel whose ChannelId
            // tag is missing is still added, under id -1.
            long chanId = -1;
            long chanDefEnd = (long)-1;
            long endStorageInfo = (long)-1;
            foreach (TagRecord chunk in SegmentTagParser.ReadTagSequence(m_inputFile, WaveformFileTag.ChanListBegin))
            {
                // Inside a channel list this tag links to the next channel list rather than being
                // the header pointer.
                if (chunk.Tag == WaveformFileTag.ChannelListPtr)
                {
                    nextChannelList = chunk.AsInt64();
                }

                if (chunk.Tag == WaveformFileTag.ChannelBegin)
                {
                    chanDef = new ChannelDefinition();
                    chanDefEnd = chunk.AsInt64();
                }
                if (null != chanDef && chunk.Offset <= chanDefEnd)
                {
                    if (chunk.Tag == WaveformFileTag.ChannelIdInt)
                    {
                        chanId = chunk.AsInt32();
                    }

                    if (chunk.Tag == WaveformFileTag.ChannelId)
                    {
                        chanId = chunk.AsInt64();
                    }

                    if (chunk.Tag == WaveformFileTag.TicksPerSample)
                    {
                        chanDef.InterSampleSpan = chunk.AsTimeSpan();
                    }

                    if (chunk.Tag == WaveformFileTag.StorageInfoBegin)
                    {
                        // Storage tags are applied only if the new definition's existing
                        // DataStorageInfo is a ScaledShortStorageInfo; otherwise scaledStorageInfo
                        // stays null and the whole storage section is skipped.
                        scaledStorageInfo = chanDef.DataStorageInfo as ScaledShortStorageInfo;
                        endStorageInfo = chunk.AsInt64();
                    }
                    if (null != scaledStorageInfo && chunk.Offset <= endStorageInfo)
                    {
                        if (chunk.Tag == WaveformFileTag.StorageInfoType)
                        {
                            int storageType = chunk.AsInt32();
                            // A number outside DataStorageMethod becomes the enum's default value
                            // rather than an undefined cast, and anything that is not ScaledShorts
                            // throws.
                            DataStorageMethod storageMethod = Enum.IsDefined(typeof(DataStorageMethod), storageType) ? (DataStorageMethod)storageType : default(DataStorageMethod);
                            if (storageMethod != DataStorageMethod.ScaledShorts)
                            {
                                throw new Exception(ResourceStrings.go(535117803));
                            }
                        }

                        if (chunk.Tag == WaveformFileTag.AdLow)
                        {
                            scaledStorageInfo.AdLow = chunk.AsInt16();
                        }

                        if (chunk.Tag == WaveformFileTag.AdHigh)
                        {
                            scaledStorageInfo.AdHigh = chunk.AsInt16();
                        }

                        if (chunk.Tag == WaveformFileTag.LowScale)
                        {
                            scaledStorageInfo.LowScale = chunk.AsSingle();
                        }

                        if (chunk.Tag == WaveformFileTag.HighScale)
                        {
                            scaledStorageInfo.HighScale = chunk.AsSingle();
                        }

                        if (chunk.Tag == WaveformFileTag.StorageInfoEnd)
                        {
                            // Closing the storage section here stops later tags in the same
                            // channel from being taken as storage values.
                            scaledStorageInfo = null;
                            endStorageInfo = (long)-1;
                        }
                    }

                    if (chunk.Tag == WaveformFileTag.ChannelEnd)
                    {
                        // The definition is committed only at ChannelEnd within the channel's
                        // range; a channel cut off before its end tag is dropped.
                        channelDefs.AddChannelDef(chanId, chanDef);
                        chanDef = null;
                        chanId = -1;
                        chanDefEnd = (long)-1;
                    }
                }
            }
            // Storing the last list again under key 0 lets block entries with a
            // ChannelListLocation of 0 (no ChannelListPtr in their block list) resolve to it.
            m_channelDefs[filePosition] = channelDefs;
            if (0L == nextChannelList)
            {
                m_channelDefs[0] = channelDefs;
            }
            return nextChannelList;
        }

        public bool HasChannelID(long channelID)
        {
            if (null == m_channelIds)
            {
                // Distinct ids across every channel list; channel lists are only read by
                // OpenWaveformFile, so the cached list stays current until CloseFile.
                this.m_channelIds = this.m_channelDefs.Values.SelectMany<ChannelDefinitions, long>(x => x.ChannelIds).Distinct<long>().ToList<long>();
            }
            return this.m_channelIds.Contains(channelID);
        }

        public IEnumerable<long> GetChannelIds()
        {
            // Recomputed on every call, distinct across all channel lists, in ascending order.
            return this.m_channelDefs.Values.SelectMany<ChannelDefinitions, long>(x => x.ChannelIds).Distinct<long>().OrderBy<long, long>(invoker => invoker);
        }

        /// <summary>
        /// Applies each channel list's scaling to Int16.MinValue and keeps the smallest result;
        /// returns float.MaxValue when no list defines the channel with scaled-short storage.
        /// </summary>
        public float GetScaledNanAlternative(long channelId)
        {
            float minScaling = float.MaxValue;
            foreach (
                var chanDef in
                    this.m_channelDefs.Values.Select<ChannelDefinitions, ChannelDefinition>(
                        input => input.GetChannelDef(channelId)))
            {
                if (null != chanDef)
                {
                    ScaledShortStorageInfo storageInfo = chanDef.DataStorageInfo as ScaledShortStorageInfo;
                    if (null != storageInfo)
                    {
                        minScaling = Math.Min(minScaling, storageInfo.ScaleRaw(Int16.MinValue));
                    }
                }
            }
            return minScaling;
        }

        /// <summary>
        /// Mirror of GetScaledNanAlternative using Int16.MaxValue and the largest result;
        /// float.MinValue when the channel is absent everywhere.
        /// </summary>
        public float GetGlobalMaxPossibleValue(long channelId)
        {
            float maxScaling = float.MinValue;
            foreach (ChannelDefinition chanDef in this.m_channelDefs.Values.Select<ChannelDefinitions, ChannelDefinition>(x => x.GetChannelDef(channelId)))
            {
                if (null != chanDef)
                {
                    ScaledShortStorageInfo storageInfo = chanDef.DataStorageInfo as ScaledShortStorageInfo;
                    if (null != storageInfo)
                    {
                        maxScaling = Math.Max(maxScaling, storageInfo.ScaleRaw(Int16.MaxValue));
                    }
                }
            }
            return maxScaling;
        }

        /// <summary>
        /// Each call appends new SegmentIndex entries to m_superBlockInfo alongside those from
        /// earlier calls; with a zero header offset only the helper scan runs.
        /// </summary>
        public void CalculateAvailableSegments()
        {
            long nextSuperIndex = this.GetSuperIndexOffset();
            while (0L != nextSuperIndex)
            {
                nextSuperIndex = this.ReadSuperIndexAt(nextSuperIndex);
            }
            this.BuildHelperSuperBlockList();
        }

        /// <summary>
        /// Returns false when a tag read runs into the end of the file or any exception occurs, and
        /// true when there is nothing past the indexed part or the scan completes; exceptions are
        /// never rethrown.
        /// </summary>
        public bool BuildHelperSuperBlockList()
        {
            TagRecord invoker;
            BlockCollector segment;

            try
            {
                if (0 == this.m_inputFile.Length)
                {
                    throw new Exception(ResourceStrings.go(535117768));
                }
                // After the super index chain has been read, a position already at the end means
                // no unindexed data follows.
                if (this.m_inputFile.Length <= this.m_inputFile.Position)
                {
                    return true;
                }

                // Widens the file's time range with each SegmentIndex's earliest start and latest
                // end for every known channel.
                List<long> channelIds = this.m_channelDefs.Values.SelectMany<ChannelDefinitions, long>(x => x.ChannelIds).Distinct<long>().ToList<long>();
                foreach (long channelId in channelIds)
                {
                    foreach (var superBlockList in this.m_superBlockInfo)
                    {
                        System.DateTime latestEnd = superBlockList.LatestEnd(channelId);
                        System.DateTime earliestStart = superBlockList.EarliestStart(channelId);
                        if (this.LatestFileTime < latestEnd)
                        {
                            this.SetLatestFileTime(latestEnd);
                        }
                        if (this.EarliestFileTime > earliestStart || this.EarliestFileTime == System.DateTime.MinValue)
                        {
                            this.SetEarliestFileTime(earliestStart);
                        }
                    }
                }

                if (this.GetSuperIndexOffset() != 0)
                {
                    // Begin tags carry the offset where their section ends, as in ReadChannelList,
                    // so this moves past the super index that the header points to.
                    this.m_inputFile.Position = this.GetSuperIndexOffset();
                    TagRecord superIndexTag = SegmentTagParser.ReadTagHeader(this.m_inputFile);
                    this.m_inputFile.Position = superIndexTag.AsInt64();
                    if (this.m_inputFile.Length <= this.m_inputFile.Position)
                    {
                        return true;
                    }
                }
                else
                {
                    // Without a super index the range goes back to its empty sentinel values, so
                    // only the blocks found below set it.
                    this.SetLatestFileTime(System.DateTime.MinValue);
                    this.SetEarliestFileTime(System.DateTime.MaxValue);
                }

                long index = this.m_inputFile.Position;
                // Skips from tag to tag by jumping to each tag's end value until a DataBlockBegin
                // appears, with index keeping that tag's start; for example, a tag at 4000 ending
                // at 4200 followed by a DataBlockBegin at 4200 leaves index at 4200.
                invoker = SegmentTagParser.ReadTagHeader(this.m_inputFile);
                // A tag whose offset equals the stream length means the read reached the end of
                // the file, and the scan reports failure.
                if (invoker.Offset == this.m_inputFile.Length)
                {
                    return false;
                }
                this.m_inputFile.Position = invoker.AsInt64();

                while (this.m_inputFile.Position < this.m_inputFile.Length && invoker.Tag != WaveformFileTag.DataBlockBegin)
                {
                    index = this.m_inputFile.Position;
                    invoker = SegmentTagParser.ReadTagHeader(this.m_inputFile);
                    if (invoker.Offset == this.m_inputFile.Length)
                    {
                        return false;
                    }
                    this.m_inputFile.Position = invoker.AsInt64();
                }
                if (this.m_inputFile.Position >= this.m_inputFile.Length || invoker.Tag != WaveformFileTag.DataBlockBegin)
                {
                    return true;
                }
                long dataBlockLoc = index;
                // Blocks found here are collected against the channel list stored at the highest
                // file position.
                ChannelDefinitions channelDef = this.m_channelDefs[this.m_channelDefs.Keys.Max()];
                segment = new BlockCollector(channelDef);
                this.m_blockInfoVector.Clear();
                // The block list is used only when it lies after the super index: its chain is
                // followed while each list sits at or after the first data block, and the data
                // block walk then resumes just past the block list the header points to.
                if (0 != this.GetBlockListOffset() && this.GetBlockListOffset() > this.GetSuperIndexOffset())
                {
                    this.m_inputFile.Position = this.GetBlockListOffset();
                    while (this.m_inputFile.Position != 0 && this.m_inputFile.Position >= dataBlockLoc)
                    {
                        this.m_inputFile.Position = this.ReadBlockListAt(this.m_inputFile.Position, segment);
                    }
                    this.m_inputFile.Position = this.GetBlockListOffset();
                    invoker = SegmentTagParser.ReadTagHeader(this.m_inputFile);
                    this.m_inputFile.Position = invoker.AsInt64();
                }
                else
                {
                    // Without such a block list the walk starts at the first data block found
                    // above.
                    this.m_inputFile.Position = dataBlockLoc;
                }
                if (this.m_inputFile.Position < this.m_inputFile.Length)
                {
                    this.m_inputFile.Position = this.ReadDataBlockChainAt(this.m_inputFile.Position, segment);
                }
                // The collector's two times can only widen the file's range here, never narrow it.
                if (segment.vc() < this.EarliestFileTime)
                {
                    this.SetEarliestFileTime(segment.vc());
                }
                if (segment.hg() > this.LatestFileTime)
                {
                    this.SetLatestFileTime(segment.hg());
                }
                this.m_superBlockInfo.Add(segment.hf());

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public IEnumerable<TimeSegment> GetChannelTimeSegments(long channelID)
        {
            // Gathers every segment of the channel from all indexes; the query is deferred until
            // SortAndJoinSegments enumerates it, and yields nothing for an unknown channel.
            IEnumerable<TimeSegment> timeSegments = this.m_superBlockInfo.SelectMany<SegmentIndex, ChannelSegment>((SegmentIndex x) => x.AllSegments().Where(s => s.ChannelId() == channelID)).Select<ChannelSegment, TimeSegment>((ChannelSegment j) =>
            {
                return new TimeSegment()
                {
                    Start = j.Start,
                    End = j.End
                };
            });
            return TimeSegment.SortAndJoinSegments(timeSegments);
        }

        /// <summary>
        /// Reads one block list, registers each complete entry under its channel and, when a
        /// collector is given, in the collector too; returns the next block list's position, 0 when
        /// there is none.
        /// </summary>
        internal long ReadBlockListAt(long filePosition, BlockCollector segment)
        {
            BlockEntryInfo blockInfo;
            long nextBlockList = 0;
            long chanlstPtr = 0;
            long blockEnd = 0;
            blockEnd = 0;
            blockInfo = null;
            m_inputFile.Position = filePosition;
            foreach (TagRecord chunk in SegmentTagParser.ReadTagSequence(m_inputFile, WaveformFileTag.BlockListBegin))
            {
                if (chunk.Tag == WaveformFileTag.BlockListPtr)
                {
                    nextBlockList = chunk.AsInt64();
                }

                if (chunk.Tag == WaveformFileTag.ChannelListPtr)
                {
                    // Entries take chanlstPtr when they end, so a ChannelListPtr tag placed after
                    // an entry does not apply to it; with no such tag they get 0, which maps to
                    // the last channel list.
                    chanlstPtr = chunk.AsInt64();
                }

                if (chunk.Tag == WaveformFileTag.BlockEntryBegin)
                {
                    blockEnd = chunk.AsInt64();
                    blockInfo = new BlockEntryInfo();
                }
                if (null != blockInfo)
                {
                    if (chunk.Tag == WaveformFileTag.ChannelIdInt)
                    {
                        blockInfo.ChannelId = chunk.AsInt32();
                    }

                    if (chunk.Tag == WaveformFileTag.ChannelId)
                    {
                        blockInfo.ChannelId = chunk.AsInt64();
                    }
                    if (chunk.Tag == WaveformFileTag.BlockPtr)
                    {
                        blockInfo.FileLocation = chunk.AsInt64();
                    }
                    if (chunk.Tag == WaveformFileTag.StartTime)
                    {
                        blockInfo.BufferStartTime = chunk.AsDateTime();
                    }
                    if (chunk.Tag == WaveformFileTag.EndTime)
                    {
                        blockInfo.BufferEndTime = chunk.AsDateTime();
                    }
                    // An entry is committed only when its end tag falls within the range given by
                    // its BlockEntryBegin.
                    if (chunk.Tag == WaveformFileTag.BlockEntryEnd && chunk.Offset <= blockEnd)
                    {
                        if (!this.m_blockList.ContainsKey(blockInfo.ChannelId))
                        {
                            this.m_blockList[blockInfo.ChannelId] = new DataSegmentBuffer
                            {
                                ChannelId = blockInfo.ChannelId
                            };
                        }
                        blockInfo.ChannelListLocation = chanlstPtr;
                        // Recording the list's own position ties every entry back to the block
                        // list it came from.
                        blockInfo.BlockListLocation = filePosition;
                        this.m_blockList[blockInfo.ChannelId].AddSegmentInfo(blockInfo);
                        if (null != segment)
                        {
                            segment.hf(blockInfo);
                        }
                        blockInfo = null;
                        blockEnd = 0;
                    }
                }
            }
            if (null != segment)
            {
                segment.vd();
            }
            return nextBlockList;
        }

        /// <summary>
        /// Walks data blocks written one after another, each DataBlockBegin payload giving the next
        /// block's start, and returns the position after the last block read; entries get the
        /// header's channel list and a block list location of 0.
        /// </summary>
        internal long ReadDataBlockChainAt(long filePosition, BlockCollector segment)
        {
            m_inputFile.Position = filePosition;
            if (filePosition >= m_inputFile.Length)
            {
                return filePosition;
            }
            long blockPosition = filePosition;
            while (SegmentTagParser.ReadTagHeader(m_inputFile).Tag == WaveformFileTag.DataBlockBegin)
            {
                // ReadTagHeader above consumed the begin tag, so the position is rewound for
                // ReadTagSequence to start from it.
                m_inputFile.Position = filePosition;
                BlockEntryInfo blockInfo = new BlockEntryInfo();
                blockInfo.FileLocation = filePosition;
                foreach (TagRecord chunk in SegmentTagParser.ReadTagSequence(m_inputFile, WaveformFileTag.DataBlockBegin))
                {
                    if (chunk.Tag == WaveformFileTag.ChannelIdInt)
                    {
                        blockInfo.ChannelId = chunk.AsInt32();
                    }

                    if (chunk.Tag == WaveformFileTag.ChannelId)
                    {
                        blockInfo.ChannelId = chunk.AsInt64();
                    }

                    if (chunk.Tag == WaveformFileTag.StartTime)
                    {
                        blockInfo.BufferStartTime = chunk.AsDateTime();
                    }
                    if (chunk.Tag == WaveformFileTag.EndTime)
                    {
                        blockInfo.BufferEndTime = chunk.AsDateTime();
                    }
                    if (chunk.Tag == WaveformFileTag.DataBlockBegin)
                    {
                        // Updating filePosition inside the loop carries the next block's start out
                        // of this block's tags.
                        filePosition = chunk.AsInt64();
                    }
                }
                blockInfo.ChannelListLocation = GetChannelListOffset();
                blockInfo.BlockListLocation = 0;
                if (null != segment)
                {
                    segment.hf(blockInfo);
                    // Entries reach m_blockInfoVector only when a collector is passed.
                    m_blockInfoVector.Add(blockInfo);
                }
                // The walk stops at the first position at or past the end of the stream, or at the
                // first tag there that is not a DataBlockBegin.
                blockPosition = m_inputFile.Position = filePosition;
                if (filePosition >= m_inputFile.Length)
                {
                    break;
                }
            }
            if (null != segment)
            {
                segment.vd();
            }
            return blockPosition;
        }

        internal List<ChannelSegment> GetLatestSuperBlockSegments()
        {
            // Uses the most recently appended SegmentIndex, which is the helper one only if
            // BuildHelperSuperBlockList got to its last step; returns null when none exist.
            if (this.m_superBlockInfo.Count() == 0)
            {
                return null;
            }
            return this.m_superBlockInfo[this.m_superBlockInfo.Count - 1].AllSegments().ToList<ChannelSegment>();
        }

        internal List<BlockEntryAccessor> GetLatestSuperBlockEntries()
        {
            if (this.m_superBlockInfo.Count() == 0)
            {
                return null;
            }
            return this.m_superBlockInfo[this.m_superBlockInfo.Count - 1].AllTags().ToList<BlockEntryAccessor>();
        }

        internal List<BlockEntryInfo> GetBlockEntries()
        {
            // Returns the reader's own list, which the next BuildHelperSuperBlockList clears and
            // refills.
            return this.m_blockInfoVector;
        }

        /// <summary>
        /// A super index holds two record kinds: segments summarizing a channel's time span and
        /// sample spacing, and entries pointing to the block list covering a channel and time; tags
        /// shared by both go to whichever record is open.
        /// </summary>
        internal long ReadSuperIndexAt(long filePosition)
        {
            ChannelSegment superBlockInfo;
            long nextSuperBlock = 0;
            long superBlockEnd = 0;
            long superIndexEnd = 0;
            SegmentIndex superBlockVector = new SegmentIndex();
            superBlockInfo = null;
            BlockEntryAccessor superIndex = null;
            m_inputFile.Position = filePosition;
            foreach (TagRecord chunk in SegmentTagParser.ReadTagSequence(m_inputFile, WaveformFileTag.SuperIndexBegin))
            {
                if (chunk.Tag == WaveformFileTag.SuperIndexPtr)
                {
                    nextSuperBlock = chunk.AsInt64();
                }

                if (chunk.Tag == WaveformFileTag.SuperSegmentBegin)
                {
                    superBlockEnd = chunk.AsInt64();
                    superBlockInfo = new ChannelSegment();
                }
                if (chunk.Tag == WaveformFileTag.ChannelIdInt && null != superBlockInfo)
                {
                    superBlockInfo.ChannelId(chunk.AsInt32());
                }

                if (chunk.Tag == WaveformFileTag.ChannelId && null != superBlockInfo)
                {
                    superBlockInfo.ChannelId(chunk.AsInt64());
                }

                if (chunk.Tag == WaveformFileTag.TicksPerSample && null != superBlockInfo)
                {
                    // The sample interval is stored through DataOffset, which GetTicksPerSample
                    // later reads back as ticks.
                    superBlockInfo.DataOffset(chunk.AsInt64());
                }

                if (chunk.Tag == WaveformFileTag.StartTime && null != superBlockInfo)
                {
                    superBlockInfo.Start = chunk.AsDateTime();
                }

                if (chunk.Tag == WaveformFileTag.EndTime && null != superBlockInfo)
                {
                    superBlockInfo.End = chunk.AsDateTime();
                }

                if (chunk.Tag == WaveformFileTag.SuperSegmentEnd && null != superBlockInfo && chunk.Offset <= superBlockEnd)
                {
                    superBlockVector.AddSegment(superBlockInfo);
                    superBlockInfo = null;
                    superBlockEnd = 0;
                }
                if (chunk.Tag == WaveformFileTag.SuperEntryBegin)
                {
                    superIndexEnd = chunk.AsInt64();
                    superIndex = new BlockEntryAccessor();
                }
                if (chunk.Tag == WaveformFileTag.ChannelIdInt && null != superIndex)
                {
                    superIndex.SetChannelId(chunk.AsInt32());
                }

                if (chunk.Tag == WaveformFileTag.ChannelId && null != superIndex)
                {
                    superIndex.SetChannelId(chunk.AsInt64());
                }

                if (chunk.Tag == WaveformFileTag.StartTime && null != superIndex)
                {
                    superIndex.SetBufferStartTime(chunk.AsDateTime());
                }

                if (chunk.Tag == WaveformFileTag.EndTime && null != superIndex)
                {
                    superIndex.SetBufferEndTime(chunk.AsDateTime());
                }

                if (chunk.Tag == WaveformFileTag.BlockListPtr && null != superIndex)
                {
                    // Inside an entry this pointer is the block list that FindBlockEntry loads on
                    // demand for that channel and time.
                    superIndex.SetFileLocation(chunk.AsInt64());
                }

                if (chunk.Tag == WaveformFileTag.SuperEntryEnd && null != superIndex && chunk.Offset <= superIndexEnd)
                {
                    superBlockVector.AddTag(superIndex);
                    superIndex = null;
                    superIndexEnd = 0;
                }
            }
            // The index is appended even when it holds no records, and the chain's next position
            // is returned, with 0 ending it.
            this.m_superBlockInfo.Add(superBlockVector);
            return nextSuperBlock;
        }

        /// <summary>
        /// Looks up in three places in turn: entries already loaded for the channel, then the super
        /// indexes (loading the matching block list on demand), then the entries found by walking
        /// data blocks.
        /// </summary>
        private BlockEntryInfo FindBlockEntry(long channelId, System.DateTime time)
        {
            BlockEntryInfo retInfo;
            if (this.m_blockList.ContainsKey(channelId))
            {
                retInfo = this.m_blockList[channelId].GetBlockEntryForTime(time);
                if (null != retInfo)
                {
                    return retInfo;
                }
            }
            long superBlockPosition;
            foreach (var superBlock in this.m_superBlockInfo)
            {
                superBlockPosition = superBlock.FindTagOffset(channelId, time);
                // A positive offset identifies the block list to load; the retry after loading it
                // is returned as is, even null, without trying later indexes or the data-block
                // entries.
                if (superBlockPosition > 0)
                {
                    this.ReadBlockListAt(superBlockPosition, null);
                    retInfo = this.m_blockList[channelId].GetBlockEntryForTime(time);
                    return retInfo;
                }
            }
            foreach (BlockEntryInfo blockInfo in this.m_blockInfoVector)
            {
                // The data-block entries use a half-open range, so a time equal to an entry's end
                // belongs to the next block.
                if (time >= blockInfo.BufferStartTime && time < blockInfo.BufferEndTime && blockInfo.ChannelId == channelId)
                {
                    retInfo = blockInfo;
                    return retInfo;
                }
            }
            return null;
        }

        public int GetSamples(long chan, System.DateTime start, float[] buffer, int sampleCount)
        {
            if (null == buffer)
            {
                // A count of 0 is allowed and returns 0, because the inner loop breaks when no
                // sample is wanted.
                throw new ArgumentNullException("buffer");
            }
            if (sampleCount < 0 || sampleCount > buffer.Length)
            {
                throw new ArgumentOutOfRangeException("sampleCount");
            }
            unsafe
            {
                // Pinning keeps the array from moving while the pointer overload writes into it.
                fixed (float* ptr = buffer)
                    return GetSamples(chan, start, new IntPtr(ptr), sampleCount);
            }
        }
        /// <summary>
        /// Fetches contiguous samples in time order from the waveform file.
        /// </summary>
        public int GetSamples(long chan, System.DateTime start, System.IntPtr buffer, int sampleCount)
        {
            int samplesRetrieved = 0;
            TimedSamples sampleBlock;
            long spanTicks = -1;
            DateTime begin = start;
            int samplePosition;
            int copied;
            do
            {
                BlockEntryInfo foundInfo = this.FindBlockEntry(chan, begin);
                if (null == foundInfo)
                {
                    break;
                }

                long chlstI = foundInfo.ChannelListLocation;
                long tickSpan = this.m_channelDefs[chlstI].GetChannelDef(chan).InterSampleSpan.Ticks;
                // Requiring the same interval in every block keeps the output evenly spaced; a
                // zero or negative interval also stops the read.
                if (tickSpan <= 0 || (spanTicks != -1 && spanTicks != tickSpan))
                {
                    break;
                }

                spanTicks = tickSpan;
                sampleBlock = this.m_dataBlockList.gz(chan, begin);
                if (null == sampleBlock)
                {
                    sampleBlock = this.ReadDataBlock(foundInfo);
                }

                if (null == sampleBlock)
                {
                    // A block that can't be obtained makes the whole call report 0, including
                    // samples already copied in earlier passes.
                    return 0;
                }

                int amount = sampleCount - samplesRetrieved;
                int available = sampleBlock.Values.Length;
                // For example, at 10,000 ticks per sample (1 ms), a block starting at 12:00:00.000
                // and a begin of 12:00:00.005 give position 5.
                long position = (begin - sampleBlock.Start).Ticks / spanTicks;
                if (position < 0)
                {
                    // A begin before the block's start reads from the block's first sample.
                    position = 0;
                }
                if (position >= available)
                {
                    break;
                }
                samplePosition = (int)position;

                // The end is limited by the block's time span and its array length, then by the
                // samples still wanted: a 100-sample block, position 5 and 20 wanted give min(100,
                // 25) = 25, so 20 are copied and begin advances 20 ms.
                long blockSampleCount = Math.Min((sampleBlock.End - sampleBlock.Start).Ticks / spanTicks, (long)available);
                blockSampleCount = Math.Min(blockSampleCount, (long)samplePosition + amount);
                if (blockSampleCount <= samplePosition)
                {
                    break;
                }
                copied = (int)(blockSampleCount - samplePosition);
                // The destination offset is in bytes, four per float sample.
                Marshal.Copy(sampleBlock.Values, samplePosition, buffer + 4 * samplesRetrieved, copied);
                begin += new TimeSpan(copied * spanTicks);
                samplesRetrieved += copied;
            }
            while (0 != copied && sampleCount != samplesRetrieved);

            return samplesRetrieved;
        }
        /// <summary>
        /// Reads the data block described by the given block entry, converts its stored values and caches the samples.
        /// </summary>
        private unsafe TimedSamples ReadDataBlock(BlockEntryInfo blockInfo)
        {
            long channelId = blockInfo.ChannelId;
            long chlstI = blockInfo.ChannelListLocation;
            long tickSpan = this.m_channelDefs[chlstI].GetChannelDef(channelId).InterSampleSpan.Ticks;
            byte[] compressedData = null;
            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MinValue;
            m_inputFile.Position = blockInfo.FileLocation;
            foreach (TagRecord chunk in SegmentTagParser.ReadTagSequence(m_inputFile, WaveformFileTag.DataBlockBegin))
            {
                if (chunk.Tag == WaveformFileTag.ChannelIdInt && channelId != chunk.AsInt32())
                {
                    throw new Exception(ResourceStrings.go(535117344));
                }

                if (chunk.Tag == WaveformFileTag.ChannelId && channelId != chunk.AsInt64())
                {
                    throw new Exception(ResourceStrings.go(535117344));
                }
                if (chunk.Tag == WaveformFileTag.StartTime)
                {
                    startTime = chunk.AsDateTime();
                }

                if (chunk.Tag == WaveformFileTag.EndTime)
                {
                    endTime = chunk.AsDateTime();
                }

                if (chunk.Tag == WaveformFileTag.DataChunk)
                {
                    // If the block holds several data chunks, the last one wins.
                    compressedData = chunk.GetPayload();
                }
            }
            if (null == compressedData || 0 == compressedData.Length)
            {
                throw new Exception(ResourceStrings.go(535117406));
            }

            if (tickSpan <= 0 || endTime < startTime)
            {
                throw new InvalidDataException("Data block time range or sample interval is invalid.");
            }
            // The sample count comes from the block's time span; for example, a span of 1 s at
            // 10,000 ticks per sample gives 1000 samples and a 4000-byte output, and any remainder
            // of a sample is dropped.
            long numPoints = (endTime - startTime).Ticks / tickSpan;
            // Capping at int.MaxValue / 4 keeps the byte count below it within int.
            if (numPoints > int.MaxValue / sizeof(float))
            {
                throw new InvalidDataException("Data block sample count is out of range.");
            }
            int numPointsRaw = (int)numPoints;
            int bufferSizeInBytesRaw = numPointsRaw * sizeof(float);
            var rawData = new float[numPointsRaw];
            fixed (byte* inBuffer = compressedData)
            fixed (float* outBuffer = rawData)
            {
                // The converter is chosen from the same channel definition that supplied the
                // interval, so scaling matches the channel list the block belongs to.
                ICopyCallback compressor = this.GetConverter(this.m_channelDefs[chlstI].GetChannelDef(channelId));
                compressor.CopyBuffer(new IntPtr(inBuffer), compressedData.Length, new IntPtr(outBuffer), bufferSizeInBytesRaw);
            }

            // The decoded array goes to m_dataBlockList together with the channel and the block's
            // times, and that call's result is what GetSamples receives.
            return this.m_dataBlockList.gz(channelId, startTime, endTime, rawData);
        }

        /// <summary>
        /// Only scaled-short storage can be decoded: the storage method and the concrete storage
        /// type must both match, or this throws.
        /// </summary>
        private ICopyCallback GetConverter(ChannelDefinition info)
        {
            if (info.DataStorageInfo.Method != DataStorageMethod.ScaledShorts)
                throw new Exception(ResourceStrings.go(535117499));
            var storageInfo = info.DataStorageInfo as ScaledShortStorageInfo;
            if (null == storageInfo)
                throw new Exception(ResourceStrings.go(535117499));

            return new ScaledShortConverter(storageInfo);
        }

        public void ClearCache()
        {
            // Affects only m_dataBlockList; channel definitions, block lists and super indexes
            // stay loaded.
            this.m_dataBlockList.gz();
        }

        public void CloseFile()
        {
            // Disposes the stream and drops all indexes and cached ids; header values such as the
            // file times, FileVersion and the pointer fields keep their last values until the next
            // OpenWaveformFile.
            if (m_inputFile != null)
            {
                m_inputFile.Dispose();
            }
            m_inputFile = null;
            m_channelDefs.Clear();
            m_blockList.Clear();
            m_superBlockInfo.Clear();
            m_blockInfoVector.Clear();
            m_channelIds = null;
            ClearCache();
        }

        public void Dispose()
        {
            // Disposal comes down to CloseFile.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A call with disposing false releases nothing.
            if (!disposing)
            {
                return;
            }
            CloseFile();
        }

        public int DumpTagsInFile(string listingFilepath)
        {
            return 0;
        }

        public void DumpTagsInFileCompressed(string listingFilepath)
        {
        }
    }
}
