/*
 * Holds the decoded header fields of an audio recording as plain settable properties. It also
 * holds a property bag created with each instance and exposed read-only, so callers fill it rather
 * than replace it. The only derived value is TimeStamp, which combines the stored base time with a
 * millisecond offset.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat.Audio
{
    public sealed class LorvitorAudioHeader
    {
        #region Class Members

        private short _version;
        private string _hash;
        private bool _canPlay;
        private DateTime _time;
        private int _samplingRate;
        private int _dpos;
        /// <summary>
        /// Millisecond offset added to _time when TimeStamp is read; it never changes _time itself.
        /// </summary>
        private int _dateDiff;
        private LorvitorAudioHeader.CompressionType _compression;

        private PropertyBag _properties = new PropertyBag();

        #endregion

        #region Constructor / Destructor

        public LorvitorAudioHeader() { }

        #endregion

        #region Public Properties

        public short Version
        {
            get { return _version; } set { _version = value; }
        }
        public string Hash
        {
            get { return _hash; } set { _hash = value; }
        }

        public bool CanPlay
        {
            get { return _canPlay; } set { _canPlay = value; }
        }

        /// <summary>
        /// The getter adds DiffTimeStamp milliseconds to the stored time, but the setter stores the
        /// base time unchanged: setting 12:00:00 with a DiffTimeStamp of 1500 reads back as
        /// 12:00:01.5.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return _time.AddMilliseconds(_dateDiff); }
            set { _time = value; }
        }

        public int DiffTimeStamp
        {
            get { return _dateDiff; }
            set { _dateDiff = value; }
        }

        public int SamplingRate
        {
            get { return _samplingRate; }
            set { _samplingRate = value; }
        }

        public PropertyBag Properties
        {
            get { return _properties; }
        }

        public int DataPosition
        {
            get { return _dpos; }
            set { _dpos = value; }
        }

        public CompressionType Compression
        {
            get { return _compression; }
            set { _compression = value; }
        }

        public enum CompressionType
        {
            None=0,
            MuLaw = 1
        }
        #endregion

    }
}
