/*
 * Immutable pair of an event's ID and type string, both set by the constructor and read through
 * properties.
 */
using System;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    public sealed class GarrezoEvent
    {
        private string id;
        private string type;

        public GarrezoEvent(string id, string type)
        { 
            this.id = id;
            this.type = type;
        }

        public string ID { get { return id; } }
        public string Type { get { return type; } }
    }
}
