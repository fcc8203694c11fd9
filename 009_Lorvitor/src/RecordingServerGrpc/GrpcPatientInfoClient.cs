/*
 * Fetches the patient information linked to a recording from the recording server over gRPC,
 * opening a channel for the stored URL and sending metadata built from the token with the request.
 */
using System.Threading.Tasks;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo;
using PatientInfoService = Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo.PatientInfoService.PatientInfoServiceClient;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcPatientInfoClient
    {
        private readonly string _serverUrl;

        public GrpcPatientInfoClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public async Task<Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo.PatientInfo> GetPatientInfo(string recordingId, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);

            var patientInfoClient = new PatientInfoService(channel);

            var request = new GetPatientInfoRequest()
            {
                RecordingId = recordingId
            };
            var headers = accessToken.GenerateMetadataFromAccessToken();

            // Without a deadline the request waits until the server replies or the channel's
            // shutdown token cancels it; the reply is returned unchanged.
            return await patientInfoClient.GetPatientInfoAsync(request, headers, deadline: null, channel.ShutdownToken);
        }
    }
}
