/*
 * One patient property value, keyed by patient GUID and property ID.
 */
namespace Lorvitor.ComponentModel
{
    public interface IPatientField
    {
        string PatientGuid { get; set; }
        string PropertyID { get; set; }
        string Value { get; set; }
    }
}
