/*
 * Streams a recording's device events from the device-events gRPC service, authenticating with
 * headers built from the access token.
 */
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcDeviceEventClient
    {
        private readonly string _serverUrl;

        public GrpcDeviceEventClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public IAsyncStreamReader<DeviceEvent> GetDeviceEventStreamReader(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new DeviceEventsService.DeviceEventsServiceClient(channel);

            var request = new GetDeviceEventsRequest
            {
                RecordingId = recordingId
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();

            // Only the response stream is returned. Passing the channel's shutdown token ends the
            // read when the channel shuts down.
            return client.GetDeviceEvents(request, headers: metadata, cancellationToken: channel.ShutdownToken)
                .ResponseStream;
        }
    }
}
