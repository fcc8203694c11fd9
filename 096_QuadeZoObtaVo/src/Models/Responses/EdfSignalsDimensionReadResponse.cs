/*
 * Turns a read response holding each signal's dimension, eight characters per field, into a
 * Dimensions descriptor, or records a length mismatch.
 */
using System.Text;
using QuadeZo.ObtaVo.Models;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsDimensionReadResponse : EdfSignalsDescriptorReadResponse
    {
        public const int ELEMENT_SIZE = 8;

        public EdfSignalsDimensionReadResponse() : base(ELEMENT_SIZE)
        {
        }

        public EdfSignalsDimensionReadResponse(ReadResponsePacket packet) : base(packet, ELEMENT_SIZE)
        {
            // Index 2 needs 2*8+5 = 21 bytes; the 16 characters from PAYLOAD_INDEX are parsed.
            if (packet.ByteCount == (packet.Index * ELEMENT_SIZE) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * ELEMENT_SIZE);
                this.Data = new Dimensions(descriptors);
            }
            else
            {
                // Only the error is set here; Data is left unassigned and so stays null.
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }

            this.Description = nameof(EdfSignalsDimensionReadResponse);
        }
    }
}
