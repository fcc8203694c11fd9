/*
 * Builds and parses the insert-binary-large-object command, whose payload is an arbitrary byte
 * array with no length field of its own.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands
{
    public class LorvitorPacketCommandInsertBinaryLargeObject : LorvitorPacketCommand
    {
        private const uint CommandPacketPayloadBasesize = 0;

        private readonly byte[] _blob;

        public byte[] Blob
        {
            get { return _blob; }
        }

        public LorvitorPacketCommandInsertBinaryLargeObject(LorvitorRawDataContainer data)
            : base(data)
        {
            // The blob is everything from the current read position to the end of the payload.
            _blob = new byte[data.Length - data.PointerPos];
            data.Read(_blob, 0, _blob.Length);
        }

        /// <summary>
        /// The payload size equals the blob length, so an empty array gives a header-only packet.
        /// </summary>
        public LorvitorPacketCommandInsertBinaryLargeObject(byte[] blob)
            : base(COMMAND_INSERT_BINARY_LARGE_OBJECT, (uint)blob.Length)
        {
            _blob = blob;
        }

        public override byte[] GetSerializedPacket()
        {
            LorvitorRawDataContainer data = this.CreateSerializedData();
            data.WriteBytes(_blob);
            return data.GeneratePacket();
        }
    }
}
