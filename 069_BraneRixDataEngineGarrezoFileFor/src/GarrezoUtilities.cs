using System;
using System.IO;
using System.Text;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents a utilities class to aid with the format.
    /// </summary>
    public static class GarrezoUtilities
    {
        /// <summary>
        /// Given a big endian signature, this method returns true if the acquisition lead is in big endian;
        /// false for a little endian.
        /// </summary>
        internal static bool IsBigEndianFormat(uint signature)
        {
            return ((signature & 0x55AAAA00) == 0x55AAAA00) || ((signature & 0xAA555500) == 0xAA555500);
        }

        internal static bool IsExtendedFile(uint signature)
        {
            // Every extended signature also passes IsBigEndianFormat.
            return ((signature & 0xAA555500) == 0xAA555500);
        }
        
        /// <summary>
        /// Given an reader and a file name, reate the right reader based on the signature of the structure.
        /// </summary>
        internal static BinaryReader CreateReaderBasedOnSignature(uint signature, string filename)
        {
            // Extended files use the general file reader; all others use the big-endian reader.
            if (IsExtendedFile(signature))
                return Lorvitor.SystemUtilities.FileReader.GetFileReader(filename);
            
            return CreateReaderBasedOnSignature(filename);
        }

        /// <summary>
        /// Queries for the data using a file header.
        /// </summary>
        internal static BinaryReader CreateReaderBasedOnSignature(BinaryReader reader, string filename)
        {
            var fileSignature = reader.ReadUInt32();
            // The reader is closed here, so the caller must not use it again.
            reader.Close();

            return CreateReaderBasedOnSignature(fileSignature, filename);
        }

        internal static BinaryReader CreateReaderBasedOnSignature(string filename)
        {
            try
            {
                var s1 = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                var s2 = new BufferedStream(s1, 4096);
                
                var converter = new BigEndianBitConverter();
                return new EndianBinaryReader(converter, s2);
            }
            catch
            {
                // Any failure to open the file returns null rather than throwing.
                return null;
            }
        }

        /// <summary>
        /// Queries the date/time of a block.
        /// </summary>
        internal static DateTime QueryDateTime(uint dateBlock, uint timeBlock)
        {
            var day = (int)(dateBlock & 0x000000ff);
            var month = (int)((dateBlock >> 8) & 0x000000ff);
            // The date is packed as day in the low byte, month in the next byte and year in the
            // high 16 bits.
            var year = (int)((dateBlock >> 16) & 0x0000ffff);

            var hundredths = (int)(timeBlock & 0x000000ff);
            var second = (int)((timeBlock >> 8) & 0x000000ff);
            var minute = (int)((timeBlock >> 16) & 0x000000ff);
            var hour = (int)((timeBlock >> 24) & 0x000000ff);

            // The lowest time byte counts hundredths of a second; multiplying by 10 gives
            // milliseconds. Invalid fields throw.
            return new DateTime(year, month, day, hour, minute, second, hundredths * 10);
        }

        internal static string ReadDotNetString(BinaryReader reader, int length)
        {
            var data = reader.ReadBytes(length);
            // The text is cut at the first NUL so padding after it is dropped.
            var bufferString = Encoding.UTF8.GetString(data).Trim();
            var terminator = bufferString.IndexOf('\0');
            return terminator >= 0 ? bufferString.Substring(0, terminator) : bufferString;
        }

        /// <summary>
        /// Gets the sampling rate from a divider.
        /// </summary>
        internal static double GetSamplingRateFromSamplingRateDivider(ushort divider)
        {
            // Each divider step is 0.1 ms. Example: a divider of 10 gives 1 ms, which is 1000 Hz;
            // a divider of 0 gives infinity.
            var samplingTime = 0.0001 * divider;
            return 1 / (double)(samplingTime);
        }

        internal static int GetDigits(uint signature)
        {
            if (signature == 0x55AAAA50 || signature == 0x55AAAA54)
                return 16;
            
            if (signature == 0x55AAAA51 || signature == 0x55AAAA55)
                return 8;
            
            // Any signature not listed gives 0 digits.
            return 0;
        }

        internal static bool ValidateIfTimeOnlyHeader(uint signature)
        {
            return (signature & 0xAA5555AA) == 0xAA5555AA;
        }

        internal static bool ValidateIf60PerMilliseconds(uint signature)
        {
            return (signature & 0xAA5555A5) == 0xAA5555A5;
        }

        internal static bool ValidateIfHasAnyFractionalPart(uint signature)
        {
            return ((signature & 0x55AAAA54) == 0x55AAAA54) || ((signature & 0x55AAAA55) == 0x55AAAA55);
        }

        /// <summary>
        /// Query if a version is a EVRALIX View file.
        /// </summary>
        internal static bool ValidateEvralixView(int version)
        {
            // Any positive version counts as a EVRALIX view file.
            return version > 0;
        }

        /// <summary>
        /// Parses a .Net string with multiple formats.
        /// </summary>
        internal static bool ParseWithMultipleFormats(string input, out DateTime result)
        {
            var s = input.Trim();

            var dateFormat1 = new[] { @"yyyyMMdd", @"yyyyMMdd.HHmmss" };
            // The exact formats are tried first; after that, parsing uses the current culture.
            if (DateTime.TryParseExact(s, dateFormat1, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out result))
                return true;

            if (DateTime.TryParse(input.Trim(), out result))
                return true;
            return false;
        }
    }
}
