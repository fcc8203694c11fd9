/*
 * Static helpers for reading EVRALIX binary data: a length-prefixed string reader, a byte
 * derivation used when reading samples, and time stamp conversion.
 */
using System;
using System.IO;

using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    public class EVRALIXUtilities
    {

        public EVRALIXUtilities()
        {
            
        }

        /// <summary>
        /// Reads a length-prefixed string and advances the position.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public static string ReadString(BinaryReader reader, ref long position)
        {
            string result = string.Empty;

            // One length byte precedes the characters; position advances by that length plus one,
            // e.g. a length of 5 moves it by 6, and a zero length returns an empty string and
            // moves it by 1.
            byte nChars = reader.ReadByte();

            if (nChars < 1)
            {
                position += 1;
            }
            else
            {
                char[] chars = reader.ReadChars(nChars);
                result = new string(chars);
                position += (nChars + 1);
            }

            return result;
        }

        /// <summary>
        /// Joins high and low into one 64-bit value and returns its lowest non-zero byte, e.g. high
        /// 0 and low 0x1200 give 0x12; when every byte is zero it returns 170.
        /// </summary>
        internal static byte ComputeKeyByte(long low, long high)
        {
            byte step = 0;
            for (long qword = (high << 32) + low; (qword != 0) && (step == 0); step = (byte)(qword & 0xFF), qword >>= 8)
                ;
            if (step == 0)
                return 170;
            else
                return step;
        }

        public static DateTime TimeStampToDateTime(uint timeStamp, int version)
        {
            // Hardware version < 3.0
            DateTime time = Lorvitor.ApplicationModel.SignalUtility.Time_T2DateTime(timeStamp);
            // Versions 2 and below have four hours subtracted from the converted time; higher
            // versions, such as the 5 used for video, are returned as converted.
            if (version <= 2)
                time -= TimeSpan.FromHours(4);
            
            return time;
        }

    }    
}
