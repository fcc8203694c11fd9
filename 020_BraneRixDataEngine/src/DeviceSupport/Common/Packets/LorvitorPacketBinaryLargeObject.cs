/*
 * Carries a 64-bit time followed by an opaque byte blob under the VendorSpecificBlobIn type. It is
 * either parsed from a received container or built from values, and can be serialized back.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorPacketBinaryLargeObject : LorvitorPacket
    {
        private const int PacketPayloadBaseSize = 8;
        public ulong Time => _time;
        public byte[] Blob => _blob;

        private readonly ulong _time;
        private readonly byte[] _blob;

        public LorvitorPacketBinaryLargeObject(LorvitorRawDataContainer data)
            : base((uint)LorvitorPacketType.VendorSpecificBlobIn, data.PayloadSize)
        {
            _time = data.ReadUnsignedLong();
            // Takes every byte left after the time as the blob, so the blob length is the
            // container's Length minus its current read position.
            _blob = new byte[data.Length - data.PointerPos];
            data.Read(_blob, 0, _blob.Length);
        }

        public LorvitorPacketBinaryLargeObject(ulong time, byte[] blob)
            : base((uint)LorvitorPacketType.VendorSpecificBlobIn, (uint)(PacketPayloadBaseSize + blob.Length))
        {
            _time = time;
            _blob = blob;
        }

        public override byte[] GetSerializedPacket()
        {
            var rawData = CreateSerializedData();
            rawData.WriteLeLong((long)_time);
            rawData.WriteBytes(_blob);
            return rawData.GeneratePacket();
        }
    }
}
