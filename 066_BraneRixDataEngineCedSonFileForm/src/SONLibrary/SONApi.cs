using System;
using System.Runtime.InteropServices;


namespace BraneRix.DataEngine.CedSonFileFormat.SONLibrary
{
    /// <summary>
    /// P/Invoke declarations for son32.dll. Handles are shorts and negative values signal an error;
    /// channel numbers are passed as ushort.
    /// </summary>
    public class SONApi
    {

        #region Interop Methods

        /// <summary>
        /// return or set the ID number of this application for a given file
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONAppID")]
        public static extern int SONAppID(short fh, string pCGet, string pCSet);

        /// <summary>
        /// open an existing SON file
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONOpenOldFile")]
        public static extern short SONOpenOldFile(string pcName, int iMode);

        /// <summary>
        /// close a file
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONCloseFile")]
        public static extern short SONCloseFile(short fh);

        /// <summary>
        /// return the comment (up to 72 chars) for a specified channel
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONGetChanComment")]
        public static extern void SONGetChanComment(short fh, ushort chan, byte[] pcCom, short max);

        /// <summary>
        /// return the title (up to 10 chars) for a specified channel
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONGetChanTitle")]
        public static extern void SONGetChanTitle(short fh, ushort chan, byte[] pcTitle);

        /// <summary>
        /// return the maximum number of data channels generated allowed for this file
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONMaxChans")]
        public static extern int SONMaxChans(short fh);

        /// <summary>
        /// return the index of the longest channel
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONMaxTime")]
        public static extern int SONMaxTime(short fh);

        /// <summary>
        /// returns the kind of a channel
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONChanKind")]
        public static extern int SONChanKind(short fh, ushort chan);

        /// <summary>
        /// return the version number this file
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONGetVersion")]
        public static extern int SONGetVersion(short fh);

        /// <summary>
        /// return a date/time structure for this file
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONTimeDate")]
        public static extern int SONTimeDate(short fh, SonTimeDate pTDGet, SonTimeDate pTDSet);

        /// <summary>
        /// return or set the the base time unit
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONTimeBase")]
        public static extern double SONTimeBase(short fh, double dTB);

        /// <summary>
        /// gets amplification, offset, preTrigger and other info from ADC channel
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONGetADCInfo")]
        public static extern void SONGetADCInfo(short fh, ushort chan, ref float scale, ref float offset, byte[] pcUnt, ref ushort points, ref ushort preTrig);

        /// <summary>
        /// return the number of microseconds per timer “tick”
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONGetusPerTime")]
        public static extern ushort SONGetusPerTime(short fh);

        /// <summary>
        /// return the division factor for a specified channel
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONChanDivide")]
        public static extern int SONChanDivide(short fh, ushort chan);

        /// <summary>
        /// return the time of the last item in a channel
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONChanMaxTime")]
        public static extern int SONChanMaxTime(short fh, ushort chan);

        /// <summary>
        /// returns one of five file comments
        /// </summary>
        [DllImport("son32.dll", EntryPoint = "SONGetFileComment")]
        public static extern void SONGetFileComment(short fh, ushort which, byte[] pcFCom, short sMax);

        /// <summary>
        /// returns the markers
        /// </summary>
        /// <returns>the number of markers</returns>
        [DllImport("son32.dll", EntryPoint = "SONGetMarkData")]
        public static extern int SONGetMarkData(short fh, ushort chan, [In, Out] SonMarker[] pMark, int max, int sTime, int eTime, IntPtr pFltMask);
        
        /// <summary>
        /// returns 16bit int data (use Scale, Offset and Unit to convert manually)
        /// </summary>
        /// <returns>the number of samples</returns>
        [DllImport("son32.dll", EntryPoint = "SONGetADCData")]
        public static extern int SONGetADCData(short fh, ushort chan, short[] psData, int max, int sTime, int eTime, ref int pbTime, IntPtr pFltMask);
        
        /// <summary>
        /// returns floating point data (SONGetADCInfo is not required)
        /// </summary>
        /// <returns>the number of samples</returns>
        [DllImport("son32.dll", EntryPoint = "SONGetRealData")]
        public static extern int SONGetADCData(short fh, ushort chan, float[] pFloat, int max, int sTime, int eTime, ref int pbTime, IntPtr pFltMask);

        #endregion


        /// <summary>
        /// Sequential layout so an array of these can be filled by SONGetMarkData; field order must
        /// stay as declared.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SonMarker
        {
            /// <summary>
            /// Tick count, converted to seconds by dividing by SonFile.BaseSamplingRate.
            /// </summary>
            public int Mark;                // Timer “ticks” since the start of the file
            public byte Byte1;
            public byte Byte2;
            public byte Byte3;
            public byte Byte4;
        }

        /// <summary>
        /// Passed as a class, so it goes by reference and the library fills it in place; field
        /// order must stay as declared.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SonTimeDate
        {
            /// <summary>
            /// Hundredths of a second; SonUtilities.ToDateTime multiplies by ten to get
            /// milliseconds.
            /// </summary>
            public byte Fraction;
            public byte Second;
            public byte Minute;
            public byte Hour;
            public byte Day;
            public byte Month;
            public ushort Year;
        }
    }

}
