/*
 * Adds ToContract extension methods that turn each RPC response type into its contract class
 * through the matching From factory. The Task overloads await the RPC call and then convert, so a
 * caller can write await call.ToContract() in one expression. A fault or cancellation of the task
 * surfaces at that await, and no conversion runs.
 */
using RpcConfigurationInfo = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceConfig.ConfigurationInfo;
using RpcPatientInfo = Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo.PatientInfo;
using RpcRecording = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Recording;

namespace Lorvitor.RecordingServerCore.Contract;

public static partial class ContractExtensions
{
    public static PatientInfo ToContract(this RpcPatientInfo patientInfo) =>
        PatientInfo.From(patientInfo);

    public static async Task<PatientInfo> ToContract(this Task<RpcPatientInfo> patientInfoTask) =>
        (await patientInfoTask).ToContract();

    public static ConfigurationInfo ToContract(this RpcConfigurationInfo configurationInfo) =>
        ConfigurationInfo.From(configurationInfo);

    public static async Task<ConfigurationInfo> ToContract(
        this Task<RpcConfigurationInfo> configurationInfoTask
    ) => (await configurationInfoTask).ToContract();

    public static RecordingStatus ToContract(this RpcRecording recording) =>
        RecordingStatus.From(recording);

    public static async Task<RecordingStatus> ToContract(
        this Task<RpcRecording> recordingTask
    ) => (await recordingTask).ToContract();
}
