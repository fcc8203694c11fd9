/*
 * Base for S10 packets. It fixes at construction the package ID, the integer descriptor from
 * Constants and a subdescriptor enum value; each subclass passes its own pair.
 */
namespace BraneRix.Devices.ResMedDevices.S10
{
    public abstract class Packet
    {
        public readonly int packageId;
        public readonly int descriptor;
        public readonly ResmedS10Subdescriptor subDescriptor;

        protected Packet(int packageId, int descriptor, ResmedS10Subdescriptor subDescriptor)
        {
            this.packageId = packageId;
            this.descriptor = descriptor;
            this.subDescriptor = subDescriptor;
        }

        public enum ResmedS10Subdescriptor
        {
            PMD, DRT, CMD, CMD_RESPONSE, APN
        }
    }
}
