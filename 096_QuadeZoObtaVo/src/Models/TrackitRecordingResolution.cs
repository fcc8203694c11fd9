/*
 * Resolution codes 0 to 9 in declaration order, with Off as -1 outside that range.
 */
namespace QuadeZo.ObtaVo.Models
{
    // Reference 9.5.2 ACQUISITION_CONTROL Packet PB1
    public enum TrackitRecordingResolution
    {
        Off = -1,
        Bit12 = 0,
        Bit13 = 1,
        Bit14 = 2,
        Bit15 = 3,
        Bit6 = 4,
        Bit6Gain16 = 5,
        Bit7 = 6,
        Bit7Gain16 = 7,
        Bit23 = 8,
        Bit8 = 9
    }
}
