/*
 * Wraps the analysis-period gRPC service for one server address. It reads a recording's periods as
 * a server stream and replaces them with a single awaited unary write. Each method opens its
 * client on the channel that ChannelFactory returns for the stored URL. It attaches headers built
 * from the caller's access token and ties cancellation to the channel's shutdown token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcAnalysisPeriodClient
    {
        private readonly string _serverUrl;

        public GrpcAnalysisPeriodClient(string url)
        {
            _serverUrl = url;
        }

        /// <summary>
        /// Only the response stream is returned. The caller pulls messages with MoveNext until the
        /// server ends the stream or the channel shuts down.
        /// </summary>
        public IAsyncStreamReader<AnalysisPeriods> GetAnalysisPeriodsStreamReader(string recordingId, string scoringId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new AnalysisPeriodService.AnalysisPeriodServiceClient(channel);

            var request = new GetAnalysisPeriodsRequest
            {
                RecordingId = recordingId,
                ScoringId = scoringId,
            };
            var header = accessToken.GenerateMetadataFromAccessToken();
            
            return client.GetAnalysisPeriods(request, headers: header, cancellationToken: channel.ShutdownToken).ResponseStream;
        }

        public async Task SetAnalysisPeriods(string recordingId, string scoringId, RecordingServerAccessToken accessToken,
            IEnumerable<Period> analysisPeriods)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new AnalysisPeriodService.AnalysisPeriodServiceClient(channel);

            var header = accessToken.GenerateMetadataFromAccessToken();
            var request = new SetAnalysisPeriodsRequest
            {
                RecordingId = recordingId,
                ScoringId = scoringId,
            };

            // Copies every period into the request's repeated field, so an empty sequence sends a
            // request with no periods.
            foreach (var p in analysisPeriods)
            {
                request.Periods.Add(p);
            }

            await client.SetAnalysisPeriodsAsync(request, headers: header, cancellationToken: channel.ShutdownToken);
        }
    }
}
