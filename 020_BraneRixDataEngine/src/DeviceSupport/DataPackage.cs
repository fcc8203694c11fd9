/*
 * Holds a device packet type and its payload, with Size taken from the payload length. Helpers
 * read UTF-8 strings from the payload and compute a packet checksum and a header checksum.
 */
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// A device data package holding a device specific packet type and a payload.
    /// </summary>
    public class DataPackage
    {
        public byte PacketType { get; set; }
        public ushort Size => (ushort)Payload.Length;
        public byte[] Payload { get; set; }

        public override string ToString()
        {
            return $"Base: {PacketType}, {Size}";
        }

        public static DataPackage CreatePackage()
        {
            return new DataPackage();
        }

        /// <summary>
        /// Returns null when offset lies past the end and cuts size back to the bytes left; it
        /// strips NULs at both ends, then cuts at the first inner NUL. Example: "AB\0\0CD\0" gives
        /// "AB".
        /// </summary>
        protected string GetString(int offset, int size)
        {
            if (offset > Payload.Length)
            {
                return null;
            }

            if (offset + size > Payload.Length)
            {
                size = Payload.Length - offset;
            }

            var unrefinedString = Encoding.GetString(Payload, offset, size);
            var refinedString = unrefinedString.Trim(new char[] { '\0' });
            var firstIndex0 = refinedString.IndexOf('\0');
            if (firstIndex0 > 0)
            {
                refinedString = refinedString.Remove(firstIndex0);
            }

            return refinedString;
        }

        protected Encoding Encoding => Encoding.UTF8;

        /// <summary>
        /// Adds 0xA5, the type, both length bytes and every payload byte, and keeps the low 16
        /// bits. Example: type 1 with payload {2,3} gives 165+1+0+2+2+3 = 173.
        /// </summary>
        public static ushort CalculateChecksum(uint packetType, byte[] payload)
        {
            uint sum = 165; //A5
            sum += packetType;
            sum += (uint)(payload.Length >> 8);
            sum += (uint)(payload.Length & 255);
            for (int i = 0; i < payload.Length; i++)
                sum += (uint)(payload[i] & 255);
            return (ushort)(65535L & sum);
        }
        
        /// <summary>
        /// Adds 0x5A, both checksum bytes, the low type byte and both size bytes, and keeps the low
        /// 8 bits.
        /// </summary>
        public static byte CalculateHeaderChecksum(uint pktChecksum, uint pktType, uint pktSize)
        {
            uint sum = 90; //5A
            sum += (pktChecksum >> 8) & 255;
            sum += pktChecksum & 255;
            sum += pktType & 255;
            sum += (pktSize >> 8) & 255;
            sum += pktSize & 255;
            return (byte)(255L & sum);
        }
    }
}
