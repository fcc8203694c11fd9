/*
 * Parses each signal's reserved field, sixteen characters each, from a read response into a
 * Reserved2s descriptor in the Trackit format.
 */
using System.Text;
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Responses;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsReserved2ReadResponse : EdfSignalsDescriptorReadResponse
    {
        public const int ELEMENT_SIZE = 16;

        public EdfSignalsReserved2ReadResponse() : base(ELEMENT_SIZE)
        {
        }

        public EdfSignalsReserved2ReadResponse(ReadResponsePacket packet) : base(packet, ELEMENT_SIZE)
        {
            // Index 3 needs 3*16+5 = 53 bytes; the 48 characters from PAYLOAD_INDEX are passed on.
            if (packet.ByteCount == (packet.Index * ELEMENT_SIZE) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * ELEMENT_SIZE);
                this.Data = new Reserved2s(descriptors, HeaderFormat.Trackit);
            }
            else
            {
                // PacketError records the mismatch and Data is left null.
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }
            this.Description = nameof(EdfSignalsReserved2ReadResponse);
        }
    }
}
