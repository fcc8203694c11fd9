/*
 * Immutable record of one channel: its numeric ID, label and type string, all set once by the
 * constructor and exposed through read-only properties.
 */
using System;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    public sealed class GarrezoChannelInfo
    {
        private int channelID;
        private string type;
        private string label;

        public GarrezoChannelInfo(int id, string label, string type)
        { 
            this.type = type;
            this.label = label;
            channelID = id;
        }

        public int ChannelID { get { return channelID; } }
        public string Label { get { return label; } }
        public string Type { get { return type; } }
    }
}
