/*
 * Packet types keyed by their type byte, such as 0x68 for HEARTBEAT; Null and Unknown are
 * negative.
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum PacketTypeEnum
    {
        Null = -2,
        Unknown = -1,
        ACK = 0x61,
        NACK = 0x6E,
        DATA = 0x64,
        HEARTBEAT = 0x68,
        ONGOINGS_NORMAL = 0x70,
        ONGOINGS_HEADBOX = 0x71,
        READ = 0x72,
        WRITE = 0x77,
    }
}
