/*
 * Counts the channels whose Type has every bit of MediaType.Video set, so channels that combine
 * video with another type count too.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DEBUG
{
    public static class MediaChannelsExtensions
    {
        public static int VideoChannelCount(this IMediaChannels channels)
        {
            return channels.Count(x => (x.Type & MediaType.Video) == MediaType.Video);
        }
    }
}
