// Written for this build (from its callers: 116's LorvitorCloudExtensions.ToDomain(PatientInfo) and Contract/PatientInfo.cs).
// The patient message of the recording server's gRPC contract, whose protoc output came with no part: a plain class
// with the fields the callers read (the date of birth is protobuf's Timestamp, unset when null).
using Google.Protobuf.WellKnownTypes;

namespace Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo
{
    public class PatientInfo
    {
        public string Id { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string SexAtBirth { get; set; } = "";
        public int AgeAtRecording { get; set; }
        public double Height { get; set; }
        public double Weight { get; set; }
        public Timestamp DateOfBirth { get; set; }
        public double Bmi { get; set; }
        public string RecordingId { get; set; } = "";
    }
}
