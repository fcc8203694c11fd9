/*
 * Opens one SON data file through the native library and turns its channels into SonChannel
 * objects. Open must run before any property holds data. It gets a handle, validates it, and reads
 * the five file comments, the channel count, the version, the start date and the base sampling
 * rate. It then walks every channel slot and builds objects for the Adc, Marker, RealMark,
 * TextMark and RealWave kinds. All channels share this one handle. Titles that repeat, ignoring
 * case, are made distinct by appending the channel index.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

using BraneRix.DataEngine.CedSonFileFormat.Channels;
using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;


namespace BraneRix.DataEngine.CedSonFileFormat
{
    public class SonFile
    {

        #region Member Variables

        private readonly string fileName;
        private short fileHandle = -1;
        private string comments;
        private int maxNumberOfChannels;
        private List<SonChannel> channels = new List<SonChannel>();
        private Version version;
        private DateTime startTime;
        private double baseSamplingRate;

        #endregion


        #region Constructors
        
        public SonFile(string fileName)
        {
            this.fileName = fileName;
        }

        #endregion


        #region Implementation

        public void Open()
        {
            //open
            if (!string.IsNullOrEmpty(this.fileName)){
                // A null or empty name skips the open and leaves the handle at -1, so the Validate
                // call below throws FileLoadException. A negative handle returned by the library
                // does the same.
                this.fileHandle = SONApi.SONOpenOldFile(this.fileName, 1);
            }
            
            //validate
            Validate();

            //comments
            this.comments = GetComments();

            //max channels
            this.maxNumberOfChannels = SONApi.SONMaxChans(fileHandle);
            // Counts outside 32 to 451 are rejected: 32 and 451 pass, while 31 or 452 throw
            // FileLoadException before any channel is read.
            if (this.maxNumberOfChannels < Constants.Numbers.SONMAXCHANS || this.maxNumberOfChannels > Constants.Numbers.SONABSMAXCHANS){
                throw new FileLoadException(Resources2.GetStringTwo());
            }

            //version
            this.version = new Version(SONApi.SONGetVersion(this.fileHandle), 0);

            //start date
            SONApi.SonTimeDate startTime = new SONApi.SonTimeDate();
            // The start date is read into the new structure, with null passed in the set position;
            // SonUtilities.ToDateTime then converts the filled fields.
            SONApi.SONTimeDate(this.fileHandle, startTime, null);
            this.startTime = SonUtilities.ToDateTime(startTime);

            //sampling rate
            this.baseSamplingRate = (1d / (SONApi.SONTimeBase(this.fileHandle, 0) * SONApi.SONGetusPerTime(this.fileHandle)));

            //read all channels
            for (int chIndex = 0; chIndex < maxNumberOfChannels; chIndex++)
            {
                // Slots of any other kind leave channel null and are skipped. These include
                // ChanOff, the three event kinds, AdcMark and any unlisted value, so ChannelIndex
                // values in the list can have gaps.
                Constants.DataKind dataKind = (Constants.DataKind)SONApi.SONChanKind(this.fileHandle, (ushort)chIndex);
                SonChannel channel = null;
                switch (dataKind)
                {
                    case Constants.DataKind.Adc:
                        channel = new AdcChannel(this.fileHandle, chIndex, this.startTime);
                        break;
                    case Constants.DataKind.Marker:
                        channel = new MarkerChannel(this.fileHandle, chIndex, this.startTime);
                        break;
                    case Constants.DataKind.RealMark:
                        channel = new RealMarkChannel(this.fileHandle, chIndex, this.startTime);
                        break;
                    case Constants.DataKind.TextMark:
                        channel = new TextMarkChannel(this.fileHandle, chIndex, this.startTime);
                        break;
                    case Constants.DataKind.RealWave:
                        channel = new RealWaveChannel(this.fileHandle, chIndex, this.startTime);
                        break;
                }
                if (channel != null){ 
                    //channel title might be duplicated, we need to "dispatch" them.
                    if (this.CheckDuplicatedChannelTitle(channel)){
                        // The check runs against channels already added and compares before the
                        // flag is set. The first EEG therefore keeps its plain title and later
                        // ones become EEG_n.
                        channel.AppendChannelIndex = true;
                    }
                    this.channels.Add(channel);
                }
            }
        }

        private bool CheckDuplicatedChannelTitle(SonChannel channel)
        {
            // The titles are compared without regard to case; earlier duplicates already carry
            // their suffix in this comparison.
            SonChannel found = this.channels.Find(delegate(SonChannel c) { return string.Compare(c.Title, channel.Title, true) == 0; });
            return found != null;
        }
        
        private string GetComments()
        {
            byte[] buffer = new byte[Constants.Numbers.SON_COMMENTSZ + 1];
            StringBuilder pcFCom = new StringBuilder();
            // Each of the five comments ends with a line break, so an empty comment still adds an
            // empty line.
            for (int i = 0; i < Constants.Numbers.SON_NUMFILECOMMENTS; i++) {
                SONApi.SONGetFileComment(this.fileHandle, (ushort)i, buffer, Constants.Numbers.SON_COMMENTSZ);
                pcFCom.AppendLine(SonUtilities.BytesToString(buffer));
            }
            return pcFCom.ToString();
        }

        public void Close()
        {
            //close
            if (this.fileHandle >= 0){
                // The library is called only when the handle is not negative; before Open it is
                // still -1.
                SONApi.SONCloseFile(this.fileHandle);
            }
        }

        public string Filename {
            get { return this.fileName; }
        }

        public int MaxNumberOfChannels {
            get { return this.maxNumberOfChannels; }
        }
        
        public SonChannel[] Channels {
            // Returns a new array on each call, so callers cannot change the internal list.
            get { return this.channels.ToArray(); }
        }

        public Version Version {
            get { return this.version; }
        }

        public DateTime StartTime {
            get { return this.startTime; }
        }

        public string Comments {
            get { return this.comments; }
        }

        /// <summary>
        /// Timer ticks per second, the reciprocal of seconds per tick: 1e-5 s per tick gives
        /// 100000. SonScanResult divides marker tick counts by this value.
        /// </summary>
        public double BaseSamplingRate {
            get { return this.baseSamplingRate; }
        }

        #endregion
        
        
        #region Helpers
        
        private void Validate()
        {
            SonUtilities.ValidateHandle(this.fileHandle);
        }

        #endregion
    }
}
