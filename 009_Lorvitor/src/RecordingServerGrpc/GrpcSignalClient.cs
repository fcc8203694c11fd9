/*
 * Fetches a recording's signals from a gRPC signal service at a fixed server URL, sending the
 * access token as a bearer authorization header. Both methods send the same GetSignals request.
 * One returns only the NDF signals, and the other also returns the video signal list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Signals;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Signals.V2;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcSignalClient
    {
        private readonly string _serverUrl;

        public GrpcSignalClient(string serverUrl)
        {
            this._serverUrl = serverUrl;
        }

        /// <summary>
        /// Runs the unary call synchronously and wraps the list in an already completed task, so
        /// awaiting it never yields during the call.
        /// </summary>
        public Task<List<NdfSignal>> GetSignalsAsync(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(this._serverUrl);
            var client = new SignalService.SignalServiceClient(channel);
            var request = new GetSignalsRequest
            {
                RecordingId = recordingId
            };

            var headers = accessToken.GenerateMetadataFromAccessToken();

            // The call fails with a deadline error after ten seconds, or is cancelled when the
            // channel shuts down.
            var signals = client.GetSignals(request, headers, DateTime.UtcNow.AddSeconds(10), channel.ShutdownToken);
            var ndfSignals = signals.NdfSignals.ToList();

            return Task.FromResult(ndfSignals);
        }

        public Task<(List<NdfSignal>, List<VideoSignal>)> GetSignalsWithVideoAsync(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(this._serverUrl);
            var client = new SignalService.SignalServiceClient(channel);
            var request = new GetSignalsRequest
            {
                RecordingId = recordingId
            };

            var headers = accessToken.GenerateMetadataFromAccessToken();

            var signals = client.GetSignals(request, headers, DateTime.UtcNow.AddSeconds(10), channel.ShutdownToken);
            var ndfSignals = signals.NdfSignals.ToList();
            // Videos comes from the nested VideoSignals message; in C# protobuf an unset message
            // field is null, so this line throws when the response omits it.
            var videoSignals = signals.VideoSignals.Videos.ToList();

            return Task.FromResult((ndfSignals, videoSignals));
        }
    }
}
