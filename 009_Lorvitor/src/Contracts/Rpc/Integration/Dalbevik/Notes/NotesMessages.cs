// Written for this build (from its caller: 116's LorvitorCloudExtensions.ToDomain(NoteReadModel)). The note as read
// from the recording server's gRPC contract, whose protoc output came with no part: a plain class with the fields
// the caller reads (the creator's type is named here; only its Name is read).
namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes
{
    public class NoteReadModel
    {
        public string Data { get; set; } = "";
        public NoteCategory Category { get; set; }
        public NoteCreator CreatedBy { get; set; }
    }

    public class NoteCreator { public string Name { get; set; } = ""; }
}
