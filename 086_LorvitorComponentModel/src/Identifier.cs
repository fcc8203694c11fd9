/*
 * A short random identifier made of 8 bytes taken from a new GUID. As text it is four
 * dash-separated groups of four hex digits followed by a three-digit hex checksum group. ParseFrom
 * reverses ToString and returns null for any string that does not have that shape or whose
 * checksum does not match. Empty holds no bytes and prints as an empty string.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Lorvitor.ComponentModel
{
    public class Identifier
    {
        private byte[] _identifier;

        public Identifier()
        {
            // Only the first 8 of the GUID's 16 bytes are kept.
            byte[] identifier = Guid.NewGuid().ToByteArray();

            _identifier = new byte[8];

            for (int i = 0; i < _identifier.Length; i++)
            {
                _identifier[i] = identifier[i];
            }
        }

        private Identifier(byte[] identifier)
        {
            _identifier = identifier;
        }

        public static Identifier Empty
        {
            // Each call returns a new instance, and the class does not override equality, so test
            // IsEmpty instead of comparing with Empty.
            get { return new Identifier(null); }
        }

        public static Identifier ParseFrom(string input)
        {
            Identifier identifier = null;

            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    // The input must split into exactly five pieces: four of exactly 4 characters
                    // and a last one of 3.
                    var pieces = Regex.Split(input, "-");

                    var bytes = new byte[8];

                    bool valid = (pieces.Length == 5);

                    if (valid)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            valid = pieces[i].Length == 4;

                            if (!valid)
                                break;

                            for (int j = 0; j < 2; j++)
                            {
                                var piece = pieces[i].Substring(2*j, 2);

                                // Piece i fills bytes 2i and 2i+1, so "0A1B" as piece 0 gives
                                // bytes 0x0A and 0x1B. Non-hex characters throw, and the outer
                                // catch turns that into a null result.
                                bytes[(2*i) + j] = byte.Parse(piece, NumberStyles.HexNumber);
                            }
                        }

                        if (valid)
                        {
                            try
                            {
                                // 3 hexadecimal characters
                                if (pieces[4].Length == 3)
                                {
                                    int checkSum = int.Parse(pieces[4], NumberStyles.HexNumber);

                                    if (ToCheckSum(bytes) == checkSum)
                                    {
                                        identifier = new Identifier(bytes);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Null means the input was empty, malformed or failed the checksum; no exception
            // reaches the caller.
            return identifier;
        }

        public bool IsEmpty
        {
            get { return _identifier == null; }
        }

        public override string ToString()
        {
            if (_identifier == null)
                return string.Empty;

            int checkSum = ToCheckSum(_identifier);

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < _identifier.Length; i++)
            {
                // A dash goes before byte indices 2, 4 and 6, giving four groups of two bytes
                // each.
                if (builder.Length > 0 && i % 2 == 0)
                    builder.Append("-");

                // padded to 2 hexadecimal characters
                builder.Append(_identifier[i].ToString("X").PadLeft(2, '0'));
            }

            // padded to 3 hexadecimal characters
            builder.Append(string.Format("-{0}", checkSum.ToString("X").PadLeft(3, '0')));

            return builder.ToString();
        }

        /// <summary>
        /// The sum of eight bytes is at most 2040, so the returned value is at least 2056. For
        /// example, bytes summing to 300 give 3796, which is ED4 in hex.
        /// </summary>
        private static int ToCheckSum(byte[] identifier)
        {
            int checkSum = 0;

            foreach (var b in identifier)
            {
                checkSum += b;
            }

            // to make sure checksum has 3 hexadecimal characters max, and also to make it increment by simply increasing
            // the identifier bytes (as opposed to decrementing if we used the plain sum of identifier bytes)
            return InvertCheckSum(checkSum);
        }

        private static int InvertCheckSum(int checkSum)
        {
            return 4096 - checkSum;
        }
    }    
}
