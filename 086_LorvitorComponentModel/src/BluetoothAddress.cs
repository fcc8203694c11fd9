/*
 * Wraps a six-byte Bluetooth device address parsed from colon-separated hex text, with equality
 * and hashing based on the bytes.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel
{
    public class BluetoothAddress
    {
        private readonly byte[] _bda;

        private BluetoothAddress(byte[] bda)
        {
            // Any other length leaves _bda null, which makes the address empty.
            if (bda != null && bda.Length == 6)
            {
                _bda = bda;
            }
        }

        public bool IsEmpty
        {
            get { return _bda == null; }
        }

        public override string ToString()
        {
            return _bda != null ? HexStringUtils.BytesToHex(_bda, ":") : "<empty>";
        }

        public byte[] ToByteArray()
        {
            return _bda;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is BluetoothAddress))
            {
                return false;
            }

            var other = (BluetoothAddress)obj;

            return Equals(other);
        }

        protected bool Equals(BluetoothAddress other)
        {
            // Two empty addresses are not treated as equal to each other.
            if (other.IsEmpty && IsEmpty)
            {
                return false;
            }

            return _bda.SequenceEqual(other._bda);
        }

        public override int GetHashCode()
        {
            // Folds each byte as hash * 31 + byte, starting from 17; empty addresses hash to 0.
            return _bda == null ? 0 : _bda.Aggregate(17, (hash, value) => hash * 31 + value);
        }

        public static BluetoothAddress Parse(string address)
        {
            // Not anchored, so the first six hex pairs found anywhere in the text are used; no
            // match returns null.
            Match match = Regex.Match(address.ToLower(), "([0-9,a-f,A-F]{2}:){5}([0-9,a-f,A-F]{2})");
            if (match.Success)
            {
                byte[] bda = HexStringUtils.HexToBytes(match.Value.Replace(":", ""));
                if (bda.Length == 6)
                {
                    return new BluetoothAddress(bda);
                }
            }
            return null;
        }

        public static bool IsValid(string address)
        {
            // Anchored, unlike Parse: the whole string must be exactly six colon-separated hex
            // pairs.
            return Regex.Match(address, "^([0-9,a-f,A-F]{2}:){5}[0-9,a-f,A-F]{2}$").Success;
        }
    }
}
