/*
 * Param block numbers carried in packets; COMMANDS is zero and each later member adds one, so
 * EDF_SIGNALS_LABEL is 2 and EDF_SIGNALS_RESERVED2 is 11. ReadResponsePacket casts a header byte
 * minus 32 to this type.
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum PacketParamBlockEnum
    {
        Null = -2,
        Unknown = -1,
        COMMANDS = 0,
        EDF_HEADER,
        EDF_SIGNALS_LABEL,
        EDF_SIGNALS_TRANSDUCER_TYPE,
        EDF_SIGNALS_DIMENSION,
        EDF_SIGNALS_PHYMIN,
        EDF_SIGNALS_PHYMAX,
        EDF_SIGNALS_DIGMIN,
        EDF_SIGNALS_DIGMAX,
        EDF_SIGNALS_PREFILTER,
        EDF_SIGNALS_SAMPLES_PER_SEC,
        EDF_SIGNALS_RESERVED2,
        EL_HEADER,
        EL_KEY,
        EL_BLOCK,
        EDF_PART_HEADER,
        PC_CARD,
        MISC,
        CHANNEL_OFFSETS,
        SETTINGS,
        RESERVED,
        DISK_UTILITIES,
        READ_AS_SECTOR_TRACE,
        IMPEDANCE_CHECK_LEDS,
        FRONT_PANEL_X,
        DIAGNOSTICS
    }
}
