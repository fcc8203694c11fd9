/*
 * Carries one S10 command response as its identifier, its value and the raw text, stored as given,
 * tagged with the command-response descriptor and the CMD_RESPONSE subdescriptor.
 */
namespace BraneRix.Devices.ResMedDevices.S10
{
    public class CommandResponsePacket : Packet
    {
        public readonly string identifier;
        public readonly string value;
        public readonly string raw;

        public CommandResponsePacket(int packageId, string identifier, string value, string raw) : base(packageId, Constants.DESCRIPTOR_COMMANDRESPONSE, Packet.ResmedS10Subdescriptor.CMD_RESPONSE)
        {
            this.identifier = identifier;
            this.value = value;
            this.raw = raw;
        }
    }
}
