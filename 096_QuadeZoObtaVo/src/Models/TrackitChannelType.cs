/*
 * Channel type codes; Extensions treats ReferentialEEG and ReferentialEEGExt as EEG signals and
 * marks only PolygraphicAC channels as bipolar.
 */
namespace QuadeZo.ObtaVo.Models {
    // Reference 9.5.2 ACQUISITION_CONTROL Packet PB2
    public enum TrackitChannelType {
        Event = 0x03,
        AuxiliaryDC = 0x04,
        PolygraphicAC = 0x08,
        PolygraphicDC = 0x10,
        ReferentialEEG = 0x18,
        ReferentialEEGExt = 0x50,
        ElratroSpO2 = 0x3C,
        ElratroHeartRate = 0x3D,
        ElratroPlethysmograph = 0x3E,
        Trigger = 0x3F,
        Photic = 0x40,
        SampleCounter = 0x41,
    }
}
