/*
 * Reports online-recording state changes of a recording to the recording server over gRPC. Both
 * public methods build a notify request stamped with the device clock in UTC and set one event on
 * it: started, standing by or closed. They then pass it, with metadata from the access token, to a
 * shared private sender that opens the channel and service client.
 */
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Mode;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.OnlineRecording;
using OnlineRecordingService = Lorvitor.Contracts.Rpc.Integration.Dalbevik.OnlineRecording.OnlineRecordingService.OnlineRecordingServiceClient;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcOnlineRecordingClient
    {
        private readonly string _serverUrl;
        private readonly ILog _logger = LogManager.GetLogger(typeof(GrpcOnlineRecordingClient));

        public GrpcOnlineRecordingClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        /// <summary>
        /// Only Configuring (connecting to the room) and StandBy send a notification. Every other mode returns
        /// without calling the server.
        /// </summary>
        public async Task NotifyOnlineRecordingModeChanged(string recordingId, OnlineRecordingMode mode, string roomName, RecordingServerAccessToken accessToken)
        {
            // The time is converted to UTC before ToTimestamp, because protobuf Timestamp
            // conversion throws on a DateTime whose kind is not UTC.
            var request = new NotifyRequest {RecordingId = recordingId, RecorderTime = DeviceClock.Now.ToUniversalTime().ToTimestamp()};

            switch (mode)
            {
                case OnlineRecordingMode.Configuring:
                    // Configuring is reported as a Started event carrying the room name; roomName
                    // is ignored for every other mode.
                    request.Started = new Started {Room = roomName};
                    break;
                case OnlineRecordingMode.StandBy:
                    request.StandingBy = new StandingBy();
                    break;
                default:
                    return;
            }

            var headers = accessToken.GenerateMetadataFromAccessToken();

            await SetOnlineRecordingStatus(request, headers);
        }

        public async Task NotifyOnlineRecordingClosed(string recordingId, RecordingServerAccessToken accessToken)
        {
            var request = new NotifyRequest
            {
                RecordingId = recordingId,
                RecorderTime = DeviceClock.Now.ToUniversalTime().ToTimestamp(),
                Closed = new Closed()
            };

            var headers = accessToken.GenerateMetadataFromAccessToken();

            await SetOnlineRecordingStatus(request, headers);
        }

        private async Task SetOnlineRecordingStatus(NotifyRequest request, Grpc.Core.Metadata headers)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new OnlineRecordingService(channel);

            // No deadline is set, so only a server reply, an RPC error or channel shutdown ends
            // the call, and any server error propagates to both public callers.
            await client.NotifyAsync(request, headers, deadline: null, channel.ShutdownToken);
        }
    }
}
