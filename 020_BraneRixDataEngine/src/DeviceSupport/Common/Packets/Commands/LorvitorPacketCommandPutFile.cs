/*
 * Builds and parses the put-file command, which carries one chunk of a file. The payload is a
 * 4-byte chunk number, a 13-byte zero-terminated filename field, and then the chunk data filling
 * the rest.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandPutFile : LorvitorPacketCommand
    {
        private const int FilenameLength = 12;

        const uint CommandPacketPayloadBasesize = sizeof(uint) + FilenameLength + 1;

        private readonly uint _chunkNo;
        private readonly string _filename;
        private readonly byte[] _data;

        public string Filename
        {
            get { return _filename; }
        }

        public uint ChunkNo
        {
            get { return _chunkNo; }
        }

        public byte[] Data
        {
            get { return _data; }
        }

        public LorvitorPacketCommandPutFile(LorvitorRawDataContainer data)
            : base(data)
        {
            _chunkNo = data.ReadUnsignedInt();
            _filename = data.ReadFixedLengthString(FilenameLength + 1);
            // The chunk data is whatever remains after the fixed 17-byte prefix.
            _data = new byte[data.Length - data.PointerPos];
            data.Read(_data, 0, _data.Length);
        }

        public LorvitorPacketCommandPutFile(uint chunkNo, string filename, byte[] data)
            : base(LorvitorPacketCommand.COMMAND_PUT_FILE, (uint)(CommandPacketPayloadBasesize + data.Length))
        {
            this._chunkNo = chunkNo;
            this._filename = filename;
            _data = data;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();

            data.WriteLeInt((int)_chunkNo);
            // Names longer than 12 characters are cut to 12, so the field never exceeds its 13
            // bytes.
            string adaptedFilename = _filename.Substring(0, System.Math.Min(_filename.Length, FilenameLength));
            data.WriteString(adaptedFilename, System.Text.Encoding.ASCII);
            // Pads after the terminator so the field always spans 13 bytes. For "A.BIN", five
            // characters and a zero are written, then seven bytes are skipped unchanged.
            data.SkipBytes(FilenameLength - adaptedFilename.Length);
            data.WriteBytes(_data);
            return data.GeneratePacket();
        }

    }
}
