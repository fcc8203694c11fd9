/*
 * Holds one patient's identity, body measurements and age at recording as an immutable contract
 * object, tied to a recording by RecordingId. It is built either field by field from the RPC
 * patient message or from explicit values. No checks run, so a zero or negative height, weight or
 * BMI passes through. Bmi is stored as supplied, not computed from Height and Weight.
 */
namespace Lorvitor.RecordingServerCore.Contract;

using RpcPatientInfo = Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo.PatientInfo;

/// <summary>
/// Patient information used by scorers in Dalbevik Splash.
/// </summary>
public class PatientInfo
{
    public static PatientInfo From(RpcPatientInfo patientInfo) =>
        new(patientInfo);

    public PatientInfo(RpcPatientInfo patientInfo)
    {
        AgeAtRecording = patientInfo.AgeAtRecording;
        Bmi = patientInfo.Bmi;
        FirstName = patientInfo.FirstName;
        Height = patientInfo.Height;
        Id = patientInfo.Id;
        LastName = patientInfo.LastName;
        RecordingId = patientInfo.RecordingId;
        SexAtBirth = patientInfo.SexAtBirth;
        Weight = patientInfo.Weight;
    }

    public PatientInfo(
        int ageAtRecording,
        double bmi,
        string firstName,
        double height,
        string id,
        string lastName,
        string recordingId,
        string sexAtBirth,
        double weight
    )
    {
        AgeAtRecording = ageAtRecording;
        Bmi = bmi;
        FirstName = firstName;
        Height = height;
        Id = id;
        LastName = lastName;
        RecordingId = recordingId;
        SexAtBirth = sexAtBirth;
        Weight = weight;
    }

    public int AgeAtRecording { get; }
    public double Bmi { get; }
    public string FirstName { get; }
    public double Height { get; }
    public string Id { get; }
    public string LastName { get; }
    public string RecordingId { get; }
    public string SexAtBirth { get; }
    public double Weight { get; }
}
