// Written for this build (from its caller: 116's LorvitorCloudExtensions.ToDomain(DeviceEvent)). The device-event
// message of the recording server's gRPC contract, whose protoc output came with no part: a plain class with the
// fields the caller reads.
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents
{
    public class DeviceEvent
    {
        public Timestamp Timestamp { get; set; }
        public Duration Duration { get; set; }
        public string Type { get; set; } = "";
        public string Signal { get; set; } = "";
        public MapField<string, string> Properties { get; } = new MapField<string, string>();
    }
}
