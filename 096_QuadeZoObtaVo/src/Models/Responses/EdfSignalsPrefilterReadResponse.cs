/*
 * Reads each signal's prefilter text, 24 characters per field, from a read response into a
 * Prefilters descriptor built for the Trackit format.
 */
using System.Text;
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Responses;

namespace QuadeZo.ObtaVo.Models.Responses
{
    public class EdfSignalsPrefilterReadResponse : EdfSignalsDescriptorReadResponse
    {
        public EdfSignalsPrefilterReadResponse() : base(24)
        {
        }

        public EdfSignalsPrefilterReadResponse(ReadResponsePacket packet) : base(packet, 24)
        {
            // The literal 24 in both base calls, this check and the Substring must stay equal;
            // Index 2 needs 2*24+5 = 53 bytes.
            if (packet.ByteCount == (packet.Index * 24) + OVERHEAD)
            {
                var descriptors = Encoding.ASCII.GetString(packet.PacketBytes).Substring(PAYLOAD_INDEX, packet.Index * 24);

                this.Data = new Prefilters(descriptors, HeaderFormat.Trackit);
            }
            else
            {
                // Data stays null when the length is wrong; only PacketError reports it.
                this.PacketError = PacketErrorEnum.PacketByteCountMismatch;
            }

            this.Description = nameof(EdfSignalsPrefilterReadResponse);
        }
    }
}
