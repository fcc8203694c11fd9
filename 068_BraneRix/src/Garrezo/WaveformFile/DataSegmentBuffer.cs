/*
 * Keeps the block entries for one channel in a ring buffer created with 1000. A linear scan finds
 * the entry whose start-inclusive, end-exclusive time window holds a given time.
 */
using System;

namespace Garrezo.WaveformFile
{
    public class DataSegmentBuffer
    {
        private readonly RingBuffer<BlockEntryInfo> _segmentInfos = new RingBuffer<BlockEntryInfo>(1000);
        /// <summary>
        /// Nothing compares this id with the ChannelId of the entries added through AddSegmentInfo.
        /// </summary>
        private long _channelId;

        public DataSegmentBuffer()
        {

        }

        public void AddSegmentInfo(BlockEntryInfo info)
        {            
            _segmentInfos.Add(info);
        }

        // each buffer stores data for a specific channel
        public long ChannelId
        {
            get { return _channelId; }
            set { _channelId = value; }
        }

        //
        // return the block entry info that contains the supplied time
        //
        public BlockEntryInfo GetBlockEntryForTime(DateTime time)
        {
            BlockEntryInfo foundSegment = null;
            // Scans in the buffer's enumeration order and returns the first match, so with
            // overlapping windows the entry enumerated earlier wins. It returns null when no
            // window holds the time.
            foreach (var b in _segmentInfos)
            {
                if (time >= b.BufferStartTime && time < b.BufferEndTime)
                {
                    foundSegment = b;
                    break;
                }
            }
            return foundSegment;
        }    
    }
}
