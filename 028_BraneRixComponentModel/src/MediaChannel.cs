using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A single media channel. Its start and stop times are taken from the span of its parts.
    /// </summary>
    public sealed class MediaChannel : IMediaChannel
    {
        #region Properties

        /// <summary>The media type.</summary>
        private MediaType _type;

        /// <summary>The channel number.</summary>
        private int _channel;

        /// <summary>The parts.</summary>
        private MediaParts _parts = new MediaParts();
        #endregion

        #region Construction/Destruction

        /// <summary>Initializes a new instance of the <see cref="MediaChannel" /> class.</summary>
        /// <param name="mediaType">The media type.</param>
        /// <param name="channelNumber">The channel number.</param>
        public MediaChannel(MediaType mediaType, int channelNumber)
        {
            _type = mediaType;
            _channel = channelNumber;
        }

        #endregion

        #region IMediaChannel Members

        /// <summary>Gets the channel number.</summary>
        /// <value>The channel number.</value>
        public int ChannelNumber
        {
            get { return _channel; }
        }

        /// <summary>Gets the media type.</summary>
        /// <value>The media type.</value>
        public MediaType Type
        {
            get { return _type; }
        }

        /// <summary>Gets the start time.</summary>
        /// <value>The start time.</value>
        public DateTime StartTime
        {
            // With no parts this is DateTime.MaxValue, and StopTime is DateTime.MinValue.
            get { return _parts.StartTime; }
        }

        /// <summary>Gets the stop time.</summary>
        /// <value>The stop time.</value>
        public DateTime StopTime
        {
            get { return _parts.StopTime; }
        }

        /// <summary>Gets the parts.</summary>
        /// <value>The parts.</value>
        public IMediaParts Parts
        {
            get { return _parts; }
        }

        #endregion
    }
}
