/*
 * Wraps a recording's status as a local enum. The RPC constructor casts by number, so Unknown,
 * Uploaded and ImportFailed must keep the numeric order of the RPC status values.
 */
using RpcRecording = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Recording;

namespace Lorvitor.RecordingServerCore.Contract;

public class RecordingStatus
{
    public static RecordingStatus From(RpcRecording recording) => new(recording);

    public RecordingStatus(RpcRecording recording)
    {
        Status = (RecordingStatusEnum)recording.RecordingStatus;
    }

    public RecordingStatus(RecordingStatusEnum status)
    {
        Status = status;
    }

    public RecordingStatusEnum Status { get; }

    public enum RecordingStatusEnum
    {
        Unknown,
        Uploaded,
        ImportFailed,
    }
}
