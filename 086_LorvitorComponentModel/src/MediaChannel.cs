/*
 * Describes one media channel by type and number. Its start and stop times come from the parts
 * collection created with the channel, so they follow whatever that collection holds.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public sealed class MediaChannel : IMediaChannel
	{
		public MediaChannel(MediaType mediaType, int channelNumber)
		{
			_mediaType = mediaType;
			_channelNumber = channelNumber;
		}

		#region IMediaChannel Members

		public int ChannelNumber
		{
			get { return _channelNumber; }
		}

		public MediaType Type
		{
			get { return _mediaType; }
		}

		public DateTime StartTime
		{
			get { return _parts.StartTime; }
		}

		public DateTime StopTime
		{
			get { return _parts.StopTime; }
		}

		public IMediaParts Parts
		{
			get { return _parts; }
		}

		#endregion

		#region Private Members

		private MediaType _mediaType;
		private int _channelNumber;
		private MediaParts _parts = new MediaParts();

		#endregion
	}
}
