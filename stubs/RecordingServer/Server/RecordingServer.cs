// Stand-in for the recording server (the cloud server the program's recording-server client talks to, which can't be
// had): a gRPC server on loopback speaking the contract's services as far as they are written (patient info, device
// configuration: DeviceConfigStore.cs; a recording's import, its signals and its status: ImportStore.cs), over
// TLS like the real one (the client dials with SSL credentials; it trusts this server's certificate through gRPC's
// GRPC_DEFAULT_SSL_ROOTS_FILE_PATH). It keeps what it is given and answers from that.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Signals.V2;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording;

namespace RecordingServer
{
    public class Server
    {
        private readonly Grpc.Core.Server _server;
        private readonly ImportStore _imports = new ImportStore();
        private readonly Dictionary<string, PatientInfo> _patients = new Dictionary<string, PatientInfo>();

        /// <summary>Starts on a free loopback port with the given certificate chain and key (PEM).</summary>
        public Server(string certificatePem, string keyPem)
        {
            _server = new Grpc.Core.Server
            {
                Services = { PatientInfoService.BindService(new PatientInfoImpl(this)), DeviceConfigService.BindService(new DeviceConfigStore()),
                             ImportService.BindService(_imports), SignalService.BindService(_imports.Signals),
                             RecordingService.BindService(new ImportStore.RecordingStatusService(_imports)) },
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

        public Task StopAsync()
        {
            _imports.Stop();
            return _server.ShutdownAsync();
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
