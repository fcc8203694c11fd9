/*
 * Packet contract adding a description and a packet type that can be reassigned.
 */
using QuadeZo.ObtaVo.Models;

namespace QuadeZo.ObtaVo.Models
{
    public interface ITrackitPacket : IComPacket
    {
        string Description { get; }
        PacketTypeEnum PacketType { get; set; }
    }
}
