/*
 * Shared S10 protocol values: the start byte, the integer descriptors for error, data, busy,
 * command and command-response packets, and three-letter data subdescriptor names. The packet
 * classes pass these descriptors to the Packet base.
 */
namespace BraneRix.Devices.ResMedDevices.S10
{
    public class Constants
    {
        public static readonly int STARTBYTE = 0x55;
        public static readonly int DESCRIPTOR_ERROR = 0x45;
        public static readonly int DESCRIPTOR_DATA = 0x4C;
        public static readonly int DESCRIPTOR_BUSY = 0x50;
        public static readonly int DESCRIPTOR_COMMAND = 0x51;
        public static readonly int DESCRIPTOR_COMMANDRESPONSE = 0x52;

        public static readonly string SUBDESCRIPTOR_DRT = "DRT";
        public static readonly string SUBDESCRIPTOR_PMD = "PMD";
        public static readonly string SUBDESCRIPTOR_APN = "APN";
    }
}
