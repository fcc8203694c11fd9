/*
 * Reads each signal's transducer type, 24 characters per field, from a read response into
 * TransducerTypes; the Trackit format makes that descriptor use the same 24-character width.
 */
using System.Text;
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Responses;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsTransducerTypeReadResponse : EdfSignalsDescriptorReadResponse
    {
        public const int ELEMENT_SIZE = 24;

        public EdfSignalsTransducerTypeReadResponse() : base(ELEMENT_SIZE)
        {
        }

        public EdfSignalsTransducerTypeReadResponse(ReadResponsePacket packet) : base(packet, ELEMENT_SIZE)
        {
            // Index 2 needs 2*24+5 = 53 bytes; the 48 characters from PAYLOAD_INDEX follow.
            if (packet.ByteCount == (packet.Index * ELEMENT_SIZE) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * ELEMENT_SIZE);
                this.Data = new TransducerTypes(descriptors, HeaderFormat.Trackit);
            }
            else
            {
                // Data is left null and the mismatch goes to PacketError.
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }
            this.Description = nameof(EdfSignalsTransducerTypeReadResponse);
        }
    }
}
