using System;
using System.Collections.Generic;

/// <summary>
/// Written from its callers: the reader's cache of decoded data blocks. gz(channel, time) gives the
/// cached block that holds the time (or null), gz(channel, start, end, values) caches a decoded block and gives it
/// back, gz() empties the cache (the reader's ClearCache).
/// </summary>
sealed class SampleCache
{
    private readonly Dictionary<long, List<TimedSamples>> _blocks = new Dictionary<long, List<TimedSamples>>();

    public TimedSamples gz(long channelId, DateTime time)
    {
        if (_blocks.TryGetValue(channelId, out var blocks))
            foreach (var block in blocks)
                if (block.Start <= time && time < block.End)
                    return block;
        return null;
    }

    public TimedSamples gz(long channelId, DateTime start, DateTime end, float[] values)
    {
        if (!_blocks.TryGetValue(channelId, out var blocks))
            _blocks[channelId] = blocks = new List<TimedSamples>();
        var block = new TimedSamples { Start = start, End = end, Values = values };
        blocks.Add(block);
        return block;
    }

    public void gz()
    {
        _blocks.Clear();
    }
}
