/*
 * Converts byte arrays to and from uppercase hexadecimal text, two characters per byte, and strips
 * leading '0' characters from hex strings. Passing the output of ToString to FromString gives back
 * the original bytes.
 */
using System.Text;

namespace BraneRix.Cryptography
{
    public static class Base16
    {
        public static string ToString(byte[] content)
        {
            StringBuilder encryptedContent = new StringBuilder();

            foreach(byte characterData in content)
            {
                // The "X" format gives a single digit for values below 16, so PadLeft keeps every
                // byte at two characters; 10 becomes "A", then "0A".
                encryptedContent.Append(characterData.ToString("X").PadLeft(2, '0'));
            }

            return encryptedContent.ToString();
        }

        public static byte[] FromString(string content)
        {
            // An odd-length string loses its last character, so "ABC" yields one byte, 0xAB.
            byte[] bytes = new byte[content.Length / 2];

            for(int index = 0; index < bytes.Length; index++)
            {
                string byteValue = content.Substring(index * 2, 2);
                // byte.Parse throws a FormatException for any pair that is not hexadecimal.
                bytes[index] = byte.Parse(byteValue, System.Globalization.NumberStyles.HexNumber);
            }

            return bytes;
        }

        public static string Trim(string content)
        {
            if(content.Length == 0)
            {
                return string.Empty;
            }

            int index = 0;

            while(index < content.Length)
            {
                if(content[index] != '0')
                {
                    break;
                }

                index++;
            }

            // A single "0" is returned only when every character was '0', as in "0000"; "00F1"
            // returns "F1".
            if(index == content.Length)
            {
                return "0";
            }
            else
            {
                return content.Substring(index);
            }
        }
    }
}
