/*
 * Fetches the analysis protocols for a tenant through a blocking unary call, authenticating with
 * headers built from the caller's access token.
 */
using System.Collections.Generic;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisProtocols;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcAnalysisProtocolClient
    {
        private readonly string _serverUrl;

        public GrpcAnalysisProtocolClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public IEnumerable<Analysis> GetAnalysisProtocols(string organizationId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new AnalysisProtocolsService.AnalysisProtocolsServiceClient(channel);

            var request = new ListAnalysesRequest
            {
                TenantId = organizationId
            };

            var metadata = accessToken.GenerateMetadataFromAccessToken();
            // The metadata is passed positionally as the headers argument. With no deadline or
            // cancellation token, this call waits until the server answers or fails.
            var responds = client.ListAnalyses(request, metadata);

            return responds.Analyses;
        }
    }
}
