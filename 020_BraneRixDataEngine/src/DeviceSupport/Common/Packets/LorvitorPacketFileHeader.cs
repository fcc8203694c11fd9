using Lorvitor.ComponentModel;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet file header
    /// </summary>
    public class LorvitorPacketFileHeader : LorvitorPacket
    {
        /// <summary>
        /// Version of the packet
        /// </summary>
        public const int RecProtocolVersion = 0x02;

        /// <summary>
        /// Size of the label as bytes
        /// </summary>
        private const int LabelSize = 3;

        /// <summary>
        /// Size of the device type as bytes
        /// </summary>
        private const int DevicetypeSize = 20;

        /// <summary>
        /// Size of payload before the serioal number
        /// </summary>
        private const uint PacketPayloadBasesize =
             1      // Version
           + 4      // Label
           + 21     // Device type
           + 1      // Fw major
           + 1      // Fw minor
           + 1;     // Fw patch

        /// <summary>
        /// Version of packet
        /// </summary>
        private readonly int _version;

        /// <summary>
        /// Label of device
        /// </summary>
        private readonly string _label;

        /// <summary>
        /// Serial of device
        /// </summary>
        private readonly string _serialNo;

        /// <summary>
        /// Type of device
        /// </summary>
        private readonly string _deviceType;

        /// <summary>
        /// FW major version
        /// </summary>
        private readonly int _fwMajor;

        /// <summary>
        /// FW minor version
        /// </summary>
        private readonly int _fwMinor;

        /// <summary>
        /// FW patch version
        /// </summary>
        private readonly int _fwPatch;

        /// <summary>
        /// Version of packet
        /// </summary>
        public int Version
        {
            get { return _version; }
        }

        /// <summary>
        /// Label of device
        /// </summary>
        public string Label
        {
            get { return _label; }
        }

        /// <summary>
        /// Serial of device
        /// </summary>
        public string SerialNo
        {
            get { return _serialNo; }
        }

        /// <summary>
        /// Type of device
        /// </summary>
        public string DeviceType
        {
            get { return _deviceType; }
        }

        /// <summary>
        /// FW major version
        /// </summary>
        public int FwMajor
        {
            get { return _fwMajor; }
        }

        /// <summary>
        /// FW minor version
        /// </summary>
        public int FwMinor
        {
            get { return _fwMinor; }
        }

        /// <summary>
        /// FW patch version
        /// </summary>
        public int FwPatch
        {
            get { return _fwPatch; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketFileHeader(LorvitorRawDataContainer data) :
            base(90, data.PayloadSize)
        {
            _version = data.ReadUnsignedByte();
            // The label is a 4-byte fixed field and the device type a 21-byte one, each holding
            // the text plus a terminator, matching the base size of 29 bytes.
            _label = data.ReadFixedLengthString(LabelSize + 1);
            _deviceType = data.ReadFixedLengthString(DevicetypeSize + 1);
            _fwMajor = data.ReadUnsignedByte();
            _fwMinor = data.ReadUnsignedByte();
            _fwPatch = data.ReadUnsignedByte();
            // The serial number has no set length and takes whatever remains of the data.
            _serialNo = data.ReadString(data.RemainingSize);
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        public LorvitorPacketFileHeader(
            int version, 
            string label, 
            string deviceType,
            int fwMajor, 
            int fwMinor, 
            int fwPatch, 
            string serialNo) :
            base(90, PacketPayloadBasesize + (uint) serialNo.Length + 1)
        {
            _version = version;
            _label = label;
            _deviceType = deviceType;
            _fwMajor = fwMajor;
            _fwMinor = fwMinor;
            _fwPatch = fwPatch;
            _serialNo = serialNo;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteByte((byte)_version);
            // The helper pads or fits each string to its fixed width, so the firmware bytes always
            // start at byte 26.
            data.WriteBytes(ByteUtilities.WriteNullTerminatedString(_label, Encoding.ASCII, LabelSize + 1));
            data.WriteBytes(ByteUtilities.WriteNullTerminatedString(_deviceType, Encoding.ASCII, DevicetypeSize + 1));
            data.WriteByte((byte)_fwMajor);
            data.WriteByte((byte)_fwMinor);
            data.WriteByte((byte)_fwPatch);
            data.WriteString(_serialNo, Encoding.ASCII);
            return data.GeneratePacket();
        }

        public override string ToString()
        {
            return $"LorvitorPacketFileHeader: Version : {Version}, Label : {Label}, SerialNo : {SerialNo}, DeviceType : {DeviceType}, FwMajor : {FwMajor}, FwMinor : {FwMinor}, FwPatch : {FwPatch}";
        }
    }
}
