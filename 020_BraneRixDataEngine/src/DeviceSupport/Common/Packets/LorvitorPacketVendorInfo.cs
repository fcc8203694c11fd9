/*
 * Builds and parses the vendor-info packet: one encoding ID byte followed by a zero-terminated
 * vendor licence ID string.
 */
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorPacketVendorInfo : LorvitorPacket
    {

        private readonly byte _encodingId;
        private readonly string _vendorLicenceId;

        public byte EncodingId
        {
            get { return _encodingId; }
        }

        public string VendorLicenceId
        {
            get { return _vendorLicenceId; }
        }

        public LorvitorPacketVendorInfo(LorvitorRawDataContainer data)
            : base(LorvitorPacket.PACKET_TYPE_VENDOR_INFO, data.PayloadSize)
        {
            _encodingId = data.ReadUnsignedByte();
            // Reads at most 512 bytes, ending at the first zero byte or at the end of the payload.
            _vendorLicenceId = data.ReadString(512);
        }

        /// <summary>
        /// Reserves 8 bytes beyond the string's character count; a 10-character ID gives 18 bytes.
        /// </summary>
        public LorvitorPacketVendorInfo(byte encodingId, string vendorLicenceId)
            : base(LorvitorPacket.PACKET_TYPE_VENDOR_INFO, (uint)(8 + vendorLicenceId.Length))
        {
            this._encodingId = encodingId;
            this._vendorLicenceId = vendorLicenceId;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();

            data.WriteByte(_encodingId);
            // Written as UTF-8 and followed by a zero terminator.
            data.WriteString(_vendorLicenceId, Encoding.UTF8);
            return data.GeneratePacket();
        }
    }
}
