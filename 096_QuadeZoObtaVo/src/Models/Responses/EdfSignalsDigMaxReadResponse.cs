/*
 * Parses a read response carrying each signal's digital maximum, eight characters per field, into
 * a DigMaxs descriptor, or flags a length mismatch instead.
 */
using System;
using System.Text;
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Responses;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsDigMaxReadResponse : EdfSignalsDescriptorReadResponse
    {
        public const int ELEMENT_SIZE = 8;

        public EdfSignalsDigMaxReadResponse() : base(ELEMENT_SIZE)
        {
        }

        public EdfSignalsDigMaxReadResponse(ReadResponsePacket packet) : base(packet, ELEMENT_SIZE)
        {
            // Index counts the fields: with 4 of them the packet must hold 4*8+5 = 37 bytes, and
            // 32 characters are taken from PAYLOAD_INDEX.
            if (packet.ByteCount == (packet.Index * ELEMENT_SIZE) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * ELEMENT_SIZE);
                this.Data = new DigMaxs(descriptors);
            }
            else
            {
                // On mismatch Data is null and PacketError is set, so callers can test either one.
                this.Data = null;
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }

            this.Description = nameof(EdfSignalsDigMaxReadResponse);
            
        }
    }
}
