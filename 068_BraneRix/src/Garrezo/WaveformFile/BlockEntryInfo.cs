/*
 * Holds a mutable record for one channel's block: a channel id, a start and end time, and three
 * file offsets. No setter checks its value. DataSegmentBuffer stores these records and picks one
 * by testing a time against its start and end.
 */
using System;

namespace Garrezo.WaveformFile
{
    /// <summary>
    /// Stores information for each wavedata block entry and channel found in a segment block entry
    /// </summary>
    public class BlockEntryInfo
    {
        private long _channelId;
        private DateTime _bufferStartTime;
        /// <summary>
        /// DataSegmentBuffer's lookup treats this as exclusive. A time equal to it falls outside
        /// this entry, so a time exactly at one entry's end matches the next entry that starts
        /// there.
        /// </summary>
        private DateTime _bufferEndTime;
        private long _fileLocation;
        private long _channelListLocation;
        private long _blockListLocation;

        public BlockEntryInfo()
        {

        }
        public long ChannelId
        {
            get { return _channelId; }
            set { _channelId = value; }
        }
        public DateTime BufferStartTime
        {
            get { return _bufferStartTime; }
            set { _bufferStartTime = value; }
        }
        public DateTime BufferEndTime
        {
            get { return _bufferEndTime; }
            set { _bufferEndTime = value; }
        }
        public long FileLocation
        {
            get { return _fileLocation; }
            set { _fileLocation = value; }
        }
        public long ChannelListLocation
        {
            get { return _channelListLocation; }
            set { _channelListLocation = value;}
        }
        public long BlockListLocation 
        {
            get { return _blockListLocation; }
            set { _blockListLocation = value; }
        }
    }
}
