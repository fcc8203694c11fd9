using System;
using System.Collections.Generic;
using Garrezo.WaveformFile;

/// <summary>
/// Written from its callers: gathers the block entries the reader finds past the last super index (in
/// block lists and the data-block chain) into a SegmentIndex like the one the writer's super index holds: one
/// segment per run of adjoining blocks of a channel (its DataOffset the channel's ticks per sample, as the writer
/// stores it), and the blocks themselves as entries. hf(entry) adds a block, vd() ends a list or chain, vc()/hg()
/// give the earliest start and latest end seen, hf() hands on the index.
/// </summary>
sealed class BlockCollector
{
    private readonly ChannelDefinitions _channels;
    private readonly SegmentIndex _index = new SegmentIndex();
    private readonly Dictionary<long, ChannelSegment> _open = new Dictionary<long, ChannelSegment>();
    private DateTime _earliest = DateTime.MaxValue;
    private DateTime _latest = DateTime.MinValue;

    public BlockCollector(ChannelDefinitions channels)
    {
        _channels = channels;
    }

    public void hf(BlockEntryInfo entry)
    {
        if (entry.BlockListLocation != 0)
        {
            // a block of a block list: found again through that list (chain blocks the reader keeps itself)
            var tag = new BlockEntryAccessor();
            tag.SetChannelId(entry.ChannelId);
            tag.SetBufferStartTime(entry.BufferStartTime);
            tag.SetBufferEndTime(entry.BufferEndTime);
            tag.SetFileLocation(entry.BlockListLocation);
            _index.AddTag(tag);
        }

        if (entry.BufferStartTime < _earliest) _earliest = entry.BufferStartTime;
        if (entry.BufferEndTime > _latest) _latest = entry.BufferEndTime;

        if (_open.TryGetValue(entry.ChannelId, out var segment) && segment.End == entry.BufferStartTime)
        {
            _index.ExtendSegmentEnd(entry.ChannelId, segment.End, entry.BufferEndTime);
            return;
        }
        var definition = _channels.GetChannelDef(entry.ChannelId);
        segment = new ChannelSegment { Start = entry.BufferStartTime, End = entry.BufferEndTime };
        segment.ChannelId(entry.ChannelId);
        segment.DataOffset(definition != null ? definition.InterSampleSpan.Ticks : 0);
        _index.AddSegment(segment);
        _open[entry.ChannelId] = segment;
    }

    public void vd()
    {
    }

    public DateTime vc() => _earliest;

    public DateTime hg() => _latest;

    public SegmentIndex hf() => _index;
}
