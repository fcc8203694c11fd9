namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Lorvitor packet login prompt
    /// </summary>
    public class LorvitorPacketLoginPrompt : LorvitorPacket
    {
        private const int PromptLength = 5;

        /// <summary>
        /// Size in bytes of payload of the packet
        /// </summary>
        public const int PacketPayloadSize =
              PromptLength
            + 1;    // Trailing null char

        private readonly string _prompt;

        public string Prompt
        {
            get { return _prompt; }
        }

        /// <summary>
        /// Create packet from stream data
        /// </summary>
        public LorvitorPacketLoginPrompt(LorvitorRawDataContainer data) :
            base(241, data.PayloadSize)
        {
            // The read is fixed at 6 bytes, five prompt characters and a terminator, whatever
            // payload size was given.
            _prompt = data.ReadFixedLengthString(PacketPayloadSize);
        }

        public LorvitorPacketLoginPrompt(string prompt) :
            base(241, PacketPayloadSize)
        {
            _prompt = prompt;
        }

        public override byte[] GetSerializedPacket()
        {
            var data = CreateSerializedData();
            // The size is fixed at 6, so a prompt longer than five characters makes the written
            // bytes differ from the declared size.
            data.WriteString(_prompt, System.Text.Encoding.ASCII);
            return data.GeneratePacket();
        }

        public override string ToString()
        {
            return $"LorvitorPacketLoginPrompt : Prompt :{Prompt} ";
        }
    }
}
