/*
 * Abstract base for device packets. Each instance fixes a packet type and payload size at
 * construction. Subclasses build their bytes in GetSerializedPacket, normally by taking the
 * container from CreateSerializedData, writing their fields in order and calling GeneratePacket.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{/// <summary>
 /// Base class for all packets
 /// </summary>
    public abstract class LorvitorPacket
    {
        public const int LongWidth = 8;

        public const int IntWidth = 4;

        public const int ShortWidth = 2;

        public const int ByteWidth = 1;

        // Header size and packet types the packet classes name (values from LorvitorDeviceConstants).
        public const int PACKET_HEADER_SIZE = 6;
        public const uint PACKET_TYPE_TIMESTAMP = LorvitorDeviceConstants.REC_PACKET_ID_TIMESTAMP, PACKET_TYPE_STUDY_QUALITY = LorvitorDeviceConstants.REC_PACKET_ID_STUDY_QUALITY,
            PACKET_TYPE_SERIAL_INFO = LorvitorDeviceConstants.REC_PACKET_ID_SERIALPORTINFO, PACKET_TYPE_VENDOR_INFO = LorvitorDeviceConstants.REC_PACKET_ID_VENDORINFO;

        private readonly uint _packetType;

        /// <summary>
        /// Protected so subclasses can read it. Subclasses set it to the length of their own fields
        /// only, without the PACKET_HEADER_SIZE header.
        /// </summary>
        protected readonly uint _payloadSize;

        public uint PayloadSize => _payloadSize;

        public uint PacketType => _packetType;

        public abstract byte[] GetSerializedPacket();

        /// <summary>
        /// Allocates a zeroed buffer of exactly PayloadSize bytes tagged with PacketType, so a
        /// subclass must declare a payload size that matches the bytes it writes.
        /// </summary>
        protected virtual LorvitorRawDataContainer CreateSerializedData()
        {
            return new LorvitorRawDataContainer(new byte[PayloadSize], PacketType);
        }

        protected LorvitorPacket(uint packetType, uint payloadSize)
        {
            _packetType = packetType;
            _payloadSize = payloadSize;
        }
    }
}
