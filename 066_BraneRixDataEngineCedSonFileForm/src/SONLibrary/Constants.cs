namespace BraneRix.DataEngine.CedSonFileFormat.SONLibrary
{
    /// <summary>
    /// Values mirrored from the native SON library; they must match it exactly.
    /// </summary>
    public class Constants
    {

        public class Errors
        {
            // error codes
            public const int SON_NO_FILE = -1;    // no file is open
            public const int SON_NO_HANDLES = -4;    // not enough C run-time file handles
            public const int SON_NO_ACCESS = -5;    // can't open file for some reason  
            public const int SON_BAD_HANDLE = -6;    // reference not a file handle in use
            public const int SON_OUT_OF_MEMORY = -8;    // Ran out of memory  
            public const int SON_NO_CHANNEL = -9;    // channel not in range 0..SONMAXCHANS-1
            public const int SON_CHANNEL_USED = -10;    // channel already in use
            public const int SON_CHANNEL_UNUSED = -11;    // operation invalid on unused channel
            public const int SON_WRONG_FILE = -13;    // not a valid SON file
            public const int SON_NO_EXTRA = -14;    // not enough space for extra data
            public const int SON_OUT_OF_HANDLES = -16;    // too many SON files open, no handles left
            public const int SON_BAD_READ = -17;    // bad read from disc file
            public const int SON_BAD_WRITE = -18;    // bad write to disc file
            public const int SON_CORRUPT_FILE = -19;    // file failed consistency check
            public const int SON_READ_ONLY = -21;    // file is read-only, can't write
            public const int SON_BAD_PARAM = -22;    // bad parameter to SONSetExtraData
        }

        public class Numbers
        {
            /// <summary>
            /// SonFile.Open only accepts files whose channel count lies between SONMAXCHANS and
            /// SONABSMAXCHANS inclusive.
            /// </summary>
            public const int SONMAXCHANS     = 32;
            public const int SONABSMAXCHANS  = 451;
            public const int SON_NUMFILECOMMENTS = 5;
            /// <summary>
            /// String sizes exclude the terminator, so callers allocate one extra byte.
            /// </summary>
            public const int SON_COMMENTSZ = 79;
            public const int SON_CHANCOMSZ = 71;
            public const int SON_UNITSZ = 5;
            public const int SON_TITLESZ = 9;
            public const double UnitGain = 152587890625e-15d;
        }

        /// <summary>
        /// Numeric codes returned by SONChanKind; SonFile.Open casts them straight to this enum.
        /// </summary>
        public enum DataKind
        {
            // channel type codes
            ChanOff = 0,
            Adc = 1,
            EventFall = 2,
            EventRise = 3,
            EventBoth = 4,
            Marker = 5,
            AdcMark = 6,
            RealMark = 7,
            TextMark = 8,
            RealWave = 9,
        }
    }

}
