/*
 * One patient field value: patient GUID, property ID and string value.
 */
namespace BraneRix.ComponentModel
{
    public interface IPatientField
    {
        string PatientGuid { get; set; }

        string PropertyID { get; set; }

        string Value { get; set; }
    }
}
