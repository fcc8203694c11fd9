/*
 * Reads and writes notes for a recording on the recording server over gRPC. Each call gets a
 * channel for the stored server URL, wraps it in a notes service client, and attaches metadata
 * built from the caller's access token.
 */
using System.Threading.Tasks;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes;
using NotesService = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes.NotesService.NotesServiceClient;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcNotesClient
    {
        private readonly string _serverUrl;

        public GrpcNotesClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public async Task<GetNoteResponse> GetNotes(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);

            var client = new NotesService(channel);

            var request = new GetNotesRequest()
            {
                RecordingId = recordingId
            };
            var headers = accessToken.GenerateMetadataFromAccessToken();

            // No deadline is set, so the call can wait indefinitely; it ends on a server reply, an
            // RPC error, or cancellation through the channel's shutdown token.
            return await client.GetAsync(request, headers, deadline: null, channel.ShutdownToken);
        }

        public async Task SetNote(string recordingId, RecordingServerAccessToken accessToken, NoteCategory category, string data)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);

            var client = new NotesService(channel);

            var headers = accessToken.GenerateMetadataFromAccessToken();

            var note = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes.Note()
            {
                RecordingId = recordingId,
                Category = category,
                Data = data
            };
            // Server failures surface as an RpcException from this await, so a rejected note
            // reaches the caller as an exception rather than a return value.
            await client.SetAsync(note, headers, deadline: null, channel.ShutdownToken);
        }
    }
}
