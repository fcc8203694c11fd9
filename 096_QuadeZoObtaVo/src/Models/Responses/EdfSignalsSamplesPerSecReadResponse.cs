/*
 * Reads each signal's samples-per-record count, eight characters per field, from a read response
 * into a SamplesPerDataRecords descriptor, whose own field length is also 8.
 */
using System.Text;
using QuadeZo.ObtaVo.Models;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsSamplesPerSecReadResponse : EdfSignalsDescriptorReadResponse
    {
        public const int ELEMENT_SIZE = 8;

        public EdfSignalsSamplesPerSecReadResponse() : base(ELEMENT_SIZE)
        {
        }

        public EdfSignalsSamplesPerSecReadResponse(ReadResponsePacket packet) : base(packet, ELEMENT_SIZE)
        {
            // Index 4 needs 4*8+5 = 37 bytes and yields 32 characters from PAYLOAD_INDEX.
            if (packet.ByteCount == (packet.Index * ELEMENT_SIZE) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * ELEMENT_SIZE);
                this.Data = new SamplesPerDataRecords(descriptors);
            }
            else
            {
                // On mismatch only PacketError is set; Data remains null.
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }
            this.Description = nameof(EdfSignalsSamplesPerSecReadResponse);
        }
    }
}
