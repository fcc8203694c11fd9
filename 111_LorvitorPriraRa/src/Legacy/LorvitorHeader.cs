using System;
using System.Linq;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.PriraRa.Helpers;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;

namespace Lorvitor.PriraRa.Legacy
{
    /// <summary>
    /// Contains the header properties of a data file stored in the Lorvitor format.
    /// </summary>
    public class LorvitorHeader
    {
        private int _version = 1;
        /// <summary>
        /// Gets or sets the version number if this file format. Each version has its specific data layout and header.
        /// </summary>
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private String _hash = String.Empty;
        public String HASH
        {
            get { return _hash; }
            set { _hash = value; }
        }

        private DateTime _startTime = DateTime.MinValue;
        /// <summary>
        /// Gets or sets the StartTime property of the LorvitorHeader class.
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        /// <summary>
        /// Gets the StopTime property of the LorvitorHeader class.
        /// </summary>
        public DateTime StopTime
        {
            get { return _startTime.AddSeconds(_duration * _numDataRecords); }
        }

        private double _duration = 1.0;
        public double Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        private int _numDataRecords;
        /// <summary>
        /// Gets or set the number of data records in the session.
        /// </summary>
        public int NumDataRecords
        {
            get { return _numDataRecords; }
            set { _numDataRecords = value; }
        }

        private LorvitorSignalInfo[] _signals;
        public LorvitorSignalInfo[] Signals
        {
            get { return _signals; }
            set { _signals = value; }
        }

        private long _dataOffset;
        public long DataOffset
        {
            get { return _dataOffset; }
            set { _dataOffset = value; }
        }

        /// <summary>
        /// Gets the number of samples per recording for a signal channel
        /// </summary>
        public int NumberOfSamplesInDataRecord(int channelNumber)
        {
            return (int)((double)_duration * _signals[channelNumber].SamplingRate);
        }

        /// <summary>
        /// Gets the number of samples per recording for all signal channels
        /// </summary>
        public int TotalSamplesInDataRecord()
        {
            int length = 0;
            foreach (var s in _signals) length += (int)s.SamplesPerRecord;
            return length;
        }

        private uint _timeStamp;
        /// <summary>
        /// Gets/Sets a timestamp for start recording in ms from session start time
        /// </summary>
        public uint TimeStamp { get { return _timeStamp; } set { _timeStamp = value; } }

        private PropertyBag _properties = new PropertyBag();
        public PropertyBag Properties { get => _properties; set => _properties = value; }
    }
}
