using System;
using System.Text.RegularExpressions;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// BluetoothAddress class (BDADDR)
    /// </summary>
    public class BluetoothAddress
    {
        // Fields
        private const string Separator = ":";
        /// <summary>
        /// Matches anywhere in the text, so an address inside a longer string still parses; the
        /// pattern uses ':' separators only.
        /// </summary>
        private const string PatternMatch = "([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2}";
        private byte[] address;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="address">Address array</param>
        private BluetoothAddress(byte[] address)
        {
            // Any other length leaves the address null, and the object then reports IsEmpty.
            if ((address != null) && (address.Length == 6))
            {
                this.address = address;
            }
        }

        /// <summary>
        /// Checks if the address is empty
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (this.address == null);
            }
        }

        /// <summary>
        /// ToString override
        /// </summary>
        /// <returns>Xx:xx:xx:xx:xx:xx hex string</returns>
        public override string ToString()
        {
            if (this.address != null)
            {
                return HexString.BytesToHex(this.address, Separator);
            }
            // An empty address gives a fixed marker instead of hex text.
            return "BluetoothAddress.Empty";
        }

        /// <summary>
        /// Output byte array
        /// </summary>
        /// <returns>Address bytes</returns>
        public byte[] ToByteArray()
        {
            return this.address;
        }

        /// <summary>
        /// Equals override
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>True if equal</returns>
        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is BluetoothAddress))
            {
                return false;
            }
            var address = obj as BluetoothAddress;
            // Two empty addresses are never equal. An empty address compared with a non-empty one
            // still reaches the next line with a null array.
            if (address.IsEmpty && IsEmpty)
            {
                return false;
            }
            return this.address.ValuesEqual(address.address);
        }

        /// <summary>
        /// Parses the input string
        /// </summary>
        /// <param name="address">XX:XX:XX:XX:XX:XX format address</param>
        /// <returns>Parsed object</returns>
        public static BluetoothAddress Parse(string address)
        {
            // Lower-casing first means hex is parsed the same regardless of case. A null string
            // throws here, and a failed match returns null.
            Match input = Regex.Match(address.ToLower(), PatternMatch);
            if (input.Success)
            {
                string hex = input.Value.Replace(Separator, string.Empty);
                byte[] bytes = HexString.HexToBytes(hex);
                if (bytes.Length == 6)
                {
                    return new BluetoothAddress(bytes);
                }
            }
            return null;
        }

        /// <summary>
        /// Checks given string
        /// </summary>
        /// <param name="address">Text to check</param>
        /// <returns>True if xx:xx:xx:xx:xx:xx format</returns>
        public static bool IsValid(string address)
        {
            // Case-sensitive input is accepted, since the pattern allows both cases.
            Match match = Regex.Match(address, PatternMatch);
            return match.Success;
        }
    }
}
