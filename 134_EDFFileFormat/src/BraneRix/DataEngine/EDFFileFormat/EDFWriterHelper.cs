using System;
using System.IO;
using System.Text;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine.EDFFileFormat
{
    /// <summary>
    /// Writes the fixed-width ASCII-style header fields of EDF.
    /// </summary>
    public static class EDFWriterHelper
    {
        /// <summary>
        /// Writes the string data.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="data">The data.</param>
        /// <param name="numBytes">The num bytes.</param>
        /// <param name="encoding">The encoding.</param>
        public static void WriteString(BinaryWriter writer, string data, int numBytes, Encoding encoding)
        {
            data = data.Trim();

            var bdata = new byte[numBytes];
            int charsize = TrimSize(data, numBytes, encoding);
            int count = encoding.GetBytes(data, 0, charsize, bdata, 0);
            if (count < (numBytes))
            {
                var sEmpty = encoding.GetBytes(SpecialCharacter.EmptyCharacter);
                for (int i = count; i < numBytes; i++)
                    bdata[i] = sEmpty[0];
            }
            writer.Write(bdata);
        }

        /// <summary>
        /// Removes characters until the encoded length fits, so multi-byte characters are never
        /// split across the field boundary.
        /// </summary>
        private static int TrimSize(string data, int maxLength, Encoding enc)
        {
            int charsize = Math.Min(data.Length, maxLength);
            data = data.TakeMax(charsize);
            while (charsize > 0 && enc.GetByteCount(data) > maxLength)
            {
                charsize--;
                data = data.TakeMax(charsize);
            }
            return charsize;
        }

        /// <summary>
        /// EDF header fields are plain ASCII: characters outside 32..126 become '_'.
        /// </summary>
        public static string SanitizeLabel(string label)
        {
            var chars = (label ?? string.Empty).ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                if (chars[i] < ' ' || chars[i] > '~')
                    chars[i] = '_';
            return new string(chars);
        }

        /// <summary>
        /// Writes an empty string.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="count">The count.</param>
        /// <param name="encoding">The encoding.</param>
        public static void WriteEmptyString(BinaryWriter writer, int count, Encoding encoding)
        {
            WriteString(writer, string.Empty, count, encoding);
        }
    }
}
