/*
 * Holds the type-233 debug packet: an 8-byte timestamp, a source byte, a sub-source byte, then raw
 * message bytes up to the end of the payload. The stream constructor reads these fields in that
 * order, and GetSerializedPacket writes them back in the same order. The value constructor only
 * stores them. ToString shows the timestamp as a date, treating it as microseconds since the Unix
 * epoch, and dumps the message as hex.
 */
using System;
using Lorvitor.SystemUtilities;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorPacketDebug : LorvitorPacket
    {
         /// <summary>
        /// debug timestamp
        /// </summary>
        private readonly ulong _timestamp;

        /// <summary>
        /// debug source
        /// </summary>
        private readonly byte _source;

        /// <summary>
        /// debug subsource
        /// </summary>
        private readonly byte _subSource;

        /// <summary>
        /// debug message
        /// </summary>
        private readonly byte [] _data;

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketDebug(LorvitorRawDataContainer data) :
            base(233, data.PayloadSize)
        {
            _timestamp = data.ReadUnsignedLong();
            _source = data.ReadUnsignedByte();
            _subSource = data.ReadUnsignedByte();
            // 10 is the 8 + 1 + 1 bytes already read. The length is clamped to the bytes actually
            // left and never below zero. Example: payload 16 with 4 bytes remaining reads 4.
            int len = Math.Max(0, Math.Min((int)data.PayloadSize - 10, (int)data.RemainingSize));
            _data = new byte[len];
            data.Read(_data, 0, len);
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        public LorvitorPacketDebug(ulong timestamp, byte source, byte subSource, byte[] data) :
            base(233, (uint)(4 + 2 + 4 + data.Length))
        {
            _timestamp = timestamp;
            _source = source;
            _subSource = subSource;
            _data = data;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            // The long cast keeps the bit pattern, so the unsigned timestamp round-trips through
            // ReadUnsignedLong.
            data.WriteLeLong((long)_timestamp);
            data.WriteByte(_source);
            data.WriteByte(_subSource);
            data.WriteBytes(_data);
            return data.GeneratePacket();
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Millisecond precision only; finer microseconds are read but not shown.
            sb.AppendLine(string.Format("Lorvitor Debug packet : {0:yyyy-MM-dd HH:mm:ss.fff}", DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(this._timestamp)));
            sb.AppendLine("Source : " + _source.ToString());
            sb.AppendLine("SubSource : " + _subSource.ToString());
            sb.AppendLine("Data : ");
            // BitConverter gives "0A-1B"; replacing dashes yields space-separated hex, and an
            // empty message gives an empty line.
            sb.AppendLine(BitConverter.ToString(_data).Replace("-", " "));

            return sb.ToString();
        }

    }
}
