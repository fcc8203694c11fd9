/*
 * Pairs a patient field template with its value as an object.
 */
namespace BraneRix.ComponentModel
{
    public interface IPatientFieldValue
    {
        IPatientFieldTemplate Template { get; }

        object Value { get; }
    }
}
