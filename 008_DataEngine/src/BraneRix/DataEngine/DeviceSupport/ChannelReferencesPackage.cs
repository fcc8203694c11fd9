/*
 * Decodes a payload of byte pairs into channel references, where the first byte of each pair is
 * the channel ID and the second its active flag.
 */
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class ChannelReferencesPackage : DataPackage
    {
        public ChannelReferencesPackage()
        {
        }

        public ChannelReferencesPackage.ChannelReference[] ChannelReferences
        {
            get
            {
                List<ChannelReferencesPackage.ChannelReference> channelReferenceList = new List<ChannelReferencesPackage.ChannelReference>();
                // Steps two bytes at a time. An odd payload length makes the last pass read past
                // the end and throw IndexOutOfRangeException. Each read builds a new array.
                for (int index = 0; index < this.Payload.Length; index += 2)
                    channelReferenceList.Add(new ChannelReferencesPackage.ChannelReference()
                    {
                        ChannelID = this.Payload[index],
                        Active = this.Payload[index + 1]
                    });
                return channelReferenceList.ToArray();
            }
        }

        public override string ToString()
        {
            // Counts pairs by integer division, so a 6-byte payload reports 3.
            return string.Format("Reference Channels: {0}", this.Payload.Length / 2);
        }

        public static DataPackage CreatePackage()
        {
            return new ChannelReferencesPackage();
        }

        public class ChannelReference
        {
            public byte ChannelID;
            public byte Active;
        }
    }
}
