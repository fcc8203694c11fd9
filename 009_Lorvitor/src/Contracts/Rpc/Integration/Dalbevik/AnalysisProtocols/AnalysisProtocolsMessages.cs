// Written for this build (from its callers: 009's GrpcAnalysisProtocolClient and 116's LorvitorCloudExtensions).
// The messages and the service client of the recording server's analysis-protocols service, whose protoc output
// came with no part: plain classes with the fields the callers use. The client's call goes through its
// CallInvoker; with no contract here it fails with Unavailable.
using System;
using System.Threading;
using Google.Protobuf.Collections;
using Grpc.Core;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisProtocols
{
    public class Analysis { public string Id { get; set; } = ""; public string Name { get; set; } = ""; }
    public class ListAnalysesRequest { public string TenantId { get; set; } = ""; }
    public class ListAnalysesResponse { public RepeatedField<Analysis> Analyses { get; } = new RepeatedField<Analysis>(); }

    public static class AnalysisProtocolsService
    {
        const string ServiceName = "Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisProtocols.AnalysisProtocolsService";
        static readonly Method<ListAnalysesRequest, ListAnalysesResponse> ListAnalysesMethod = ContractMarshaller.Unary<ListAnalysesRequest, ListAnalysesResponse>(ServiceName, "ListAnalyses");

        public class AnalysisProtocolsServiceClient : ClientBase<AnalysisProtocolsServiceClient>
        {
            public AnalysisProtocolsServiceClient(ChannelBase channel) : base(channel) { }
            public AnalysisProtocolsServiceClient(CallInvoker callInvoker) : base(callInvoker) { }
            protected AnalysisProtocolsServiceClient(ClientBaseConfiguration configuration) : base(configuration) { }
            protected override AnalysisProtocolsServiceClient NewInstance(ClientBaseConfiguration configuration) => new AnalysisProtocolsServiceClient(configuration);

            public ListAnalysesResponse ListAnalyses(ListAnalysesRequest request, Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default) =>
                CallInvoker.BlockingUnaryCall(ListAnalysesMethod, null, new CallOptions(headers, deadline, cancellationToken), request);
        }
    }
}
