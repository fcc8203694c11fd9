/*
 * One numbered media channel of a MediaType, with start and stop times and its parts.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IMediaChannel
    {
        MediaType Type { get; }

        DateTime StartTime { get; }

        DateTime StopTime { get; }

        int ChannelNumber { get; }

        IMediaParts Parts { get; }
    }
}
