namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// One filled-in patient field. Template says how Value should be read and shown; Value is
    /// typed as object because the field type decides its shape.
    /// </summary>
    public interface IPatientFieldValue
    {
        /// <summary>
        /// The patient field template that described this value
        /// </summary>
        IPatientFieldTemplate Template { get; }
        
        /// <summary>
        /// The value of the field
        /// </summary>
        object Value { get; }
    }
}
