/*
 * Reads, writes and deletes biocal markers of a recording through the biocal gRPC service. Each
 * method fetches the channel for the stored server URL, builds a fresh service client on it,
 * attaches headers from the access token, and cancels with the channel's shutdown token. Reading
 * is streamed, while writing and deleting are awaited unary calls.
 */
using System;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Biocal;
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcBioCalClient
    {
        private readonly string _serverUrl;

        public GrpcBioCalClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        /// <summary>
        /// Streams the recording's biocal responses and returns only the response stream, which the
        /// caller reads with MoveNext.
        /// </summary>
        public IAsyncStreamReader<GetBiocalResponse> GetBookmarksStreamReader(
            string recordingId,
            RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new BiocalService.BiocalServiceClient(channel);

            var request = new GetBiocalRequest
            {
                RecordingId = recordingId
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();

            return client.GetBiocal(request, headers: metadata, cancellationToken: channel.ShutdownToken)
                .ResponseStream;
        }

        public async Task AddOrModifyBioCalMarker(string recordingId, RecordingServerAccessToken accessToken, Marker bioCalMarker)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new BiocalService.BiocalServiceClient(channel);

            // The marker's ID keys the stored entry and its properties fill the data. The start is
            // converted to UTC first because protobuf timestamps accept only UTC DateTimes.
            // AutoSize becomes true whenever an "autosize" property is present, whatever its
            // value.
            var request = new SetBiocalRequest
            {
                RecordingId = recordingId,
                MarkerId = bioCalMarker.ID,
                Data = new BiocalData
                {
                    StepId = bioCalMarker.Properties["stepid"].Value,
                    Timestamp = bioCalMarker.Period.From.ToUniversalTime().ToTimestamp(),
                    Duration = bioCalMarker.Period.Duration.ToDuration(),
                    Notes = bioCalMarker.Properties["notes"].Value,
                    AutoSize = bioCalMarker.Properties["autosize"] != null
                }
            };
            
            var metadata = accessToken.GenerateMetadataFromAccessToken();

            await client.SetBiocalAsync(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }

        public async Task DeleteBioCalMarker(string recordingId, RecordingServerAccessToken accessToken,
            string markerId)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new BiocalService.BiocalServiceClient(channel);

            // Only the recording ID and marker ID identify what to remove.
            var request = new DeleteBiocalRequest
            {
                RecordingId = recordingId,
                MarkerId = markerId
            };

            var metadata = accessToken.GenerateMetadataFromAccessToken();

            await client.DeleteBiocalAsync(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }
    }
}
