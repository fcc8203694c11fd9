/*
 * Recording states exchanged over gRPC; Unknown is zero, which protobuf uses when the field is
 * unset.
 */
using Google.Protobuf.Reflection;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording
{
    public enum RecordingStatus
    {
        [OriginalName("Unknown")]
        Unknown = 0,
        [OriginalName("Uploaded")]
        Uploaded = 1,
        [OriginalName("ImportFailed")]
        ImportFailed = 2,
    }
}
