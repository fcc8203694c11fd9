// Stand-in for the recording server: a gRPC server on loopback, over TLS, speaking the contract's services.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Signals.V2;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.OnlineRecording;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisProtocols;

namespace RecordingServer
{
    public class Server
    {
        private readonly Grpc.Core.Server _server;
        private readonly ImportStore _imports = new ImportStore();
        private readonly Dictionary<string, PatientInfo> _patients = new Dictionary<string, PatientInfo>();
        private readonly CloudRecordingStore _cloud = new CloudRecordingStore();
        private readonly DeviceConfigStore _deviceConfigs = new DeviceConfigStore();

        /// <summary>Starts on a free loopback port with the given certificate chain and key (PEM).</summary>
        public Server(string certificatePem, string keyPem)
        {
            _server = new Grpc.Core.Server
            {
                Services = { PatientInfoService.BindService(new PatientInfoImpl(this)), DeviceConfigService.BindService(_deviceConfigs),
                             ImportService.BindService(_imports), SignalService.BindService(_imports.Signals),
                             RecordingService.BindService(new ImportStore.RecordingStatusService(_imports, _deviceConfigs)),
                             Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.ScoringService.BindService(new CloudRecordingStore.ScoringImpl(_cloud)),
                             Lorvitor.Contracts.Rpc.Integration.Dalbevik.Biocal.BiocalService.BindService(new CloudRecordingStore.BioCalImpl(_cloud)),
                             Lorvitor.Contracts.Rpc.Integration.Dalbevik.Bookmarks.BookmarksService.BindService(new CloudRecordingStore.BookmarksImpl(_cloud, _imports)),
                             Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriodService.BindService(new CloudRecordingStore.AnalysisPeriodsImpl(_cloud)),
                             Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes.NotesService.BindService(new CloudRecordingStore.NotesImpl(_cloud)),
                             Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents.DeviceEventsService.BindService(new CloudRecordingStore.DeviceEventsImpl(_cloud)),
                             Lorvitor.Contracts.Rpc.Integration.Dalbevik.Workspace.Layout.WorkspaceLayoutService.BindService(new CloudRecordingStore.LayoutImpl(_cloud)),
                             OnlineRecordingService.BindService(new OnlineRecordingImpl(this)),
                             AnalysisProtocolsService.BindService(new AnalysisProtocolsImpl(this)),
                             Lorvitor.Contracts.Rpc.Integration.Dalbevik.Auth.AccessTokenService.BindService(new SignInImpl(this)) },
                Ports = { new ServerPort("127.0.0.1", 0, new SslServerCredentials(new[] { new KeyCertificatePair(certificatePem, keyPem) })) }
            };
            _server.Start();
        }

        public int Port => _server.Ports.First().BoundPort;

        /// <summary>Tokens of the calls received ("authorization" metadata), in order.</summary>
        public List<string> Authorizations { get; } = new List<string>();

        /// <summary>Keeps a recording's patient info (as the import of a recording hands it in).</summary>
        public void PutPatientInfo(PatientInfo info)
        {
            lock (_patients) _patients[info.RecordingId] = info.Clone();
        }

        /// <summary>The files of each recording that was uploaded (by file name).</summary>
        public Dictionary<string, Dictionary<string, byte[]>> UploadedRecordings => _imports.Recordings;

        /// <summary>Device events of a recording, as its recorder sends them.</summary>
        public void PutDeviceEvents(string recordingId, IEnumerable<Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents.DeviceEvent> events) =>
            _cloud.PutDeviceEvents(recordingId, events);

        /// <summary>A recording's scoring markers as the server keeps them (by id).</summary>
        public IReadOnlyDictionary<string, Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.ScoringMarkerReadModel> ScoringMarkers(string recordingId) =>
            _cloud.Markers(recordingId);

        /// <summary>The online recording notices received for a recording (started, standing by, closed), in order.</summary>
        public List<NotifyRequest> OnlineRecordingNotices(string recordingId)
        {
            lock (_notices) return _notices.Where(n => n.RecordingId == recordingId).ToList();
        }

        private readonly List<NotifyRequest> _notices = new List<NotifyRequest>();

        private readonly List<(string Tenant, Analysis Analysis)> _analyses = new List<(string, Analysis)>();

        /// <summary>Keeps an analysis protocol of a tenant (the server's protocols are made on the server, not by the program).</summary>
        public void PutAnalysisProtocol(string tenantId, string id, string name)
        {
            lock (_analyses) _analyses.Add((tenantId, new Analysis { Id = id, Name = name }));
        }

        private class AnalysisProtocolsImpl : AnalysisProtocolsService.AnalysisProtocolsServiceBase
        {
            private readonly Server _owner;
            public AnalysisProtocolsImpl(Server owner) { _owner = owner; }

            public override Task<ListAnalysesResponse> ListAnalyses(ListAnalysesRequest request, ServerCallContext context)
            {
                var response = new ListAnalysesResponse();
                lock (_owner._analyses) response.Analyses.AddRange(_owner._analyses.Where(a => a.Tenant == request.TenantId).Select(a => a.Analysis.Clone()));
                return Task.FromResult(response);
            }
        }

        /// <summary>The tokens the sign-in handed out, with the user each was given to.</summary>
        public Dictionary<string, string> IssuedTokens { get; } = new Dictionary<string, string>();

        // The sign-in service's stand-in (a sign-in service is not rebuilt): every user is signed in and gets a fresh token.
        private class SignInImpl : Lorvitor.Contracts.Rpc.Integration.Dalbevik.Auth.AccessTokenService.AccessTokenServiceBase
        {
            private readonly Server _owner;
            public SignInImpl(Server owner) { _owner = owner; }

            public override Task<Lorvitor.Contracts.Rpc.Integration.Dalbevik.Auth.GetAccessTokenResponse> GetAccessToken(
                Lorvitor.Contracts.Rpc.Integration.Dalbevik.Auth.GetAccessTokenRequest request, ServerCallContext context)
            {
                var token = System.Convert.ToBase64String(System.Guid.NewGuid().ToByteArray());
                lock (_owner.IssuedTokens) _owner.IssuedTokens[token] = request.UserId;
                return Task.FromResult(new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Auth.GetAccessTokenResponse { AccessToken = token });
            }
        }

        private class OnlineRecordingImpl : OnlineRecordingService.OnlineRecordingServiceBase
        {
            private readonly Server _owner;
            public OnlineRecordingImpl(Server owner) { _owner = owner; }

            public override Task<NotifyResponse> Notify(NotifyRequest request, ServerCallContext context)
            {
                if (request.StateCase == NotifyRequest.StateOneofCase.None)
                    throw new RpcException(new Status(StatusCode.InvalidArgument, "No state reported"));
                lock (_owner._notices) _owner._notices.Add(request.Clone());
                return Task.FromResult(new NotifyResponse());
            }
        }

        public Task StopAsync()
        {
            _imports.Stop();
            return _server.KillAsync();
        }

        private class PatientInfoImpl : PatientInfoService.PatientInfoServiceBase
        {
            private readonly Server _owner;
            public PatientInfoImpl(Server owner) { _owner = owner; }

            public override Task<PatientInfo> GetPatientInfo(GetPatientInfoRequest request, ServerCallContext context)
            {
                lock (_owner._patients)
                {
                    _owner.Authorizations.Add(context.RequestHeaders.GetValue("authorization"));
                    if (!_owner._patients.TryGetValue(request.RecordingId, out var info))
                        throw new RpcException(new Status(StatusCode.NotFound, $"No recording {request.RecordingId}"));
                    return Task.FromResult(info.Clone());
                }
            }
        }
    }
}
