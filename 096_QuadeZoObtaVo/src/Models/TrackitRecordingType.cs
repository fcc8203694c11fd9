/*
 * Recording types with implicit values 0 to 5 by declaration order; reordering members changes
 * their numbers.
 */
namespace QuadeZo.ObtaVo.Models
{
    // Reference 9.5.2 ACQUISITION_CONTROL Packet PB0
    public enum TrackitRecordingType
    {
        LowRateHighByteAndPlotRes03,
        LowRateLowByteAndStoreRes03,
        HighRateHighLowBytesAndPlotRes03,
        HighRateHighByteAndPlotRes47,
        LowRateHighByteAndPlotRes47,
        HighRateHighMidLowByteAndPlotRes8
    }
}
