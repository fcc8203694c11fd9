/*
 * Queries a recording from the recording server over gRPC. All three public methods send the same
 * GetRecording request with metadata from the token, then return either the whole recording, only
 * its devices, or only its configured recording type.
 */
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording;
using RecordingService = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingService.RecordingServiceClient;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcRecordingClient
    {
        private readonly string _serverUrl;

        public GrpcRecordingClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public async Task<Contracts.Rpc.Integration.Dalbevik.Recording.Recording> GetRecordingStatus(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);

            var recodingClient = new RecordingService(channel);

            var request = new GetRecordingRequest { RecordingId = recordingId };
            var headers = accessToken.GenerateMetadataFromAccessToken();

            // No deadline is set; the call ends only on a server reply, an RPC error, or
            // cancellation through the channel's ShutdownToken.
            return await recodingClient.GetRecordingAsync(request, headers, deadline: null, channel.ShutdownToken);
        }

        public async Task<Devices> GetRecordingDevices(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var recodingClient = new RecordingService(channel);

            var request = new GetRecordingRequest { RecordingId = recordingId };
            var headers = accessToken.GenerateMetadataFromAccessToken();

            // Each call makes a full GetRecording round trip, so a caller needing devices and type
            // together sends two identical requests, while GetRecordingStatus returns both in one
            // reply.
            return (await recodingClient.GetRecordingAsync(request, headers, deadline: null, channel.ShutdownToken)).Devices;
        }

        public async Task<ConfiguredRecordingType> GetConfiguredRecordingType(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var recodingClient = new RecordingService(channel);

            var request = new GetRecordingRequest { RecordingId = recordingId };
            var headers = accessToken.GenerateMetadataFromAccessToken();

            return (await recodingClient.GetRecordingAsync(request, headers, deadline: null, channel.ShutdownToken)).RecordingType;
        }
    }
}
