/*
 * Reads each signal's digital minimum from a read response, eight characters per field, into a
 * DigMins descriptor; a wrong packet length is flagged instead.
 */
using System;
using System.Text;
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Responses;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsDigMinReadResponse : EdfSignalsDescriptorReadResponse
    {
        public const int ELEMENT_SIZE = 8;

        public EdfSignalsDigMinReadResponse() : base(ELEMENT_SIZE)
        {
        }

        public EdfSignalsDigMinReadResponse(ReadResponsePacket packet) : base(packet, ELEMENT_SIZE)
        {
            // Example: Index 3 requires 3*8+5 = 29 bytes, then 24 characters starting at
            // PAYLOAD_INDEX are decoded as ASCII.
            if (packet.ByteCount == (packet.Index * ELEMENT_SIZE) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * ELEMENT_SIZE);
                this.Data = new DigMins(descriptors);
            }
            else
            {
                // Data is cleared and the mismatch recorded in PacketError rather than thrown.
                this.Data = null;
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }

            this.Description = nameof(EdfSignalsDigMinReadResponse);
        }
    }
}
