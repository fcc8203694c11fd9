/*
 * One numbered media channel of a given type, with its time span and parts.
 */
using System;

namespace Lorvitor.ComponentModel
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
