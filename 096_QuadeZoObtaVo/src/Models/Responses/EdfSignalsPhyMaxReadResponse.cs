/*
 * Builds a PhyMaxs descriptor from a read response carrying each signal's physical maximum, eight
 * characters per field.
 */
using System.Text;
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Responses;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsPhyMaxReadResponse : EdfSignalsDescriptorReadResponse
    {
        public const int ELEMENT_SIZE = 8;

        public EdfSignalsPhyMaxReadResponse() : base(ELEMENT_SIZE)
        {
        }

        public EdfSignalsPhyMaxReadResponse(ReadResponsePacket packet) : base(packet, ELEMENT_SIZE)
        {
            // With Index 5 the packet must be 5*8+5 = 45 bytes before 40 characters are read from
            // PAYLOAD_INDEX.
            if (packet.ByteCount == (packet.Index * ELEMENT_SIZE) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * ELEMENT_SIZE);
                this.Data = new PhyMaxs(descriptors);
            }
            else
            {
                // Data stays null, so PacketError is the only sign of the mismatch.
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }

            this.Description = nameof(EdfSignalsPhyMaxReadResponse);
            
        }
    }
}
