/*
 * Keeps, per channel id, the data segments of a waveform file in two sorted lists, one keyed by
 * start time and one by end time, plus a per-channel list of block entries. Both sorted lists hold
 * the same ChannelSegment objects, so a change made through one is seen through the other.
 * ExtendSegmentEnd and MoveSegmentStart re-key only the list whose key changed. Lookups for
 * unknown channels return MaxValue, MinValue or -1 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Indexes the time segments and block entries of each channel in a waveform file,
/// ordered by start time and by end time.
/// </summary>
class SegmentIndex
{
    Dictionary<long, SortedList<DateTime, ChannelSegment>> segmentsByStart;
    Dictionary<long, SortedList<DateTime, ChannelSegment>> segmentsByEnd;
    Dictionary<long, List<BlockEntryAccessor>> tagsByChannel;

    public SegmentIndex()
    {
        StartIndex = new Dictionary<long, SortedList<DateTime, ChannelSegment>>(16);
        EndIndex = new Dictionary<long, SortedList<DateTime, ChannelSegment>>(16);
        TagIndex = new Dictionary<long, List<BlockEntryAccessor>>();
    }

    private Dictionary<long, SortedList<DateTime, ChannelSegment>> StartIndex
    {
        get { return segmentsByStart; }
        set { segmentsByStart = value; }
    }

    private Dictionary<long, SortedList<DateTime, ChannelSegment>> EndIndex
    {
        get { return segmentsByEnd; }
        set { segmentsByEnd = value; }
    }

    private Dictionary<long, List<BlockEntryAccessor>> TagIndex
    {
        get { return tagsByChannel; }
        set { tagsByChannel = value; }
    }

    public DateTime EarliestStart(long digitizerChannelId)
    {
        SortedList<DateTime, ChannelSegment> segments;
        if (StartIndex.TryGetValue(digitizerChannelId, out segments))
        {
            // AddSegment creates a channel's list together with its first entry, so Keys[0] is the
            // earliest start.
            return segments.Keys[0];
        }
        // No segments for the channel: MaxValue makes IsWithinRange false for any time.
        return DateTime.MaxValue;
    }

    /// <summary>
    /// Latest time that there was actual data for the channel.
    /// </summary>
    /// <param name="digitizerChannelId"></param>
    /// <returns></returns>
    public DateTime LatestEnd(long digitizerChannelId)
    {
        SortedList<DateTime, ChannelSegment> segments;
        if (EndIndex.TryGetValue(digitizerChannelId, out segments))
        {
            return segments.Keys[segments.Count - 1];
        }
        return DateTime.MinValue;
    }

    public bool IsWithinRange(long digitizerChannelId, DateTime time)
    {
        if (EarliestStart(digitizerChannelId) > time)
            return false;

        // The range is half-open, start inclusive and end exclusive, and spans the channel's whole
        // extent. Times that fall in gaps between segments therefore still count as within range.
        if (LatestEnd(digitizerChannelId) <= time)
            return false;

        return true;
    }

    public long GetFirstSegmentOffset(long digitizerChannelId)
    {
        SortedList<DateTime, ChannelSegment> valueIndex;

        if (EndIndex.TryGetValue(digitizerChannelId, out valueIndex))
        {
            // Takes the segment with the earliest end time, not the one with the earliest start.
            return valueIndex.Values[0].DataOffset();
        }

        return -1L;
    }

    public long FindTagOffset(long digitizerChannelId, DateTime time)
    {
        List<BlockEntryAccessor> tags;
        if (TagIndex.TryGetValue(digitizerChannelId, out tags))
        {
            // Linear scan in the order tags were added; the first block whose [start, end)
            // contains the time wins.
            foreach (var tag in tags)
            {
                if ((tag.GetBufferStartTime() <= time) && (tag.GetBufferEndTime() > time))
                {
                    return tag.GetFileLocation();
                }
            }
        }
        return -1L;
    }

    /// <summary>
    /// Adds a range of data where it exists for a given channel in a given file.
    /// </summary>
    /// <param name="channelRange">A range of times where valid data exists for a channel.</param>
    internal void AddSegment(ChannelSegment channelRange)
    {
        SortedList<DateTime, ChannelSegment> segments;
        if (StartIndex.TryGetValue(channelRange.ChannelId(), out segments) == false)
        {
            segments = new SortedList<DateTime, ChannelSegment>();
            StartIndex.Add(channelRange.ChannelId(), segments);
        }
        // SortedList.Add throws ArgumentException on a duplicate key, so two segments of one
        // channel may not share a start time, nor, below, an end time.
        segments.Add(channelRange.Start, channelRange);

        segments = null;
        if (EndIndex.TryGetValue(channelRange.ChannelId(), out segments) == false)
        {
            segments = new SortedList<DateTime, ChannelSegment>();
            EndIndex.Add(channelRange.ChannelId(), segments);
        }
        segments.Add(channelRange.End, channelRange);
    }

    internal bool ExtendSegmentEnd(long digitizerChannelId, DateTime oldStop, DateTime newStop)
    {
        SortedList<DateTime, ChannelSegment> segments;
        ChannelSegment segment;

        if (EndIndex.TryGetValue(digitizerChannelId, out segments))
        {
            if (segments.TryGetValue(oldStop, out segment))
            {
                // The segment object is shared with the start index, so only the end key needs
                // re-inserting. newStop must not already be an end key for this channel.
                segment.End = newStop;
                segments.Remove(oldStop);
                segments.Add(newStop, segment);
                return true;
            }
        }
        return false;
    }

    internal bool MoveSegmentStart(long digitizerChannelId, DateTime startTime, DateTime newStart)
    {
        SortedList<DateTime, ChannelSegment> segments;
        ChannelSegment segment;

        if (StartIndex.TryGetValue(digitizerChannelId, out segments))
        {
            if (segments.TryGetValue(startTime, out segment))
            {
                // Mirror of ExtendSegmentEnd for the start key; the end index sees the new Start
                // through the shared object.
                segment.Start = newStart;
                segments.Remove(startTime);
                segments.Add(newStart, segment);
                return true;
            }
        }
        return false;
    }

    internal IEnumerable<ChannelSegment> EnumerateSegments(long digitizerChannelId)
    {
        // Returns -1 for an unknown channel, so the loop below is skipped and nothing is yielded.
        var nextBlock = GetFirstSegmentOffset(digitizerChannelId);

        while (nextBlock >= 0)
        {
            SortedList<DateTime, ChannelSegment> valueIndex;

            if (EndIndex.TryGetValue(digitizerChannelId, out valueIndex))
            {
                bool foundCurrentBlock = false;
                foreach (var segment in valueIndex.Values)
                {
                    if (foundCurrentBlock)
                    {
                        yield return segment;
                        nextBlock = segment.DataOffset();
                        break;
                    }
                    else
                    {
                        // Segments are matched by their data offset while walking in end-time
                        // order.
                        if (segment.DataOffset() == nextBlock)
                        {
                            yield return segment;
                            foundCurrentBlock = true;
                        }
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Drawn from the end index, so each segment appears once, ordered by end time within each
    /// channel.
    /// </summary>
    internal IEnumerable<ChannelSegment> AllSegments()
    {
        return from values in EndIndex.Values
               from v in values.Values
               select v;
    }

    internal IEnumerable<BlockEntryAccessor> AllTags()
    {
        return from tags in TagIndex.Values
               from tag in tags
               select tag;
    }

    internal void AddTag(BlockEntryAccessor tag)
    {
        List<BlockEntryAccessor> tags;
        if (TagIndex.TryGetValue(tag.GetChannelId(), out tags) == false)
        {
            // Tags keep insertion order, which decides the first match in FindTagOffset.
            tags = new List<BlockEntryAccessor>(10);
            TagIndex.Add(tag.GetChannelId(), tags);
        }
        tags.Add(tag);
    }
}
