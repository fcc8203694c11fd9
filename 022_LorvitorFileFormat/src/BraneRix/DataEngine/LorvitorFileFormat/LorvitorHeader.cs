/*
 * Holds the parsed header of a recording: version, hash, start time, record duration and count,
 * per-channel signal info, the byte offset of the data and a property bag. Stop time and the
 * samples per record are derived from these fields when read and are not stored.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
    public class LorvitorHeader
    {
        public LorvitorHeader()
        { }
        /// <summary>
        /// Defaults before any header is read: version 1, an empty hash, a start at
        /// DateTime.MinValue, duration 1 and zero records.
        /// </summary>
        private int version = 1;
        public int Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        private string hash = string.Empty; 
        public string HASH
        {
            get
            {
                return hash;
            }
            set
            {
                hash = value;
            }
        }

        private DateTime startTime = DateTime.MinValue;
        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        public DateTime StopTime
        {
            get
            {
                // Computed on each read from start, duration and record count: duration 0.5 with
                // 7200 records ends 3600 seconds after StartTime.
                return startTime.AddSeconds(duration * numDataRecords);
            }
        }

        private double duration = 1;
        public double Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        private int numDataRecords;
        public int NumDataRecords
        {
            get
            {
                return numDataRecords;
            }
            set
            {
                numDataRecords = value;
            }
        }
        
        private LorvitorSignalInfo[] signals;
        public LorvitorSignalInfo[] Signals
        {
            get
            {
                return signals;
            }
            set
            {
                signals = value;
            }
        }

        private long dataOffset;
        public long DataOffset
        {
            get
            {
                return dataOffset;
            }
            set
            {
                dataOffset = value;
            }
        }

        public int NumberOfSamplesInDataRecord(int channelNumber)
        {
            // Derived from duration and the channel's sampling rate and then truncated: duration
            // 0.5 at rate 255 gives (int)127.5 = 127.
            return (int)(duration * signals[channelNumber].SamplingRate);
        }

        public int TotalSamplesInDataRecord()
        {
            int result = 0;

            foreach (LorvitorSignalInfo info in signals)
            {
                // Adds up each channel's stored SamplesPerRecord instead of deriving the count
                // from duration and rate, so it can differ from the sum of
                // NumberOfSamplesInDataRecord.
                result += (int)info.SamplesPerRecord;
            }
            return result;
        }

        private uint timeStamp;
        public uint TimeStamp
        {
            get {
                return timeStamp;
            }
            set {
                timeStamp = value;
            }
        }

        /// <summary>
        /// Starts as an empty bag, so Properties returns a usable bag unless a caller assigns null.
        /// </summary>
        private PropertyBag properties = new PropertyBag();
        public PropertyBag Properties
        {
            get
            {
                return properties;
            }
            set
            {
                properties = value;
            }
        }
    }
}
