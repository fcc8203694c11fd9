/*
 * Common base for the channels of an open SON file. The constructor keeps the native file handle,
 * the channel index and the file's start time. It then reads the channel comment and title into
 * fixed-size byte buffers and computes seconds per tick. Subclasses use the protected handle and
 * index for further native calls and report their DataKind. SonFile sets AppendChannelIndex when a
 * title repeats, which changes what Title returns.
 */
using System;

using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;


namespace BraneRix.DataEngine.CedSonFileFormat
{
    
    public abstract class SonChannel
    {
        #region Member Variables

        protected short _fileHandle;
        protected int _channelIndex;
        private readonly string _title;
        private readonly string _comment;
        private readonly DateTime _startTime;
        private readonly double _timeBase;
        private bool _appendChannelIndex;

        #endregion


        #region Consturcotrs

        protected SonChannel(short fileHandle, int idx, DateTime startTime)
        {
            this._fileHandle = fileHandle;
            this._channelIndex = idx;

            this._startTime = startTime;

            // Each buffer is one byte larger than the size handed to the library; BytesToString
            // turns the NUL padding into spaces and trims it.
            byte[] chanComment = new byte[Constants.Numbers.SON_CHANCOMSZ + 1];
            SONApi.SONGetChanComment(this._fileHandle, (ushort)this._channelIndex, chanComment, Constants.Numbers.SON_CHANCOMSZ);
            this._comment = SonUtilities.BytesToString(chanComment);

            byte[] chanTitle = new byte[Constants.Numbers.SON_TITLESZ + 1];
            SONApi.SONGetChanTitle(this._fileHandle, (ushort)this._channelIndex, chanTitle);
            this._title = SonUtilities.BytesToString(chanTitle);

            // Seconds per tick: the base time unit times the microseconds per tick. SonFile and
            // WaveformChannel compute the same product.
            this._timeBase = SONApi.SONTimeBase(this._fileHandle, 0) * SONApi.SONGetusPerTime(this._fileHandle);
        }

        #endregion


        #region Implementation

        public int ChannelIndex {
            get { return this._channelIndex; }
        }

        public string Title {
            // With the flag set, the index is appended after an underscore, so title EEG on
            // channel 7 becomes EEG_7. The char plus string forms a string.
            get { return this._title + (this._appendChannelIndex ? '_' + this._channelIndex.ToString() : string.Empty); }
        }

        public string Comment {
            get { return this._comment; }
        }

        public DateTime StartTime {
            get { return this._startTime; }
        }
        
        public double TimeBase {
            get { return this._timeBase; }
        }

        public bool AppendChannelIndex {
            get { return this._appendChannelIndex; }
            set { this._appendChannelIndex = value; }
        }

        public abstract Constants.DataKind DataKind {
            get;
        }

        #endregion

    }
}
