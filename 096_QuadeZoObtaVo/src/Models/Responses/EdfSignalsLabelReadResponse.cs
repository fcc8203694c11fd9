/*
 * Parses each signal's label, sixteen characters per field, from a read response into a Labels
 * descriptor.
 */
using System.Text;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsLabelReadResponse : EdfSignalsDescriptorReadResponse
    {
        public const int ELEMENT_SIZE = 16;
        public EdfSignalsLabelReadResponse() : base(ELEMENT_SIZE)
        {
        }

        public EdfSignalsLabelReadResponse(ReadResponsePacket packet) : base(packet, ELEMENT_SIZE)
        {
            // Labels are twice the width of most fields: Index 2 needs 2*16+5 = 37 bytes and 32
            // characters from PAYLOAD_INDEX.
            if (packet.ByteCount == (packet.Index * ELEMENT_SIZE) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * ELEMENT_SIZE);
                this.Data = new Labels(descriptors);
            }
            else
            {
                // On mismatch Data is left null and only PacketError reports the failure.
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }

            this.Description = nameof(EdfSignalsLabelReadResponse);
        }
    }
}
