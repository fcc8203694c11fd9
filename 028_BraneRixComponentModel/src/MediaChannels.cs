/*
 * Keeps an ordered list of media channels in which Add skips a channel already present by the
 * channel's Equals, so the same entry is never listed twice. Remove, the indexer, Count and
 * enumeration all work directly on that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public sealed class MediaChannels : IEnumerable<IMediaChannel>, IEnumerable, IMediaChannels
    {
        private List<IMediaChannel> _channels = new List<IMediaChannel>();

        private ILogger _logger;
        public MediaChannels(ILogger logger)
        {
            _logger = logger;
        }

        public void Add(IMediaChannel channel)
        {
            if (_channels.Contains(channel)) return;
            _channels.Add(channel);
        }

        public bool Remove(IMediaChannel channel)
        {
            return _channels.Remove(channel);
        }

        /// <summary>
        /// Throws for an index outside 0 to Count - 1.
        /// </summary>
        public IMediaChannel this[int i]
        {
            get { return _channels[i]; }
        }
        public int Count { get { return _channels.Count; }}

        #region IEnumerable<IMediaChannel> Members

        public IEnumerator<IMediaChannel> GetEnumerator()
        {
            return _channels.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _channels.GetEnumerator();
        }
        #endregion
    }
}
