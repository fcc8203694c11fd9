/*
 * Byte values framing each packet: 0x1C marks the start and 0x0D the end.
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum PacketControlCharacterEnum
    {
        SOP = 0x1C,
        EOP = 0x0D,
    }
}
