/*
 * Keeps media channels in insertion order, skipping duplicates on Add and exposing them by index
 * and by enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
	public sealed class MediaChannels : IMediaChannels
	{
		#region IMediaChannels Members

		public void Add(IMediaChannel channel)
		{
			// Duplicate detection uses the channels' Equals, which for MediaChannel is reference
			// equality because it does not override Equals.
			if (!_channels.Contains(channel))
				_channels.Add(channel);
		}

		public bool Remove(IMediaChannel channel)
		{
			return _channels.Remove(channel);
		}

		public IMediaChannel this[int i]
		{
			get
			{
				// An index outside 0 to Count - 1 throws from the list.
				return (_channels[i]);
			}
		}

		public int Count
		{
			get
			{
				return _channels.Count;
			}
		}

	    public IEnumerator<IMediaChannel> GetEnumerator()
		{
	        return _channels.GetEnumerator();
		}

		#endregion

	    #region IEnumerable Members

	    IEnumerator IEnumerable.GetEnumerator()
	    {
	        return _channels.GetEnumerator();
	    }

	    #endregion

		#region Private Memebers

		List<IMediaChannel> _channels = new List<IMediaChannel>();

		#endregion
	}
}
