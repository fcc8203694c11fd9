namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor file packet
    /// </summary>
    public class LorvitorPacketFile : LorvitorPacket
    {
        /// <summary>
        /// Size in bytes of the name of files
        /// </summary>
        private const int FilenameLength =
            12;

        /// <summary>
        /// Size in bytes of packet without file content
        /// </summary>
        private const int PacketBasePayloadSize =
              4     // FileNo
            + FilenameLength
            + 1;    // Terminating zero of filename

        /// <summary>
        /// Chunk position in file
        /// </summary>
        private readonly uint _chunkNo;

        /// <summary>
        /// Filename
        /// </summary>
        private readonly string _filename;

        /// <summary>
        /// file contents data buffer
        /// </summary>
        private readonly byte[] _data;

        /// <summary>
        /// Chunk position in file
        /// </summary>
        public uint ChunkNo
        {
            get { return _chunkNo; }
        }

        /// <summary>
        /// Filename
        /// </summary>
        public string Filename
        {
            get { return _filename; }
        }

        /// <summary>
        /// file contents data buffer
        /// </summary>
        public byte[] Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketFile(LorvitorRawDataContainer data) :
            base(246, data.PayloadSize)
        {
            _chunkNo = data.ReadUnsignedInt();
            // The filename field is a fixed 13 bytes: 12 characters and a terminator.
            _filename = data.ReadFixedLengthString(FilenameLength + 1);
            // The file content takes the payload left after the 17-byte header, clamped to the
            // data present, so it is empty rather than negative on short input.
            _data = new byte[System.Math.Max(0, System.Math.Min((int)data.PayloadSize - PacketBasePayloadSize, (int)data.RemainingSize))];
            data.Read(_data, 0, _data.Length);
        }

        /// <summary>
        /// Construct the packet - used when setting up second gen mock devices
        /// </summary>
        public LorvitorPacketFile(uint chunkNo, string filename, byte[] data) :
            base(246, (uint) (PacketBasePayloadSize + data.Length))
        {
            _chunkNo = chunkNo;
            _filename = filename;
            _data = data;
        }

        /// <summary>
        /// Serialize the packet to byte[]
        /// </summary>
        /// <returns>the packet; as byte[]</returns>
        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            data.WriteLeInt((int)_chunkNo);
            data.WriteString(_filename, System.Text.Encoding.ASCII);
            // Padding is worked out from the character count, on the assumption that WriteString
            // adds the terminator, so the content always starts at byte 17.
            data.SkipBytes(FilenameLength - _filename.Length);
            data.WriteBytes(_data);
            return data.GeneratePacket();
        }
    }
}
